/*
 * Edits a jump-to-scene action. On load it puts accion's name in the text box, lists the current
 * user's scenes in a drop-down and selects the scene at accion.JumpCell. OK builds a new Accion
 * from the typed name and the chosen index and sets DialogResult.OK. Cancel sets
 * DialogResult.Cancel and leaves accion as it was.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using NORDEREN.Perseo2.libperseo;

namespace NORDEREN.Perseo2.PerseoGui
{
    public class FormEditAccionJump : FormEditAccion
    {
        #region Componentes
        private IContainer components;
        private Button buttonOK;
        private Button buttonCancel;
        private Label labelAccion;
        private TextBox textBoxName;
        private GroupBox groupBoxSalto;
        private ComboBox cbEscenas;
        private Label label1;
        #endregion

        public FormEditAccionJump()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs when the form first shows, after InitializeComponent has created the controls. It
        /// reads accion, so accion must already be set.
        /// </summary>
        private void FormEditAccion_Load(object sender, EventArgs e)
        {
            textBoxName.Text = accion.Name;
            llenarJUMP();
        }


        private void llenarJUMP()
        {
            // One entry per scene, in scene order, so a combo index equals a scene index. Unnamed
            // scenes still get a "---" entry to keep positions aligned.
            foreach (Escena e in Perseo.Instance.User.Escenas)
            {
                if (string.IsNullOrEmpty(e.Name))
                {
                    cbEscenas.Items.Add("---");
                }
                else
                {
                    cbEscenas.Items.Add(e.Name);
                }
            }
            // JumpCell must be between -1 and the scene count minus 1, or ComboBox throws.
            cbEscenas.SelectedIndex = accion.JumpCell;
        }


        private void buttonOK_Click(object sender, EventArgs e)
        {
            Accion a = new Accion();
            a.Name = this.textBoxName.Text;
            a.Code = Accion.CODE_JUMP; // Código para la acción de tipo salto a escena
            // This is -1 when no scene is selected.
            a.JumpCell = cbEscenas.SelectedIndex;
            // accion now refers to the new object. The object that was passed in is not modified.
            this.accion = a;
            this.DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Disposes the designer container if one exists, then lets the base form dispose its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. ApplyResources takes text, positions and sizes from the form's
        /// resources, and the Load and button Click handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEditAccionJump));
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelAccion = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.groupBoxSalto = new System.Windows.Forms.GroupBox();
            this.cbEscenas = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBoxSalto.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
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
            // groupBoxSalto
            // 
            resources.ApplyResources(this.groupBoxSalto, "groupBoxSalto");
            this.groupBoxSalto.Controls.Add(this.cbEscenas);
            this.groupBoxSalto.Controls.Add(this.label1);
            this.groupBoxSalto.Name = "groupBoxSalto";
            this.groupBoxSalto.TabStop = false;
            // 
            // cbEscenas
            // 
            resources.ApplyResources(this.cbEscenas, "cbEscenas");
            this.cbEscenas.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEscenas.FormattingEnabled = true;
            this.cbEscenas.Name = "cbEscenas";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // FormEditAccionJump
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.groupBoxSalto);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelAccion);
            this.Controls.Add(this.textBoxName);
            this.Name = "FormEditAccionJump";
            this.Load += new System.EventHandler(this.FormEditAccion_Load);
            this.groupBoxSalto.ResumeLayout(false);
            this.groupBoxSalto.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
