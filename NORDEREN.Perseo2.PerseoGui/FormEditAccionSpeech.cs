/*
 * Edits a text-to-speech action in a dialog. Load copies the incoming accion's name and text into
 * the two text boxes, and OK builds a fresh Accion from them and closes the dialog.
 */
using NORDEREN.libUtil;
using NORDEREN.Perseo2.libperseo;
using System;
using System.Windows.Forms;

namespace NORDEREN.Perseo2.PerseoGui
{
    /// <summary>
    /// Dialog that builds a text-to-speech action. Callers read accion after DialogResult.OK;
    /// Cancel leaves it untouched.
    /// </summary>
    public class FormEditAccionSpeech : FormEditAccion
    {
        String celdaName;
        private System.ComponentModel.IContainer components;
        private GroupBox groupBoxText2Speech;
        private Button buttonOK;
        private Button buttonCancel;
        private Label labelAccion;
        private TextBox textBoxName;
        private TextBox txtBoxTxt2Speech;
        private Panel panelTextbox;

        public FormEditAccionSpeech(String text)
        {
            InitializeComponent();
            // This is set after InitializeComponent but still before Load, which runs only when
            // the form is shown.
            celdaName = text;
        }

        /// <summary>
        /// accion must be set before the form loads.
        /// </summary>
        private void FormEditAccion_Load(object sender, EventArgs e)
        {
            textBoxName.Text = accion.Name;
            llenarSPEECH();
        }
        /// <summary>
        /// A null or empty stored text falls back to the cell name given to the constructor.
        /// </summary>
        private void llenarSPEECH()
        {
            //Text2Speech
            txtBoxTxt2Speech.Text = String.IsNullOrEmpty(accion.Text2Speech) ? celdaName : accion.Text2Speech;

        }
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            // A new Accion replaces the old one, so fields not set here are not carried over. Code
            // is always 222 for actions from this dialog.
            accion = new Accion
            {
                Name = textBoxName.Text,
                Code = Accion.CODE_SPEECH,
                Text2Speech = txtBoxTxt2Speech.Text
            };
            // On a modal form, setting DialogResult closes it and returns OK to ShowDialog.
            // buttonOK has no DialogResult of its own, so without this line the dialog would stay
            // open.
            this.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Texts, positions and sizes come from the form's resources through ApplyResources. This
        /// method only builds the control tree and wires the Click and Load handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEditAccionSpeech));
            this.groupBoxText2Speech = new GroupBox();
            this.panelTextbox = new Panel();
            this.txtBoxTxt2Speech = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.labelAccion = new Label();
            this.textBoxName = new TextBox();
            this.groupBoxText2Speech.SuspendLayout();
            this.panelTextbox.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxText2Speech
            // 
            resources.ApplyResources(this.groupBoxText2Speech, "groupBoxText2Speech");
            this.groupBoxText2Speech.Controls.Add(this.panelTextbox);
            this.groupBoxText2Speech.Name = "groupBoxText2Speech";
            this.groupBoxText2Speech.TabStop = false;
            // 
            // panelTextbox
            // 
            this.panelTextbox.Controls.Add(this.txtBoxTxt2Speech);
            resources.ApplyResources(this.panelTextbox, "panelTextbox");
            this.panelTextbox.Name = "panelTextbox";
            // 
            // txtBoxTxt2Speech
            // 
            resources.ApplyResources(this.txtBoxTxt2Speech, "txtBoxTxt2Speech");
            this.txtBoxTxt2Speech.Name = "txtBoxTxt2Speech";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.ButtonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // labelAccion
            // 
            resources.ApplyResources(this.labelAccion, "labelAccion");
            this.labelAccion.Name = "labelAccion";
            // 
            // textBoxName
            // 
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            // 
            // FormEditAccionSpeech
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.groupBoxText2Speech);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelAccion);
            this.Controls.Add(this.textBoxName);
            this.Name = "FormEditAccionSpeech";
            this.Load += new EventHandler(this.FormEditAccion_Load);
            this.groupBoxText2Speech.ResumeLayout(false);
            this.panelTextbox.ResumeLayout(false);
            this.panelTextbox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
