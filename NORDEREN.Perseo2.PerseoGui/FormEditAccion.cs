/*
 * A fixed-size dialog form that exposes an Accion and a MantenerEnabled flag for callers to set.
 * Its layout and text come from the form's resources, and Dispose frees the designer container.
 */
using NORDEREN.CentralDeviceV2;
using NORDEREN.Perseo2.libperseo;
using System.Windows.Forms;

namespace NORDEREN.Perseo2.PerseoGui
{
    public class FormEditAccion : Form
    {
        private System.ComponentModel.IContainer components;
        private CDv2 cdv2 = CDv2.Instance;

        public bool MantenerEnabled { get; set; }
        public Accion accion { get; set; }
        public FormEditAccion()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEditAccion));
            this.SuspendLayout();
            // 
            // FormEditAccion
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEditAccion";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
    }
}
