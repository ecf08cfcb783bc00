/*
 * Shows a fixed English list of the version's new features, with the running version from
 * Program.Version in the first line, and closes with OK or Enter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NORDEREN.Perseo2.PerseoGui
{
    /// <summary>
    /// What's new in this version: a text and OK.
    /// </summary>
    public class FormNovedades : Form
    {
        private Label labelNovedades;
        private Button buttonOK;

        public FormNovedades()
        {
            InitializeComponent();
            // Each feature sits on its own line built with Environment.NewLine, and a blank line
            // separates the heading from the list.
            labelNovedades.Text = "What's new in VELDAREX " + Program.Version + Environment.NewLine + Environment.NewLine +
                "- Scene categories: group your scenes and choose the category to show from the navigation bar." + Environment.NewLine +
                "- File > Add from file: add scenes of a saved configuration into the categories you choose." + Environment.NewLine +
                "- Luminea devices, network DMX lamps and proximity cards for scenes and buttons." + Environment.NewLine +
                "- Voice commands for scenes and buttons, and scanning with switches.";
        }

        private void InitializeComponent()
        {
            this.labelNovedades = new Label();
            this.buttonOK = new Button();
            this.SuspendLayout();
            this.labelNovedades.Location = new Point(12, 12);
            this.labelNovedades.Size = new Size(460, 150);
            this.labelNovedades.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.buttonOK.Text = "OK";
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(397, 170);
            this.buttonOK.Size = new Size(75, 27);
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.AcceptButton = this.buttonOK;
            this.ClientSize = new Size(484, 209);
            this.Controls.Add(this.labelNovedades);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "What's new";
            this.ResumeLayout(false);
        }
    }
}
