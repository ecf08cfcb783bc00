/*
 * Dialog for a list of voice phrases. The caller sets commands before showing the form, and Load
 * shows them one item a line. OK builds a new list from the lines, trimmed, with blank lines
 * dropped; the caller reads that list after OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NORDEREN.Perseo2.PerseoGui.src.gui
{
    /// <summary>
    /// Edits a list of voice phrases, one a line. OK gives commands a new list, so the list handed
    /// in is left as it was on Cancel.
    /// </summary>
    public class FormEditCommands : Form
    {
        private TextBox textBoxCommands;
        private Label labelCommands;
        private Button buttonOK;
        private Button buttonCancel;

        public List<string> commands { get; set; }

        public FormEditCommands()
        {
            InitializeComponent();
        }

        private void FormEditCommands_Load(object sender, EventArgs e)
        {
            if (commands != null)
            {
                textBoxCommands.Lines = commands.ToArray();
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            commands = new List<string>();
            foreach (string line in textBoxCommands.Lines)
            {
                // Example: the lines " lights on ", "" and "stop" give ["lights on", "stop"].
                if (line.Trim().Length > 0) commands.Add(line.Trim());
            }
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.labelCommands = new Label { Location = new System.Drawing.Point(12, 9), AutoSize = true, Text = "Voice commands (one phrase a line):" };
            this.textBoxCommands = new TextBox { Location = new System.Drawing.Point(12, 30), Size = new System.Drawing.Size(336, 160), Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical };
            this.buttonOK = new Button { Location = new System.Drawing.Point(192, 200), Size = new System.Drawing.Size(75, 25), Text = "OK" };
            this.buttonCancel = new Button { Location = new System.Drawing.Point(273, 200), Size = new System.Drawing.Size(75, 25), Text = "Cancel", DialogResult = DialogResult.Cancel };
            this.SuspendLayout();
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.Controls.AddRange(new Control[] { this.labelCommands, this.textBoxCommands, this.buttonOK, this.buttonCancel });
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(360, 237);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "FormEditCommands";
            this.Text = "Voice commands";
            this.Load += new EventHandler(this.FormEditCommands_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
