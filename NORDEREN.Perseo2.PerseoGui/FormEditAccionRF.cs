/*
 * Load splits the stored Code into a base code and the hold flag, and OK adds them back together.
 * For example, Code CODE_RF_HOLD + 5 shows as 5 with the box ticked, and OK turns that back into
 * CODE_RF_HOLD + 5.
 */
using System;
using System.Windows.Forms;
using NORDEREN.Perseo2.libperseo;

namespace NORDEREN.Perseo2.PerseoGui
{
    /// <summary>
    /// Edits an RF action. Codes below 128 are sent and left on; a held code is sent and then
    /// stopped, and is stored as the code plus 128.
    /// </summary>
    public class FormEditAccionRF : FormEditAccion
    {
        private Button buttonOK;
        private Button buttonCancel;
        private Label labelAccion;
        private TextBox textBoxName;
        private Label labelCode;
        private NumericUpDown numericUpDownCode;
        private CheckBox checkBoxHold;

        public FormEditAccionRF()
        {
            InitializeComponent();
        }

        private void FormEditAccion_Load(object sender, EventArgs e)
        {
            textBoxName.Text = accion.Name;
            // Any code at or above CODE_RF_HOLD counts as held.
            checkBoxHold.Checked = accion.Code >= Accion.CODE_RF_HOLD;
            // The box accepts 0 to CODE_RF_HOLD - 1, so the stored code must fall within that
            // range once the hold is removed.
            numericUpDownCode.Value = checkBoxHold.Checked ? accion.Code - Accion.CODE_RF_HOLD : accion.Code;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            accion = new Accion
            {
                Name = textBoxName.Text,
                Code = (int)numericUpDownCode.Value + (checkBoxHold.Checked ? Accion.CODE_RF_HOLD : 0)
            };
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.labelAccion = new Label();
            this.textBoxName = new TextBox();
            this.labelCode = new Label();
            this.numericUpDownCode = new NumericUpDown();
            this.checkBoxHold = new CheckBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCode)).BeginInit();
            this.SuspendLayout();
            this.labelAccion.AutoSize = true;
            this.labelAccion.Location = new System.Drawing.Point(12, 15);
            this.labelAccion.Text = "Name:";
            this.textBoxName.Location = new System.Drawing.Point(110, 12);
            this.textBoxName.Size = new System.Drawing.Size(250, 20);
            this.labelCode.AutoSize = true;
            this.labelCode.Location = new System.Drawing.Point(12, 47);
            this.labelCode.Text = "RF code:";
            this.numericUpDownCode.Maximum = Accion.CODE_RF_HOLD - 1;
            this.numericUpDownCode.Location = new System.Drawing.Point(110, 45);
            this.numericUpDownCode.Size = new System.Drawing.Size(80, 20);
            this.checkBoxHold.AutoSize = true;
            this.checkBoxHold.Location = new System.Drawing.Point(110, 75);
            this.checkBoxHold.Text = "Send, then stop (held code)";
            this.buttonOK.Location = new System.Drawing.Point(204, 110);
            this.buttonOK.Size = new System.Drawing.Size(75, 25);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(285, 110);
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.Text = "Cancel";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(375, 147);
            this.Controls.AddRange(new Control[] { this.labelAccion, this.textBoxName, this.labelCode, this.numericUpDownCode, this.checkBoxHold, this.buttonOK, this.buttonCancel });
            this.Name = "FormEditAccionRF";
            this.Text = "RF";
            this.Load += new EventHandler(this.FormEditAccion_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCode)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
