/*
 * Load divides the stored milliseconds by 1000 for the box, and OK multiplies back. For example,
 * 2500 ms shows as 2.5 s and returns as 2500. The box allows 0 to 86,400 s in steps of 0.5, with
 * one decimal place.
 */
using System;
using System.Windows.Forms;
using NORDEREN.Perseo2.libperseo;

namespace NORDEREN.Perseo2.PerseoGui
{
    /// <summary>
    /// Edits a wait action: the pause, kept in milliseconds in Duration and shown in seconds.
    /// </summary>
    public class FormEditAccionWait : FormEditAccion
    {
        private Button buttonOK;
        private Button buttonCancel;
        private Label labelAccion;
        private TextBox textBoxName;
        private Label labelDuration;
        private NumericUpDown numericUpDownDuration;

        public FormEditAccionWait()
        {
            InitializeComponent();
        }

        private void FormEditAccion_Load(object sender, EventArgs e)
        {
            textBoxName.Text = accion.Name;
            // Decimal division keeps the fraction. A Duration above 86,400,000 ms would be outside
            // the box's range.
            numericUpDownDuration.Value = accion.Duration / 1000m;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            accion = new Accion
            {
                Name = textBoxName.Text,
                Code = Accion.CODE_WAIT,
                Duration = (int)(numericUpDownDuration.Value * 1000)
            };
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.labelAccion = new Label();
            this.textBoxName = new TextBox();
            this.labelDuration = new Label();
            this.numericUpDownDuration = new NumericUpDown();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDuration)).BeginInit();
            this.SuspendLayout();
            this.labelAccion.AutoSize = true;
            this.labelAccion.Location = new System.Drawing.Point(12, 15);
            this.labelAccion.Text = "Name:";
            this.textBoxName.Location = new System.Drawing.Point(110, 12);
            this.textBoxName.Size = new System.Drawing.Size(250, 20);
            this.labelDuration.AutoSize = true;
            this.labelDuration.Location = new System.Drawing.Point(12, 47);
            this.labelDuration.Text = "Wait (seconds):";
            this.numericUpDownDuration.DecimalPlaces = 1;
            this.numericUpDownDuration.Increment = 0.5m;
            this.numericUpDownDuration.Maximum = 86400;
            this.numericUpDownDuration.Location = new System.Drawing.Point(110, 45);
            this.numericUpDownDuration.Size = new System.Drawing.Size(80, 20);
            this.buttonOK.Location = new System.Drawing.Point(204, 85);
            this.buttonOK.Size = new System.Drawing.Size(75, 25);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(285, 85);
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.Text = "Cancel";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(375, 122);
            this.Controls.AddRange(new Control[] { this.labelAccion, this.textBoxName, this.labelDuration, this.numericUpDownDuration, this.buttonOK, this.buttonCancel });
            this.Name = "FormEditAccionWait";
            this.Text = "Wait";
            this.Load += new EventHandler(this.FormEditAccion_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDuration)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
