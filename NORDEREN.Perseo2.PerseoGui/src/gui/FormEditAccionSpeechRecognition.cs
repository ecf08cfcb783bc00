/*
 * Dialog for a speech-recognition action. Load fills the name box and the combo from the inherited
 * accion. OK replaces accion with a new Accion that carries the typed name, the speech-recognition
 * code and the combo's index as RecognitionMode.
 */
using System;
using System.Windows.Forms;
using NORDEREN.Perseo2.libperseo;

namespace NORDEREN.Perseo2.PerseoGui.src.gui
{
    /// <summary>
    /// Edits a speech-recognition action: the mode it switches to, RecognitionMode 0 (off), 1 (on)
    /// or 2 (sleep), the combo's index.
    /// </summary>
    public class FormEditAccionSpeechRecognition : FormEditAccion
    {
        private Button buttonOK;
        private Button buttonCancel;
        private Label labelAccion;
        private TextBox textBoxName;
        private Label labelMode;
        private ComboBox cbMode;

        public FormEditAccionSpeechRecognition()
        {
            InitializeComponent();
        }

        private void FormEditAccion_Load(object sender, EventArgs e)
        {
            textBoxName.Text = accion.Name;
            // RecognitionMode must be 0, 1 or 2, one of the combo's three items, because the combo
            // rejects any other index.
            cbMode.SelectedIndex = accion.RecognitionMode;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            accion = new Accion
            {
                Name = textBoxName.Text,
                Code = Accion.CODE_SPEECHRECOGNITION,
                RecognitionMode = cbMode.SelectedIndex
            };
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.labelAccion = new Label();
            this.textBoxName = new TextBox();
            this.labelMode = new Label();
            this.cbMode = new ComboBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.labelAccion.AutoSize = true;
            this.labelAccion.Location = new System.Drawing.Point(12, 15);
            this.labelAccion.Text = "Name:";
            this.textBoxName.Location = new System.Drawing.Point(110, 12);
            this.textBoxName.Size = new System.Drawing.Size(250, 20);
            this.labelMode.AutoSize = true;
            this.labelMode.Location = new System.Drawing.Point(12, 48);
            this.labelMode.Text = "Recognition:";
            this.cbMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbMode.Items.AddRange(new object[] { "Off", "On", "Sleep" });
            this.cbMode.Location = new System.Drawing.Point(110, 45);
            this.cbMode.Size = new System.Drawing.Size(150, 21);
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
            this.Controls.AddRange(new Control[] { this.labelAccion, this.textBoxName, this.labelMode, this.cbMode, this.buttonOK, this.buttonCancel });
            this.Name = "FormEditAccionSpeechRecognition";
            this.Text = "Speech recognition";
            this.Load += new EventHandler(this.FormEditAccion_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
