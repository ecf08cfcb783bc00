/*
 * Dialog that shows the five general voice-command phrases from the application settings, one text
 * box each. On OK it writes them back trimmed and saves the settings. The labels array fixes the
 * number and order of the rows. The constructor and the OK handler both index the boxes 0 to 4 in
 * that order, so adding or moving a label must be matched in both places.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NORDEREN.Perseo2.PerseoGui.Properties;

namespace NORDEREN.Perseo2.PerseoGui.src.gui
{
    /// <summary>
    /// Edits the phrases of the general voice commands. OK saves them in the settings, which
    /// FormPpal reads each time speech recognition starts; an empty phrase leaves its command out.
    /// </summary>
    public class FormEditSettingsCommand : Form
    {
        private static readonly string[] labels = { "Volume up:", "Volume down:", "Stop:", "Wake up:", "Sleep:" };
        private TextBox[] textBoxes = new TextBox[labels.Length];
        private Button buttonOK;
        private Button buttonCancelar;

        public FormEditSettingsCommand()
        {
            InitializeComponent();
            // Must run after InitializeComponent, which creates the boxes, because until then
            // every slot of textBoxes is null.
            textBoxes[0].Text = Settings.Default.SpeechCommandSubir;
            textBoxes[1].Text = Settings.Default.SpeechCommandBajar;
            textBoxes[2].Text = Settings.Default.SpeechCommandParar;
            textBoxes[3].Text = Settings.Default.SpeechCommandDespierta;
            textBoxes[4].Text = Settings.Default.SpeechCommandDuerme;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Settings.Default.SpeechCommandSubir = textBoxes[0].Text.Trim();
            Settings.Default.SpeechCommandBajar = textBoxes[1].Text.Trim();
            Settings.Default.SpeechCommandParar = textBoxes[2].Text.Trim();
            Settings.Default.SpeechCommandDespierta = textBoxes[3].Text.Trim();
            Settings.Default.SpeechCommandDuerme = textBoxes[4].Text.Trim();
            Settings.Default.Save();
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            for (int i = 0; i < labels.Length; i++)
            {
                this.Controls.Add(new Label { Text = labels[i], Location = new Point(12, 15 + i * 30), Size = new Size(100, 20) });
                this.textBoxes[i] = new TextBox { Name = "textBox" + i, Location = new Point(115, 12 + i * 30), Size = new Size(250, 23) };
                this.Controls.Add(this.textBoxes[i]);
            }
            this.buttonOK = new Button { Text = "OK", Location = new Point(209, 165), Size = new Size(75, 27) };
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancelar = new Button { Text = "Cancel", Location = new Point(290, 165), Size = new Size(75, 27), DialogResult = DialogResult.Cancel };
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancelar);
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancelar;
            this.ClientSize = new Size(380, 204);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "FormEditSettingsCommand";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "General voice commands";
            this.ResumeLayout(false);
        }
    }
}
