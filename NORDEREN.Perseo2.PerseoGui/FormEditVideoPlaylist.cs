/*
 * Edits the caller's Videos list in place. Load copies it into the list box, Add appends the
 * chosen files to both, Remove and Up/Down change both at the same index, and OK or Cancel close
 * through the buttons' DialogResult. Each handler changes Videos and listBox.Items together, so a
 * row's index names the same file in Videos.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace NORDEREN.Perseo2.PerseoGui
{
    /// <summary>
    /// The video twin of FormEditSlideshow: adds, removes and orders the files of Videos, which
    /// the caller reads after OK. Videos and the list box rows stay in step by index.
    /// </summary>
    public class FormEditVideoPlaylist : Form
    {
        private ListBox listBox;
        private Button buttonAdd;
        private Button buttonRemove;
        private Button buttonUp;
        private Button buttonDown;
        private Button buttonOK;
        private Button buttonCancel;

        public List<string> Videos { get; set; }

        public FormEditVideoPlaylist()
        {
            InitializeComponent();
        }

        private void FormEditVideoPlaylist_Load(object sender, EventArgs e)
        {
            // A caller that sets no list gets an empty one, which Add then fills.
            if (Videos == null)
            {
                Videos = new List<string>();
            }
            listBox.Items.AddRange(Videos.ToArray());
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // Starts in the folder last used for images or videos, and falls back to My Videos
            // when that folder does not exist.
            string dir = Properties.Settings.Default.LastDirImg;
            dir = Directory.Exists(dir) ? dir : Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
            OpenFileDialog dialog = new OpenFileDialog
            {
                Filter = Properties.Resources.FiltroMultimedia + " |*.avi;*.mp4;*.mpg;*.mpeg;*.wmv;*.mov;*.mkv",
                Title = Properties.Resources.FiltroMultimediaMsg,
                InitialDirectory = dir,
                Multiselect = true
            };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                Videos.AddRange(dialog.FileNames);
                listBox.Items.AddRange(dialog.FileNames);
                // FileName is the first selected file. Its folder is stored in LastDirImg, the
                // same setting that FormImagen's image dialog starts from.
                Properties.Settings.Default.LastDirImg = Path.GetDirectoryName(dialog.FileName);
            }
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            int index = listBox.SelectedIndex;
            if (index == -1) return;
            Videos.RemoveAt(index);
            listBox.Items.RemoveAt(index);
        }

        private void buttonMove_Click(object sender, EventArgs e)
        {
            int index = listBox.SelectedIndex;
            // Up and Down share this handler, and the sender picks the step. With three files and
            // the last one selected, Down gives other = 3, which the bound check rejects, so
            // nothing moves.
            int other = index + (sender == buttonUp ? -1 : 1);
            if (index == -1 || other < 0 || other >= Videos.Count) return;
            string video = Videos[index];
            Videos.RemoveAt(index);
            Videos.Insert(other, video);
            listBox.Items.RemoveAt(index);
            listBox.Items.Insert(other, video);
            // Reselecting the moved row lets repeated clicks keep moving the same file.
            listBox.SelectedIndex = other;
        }

        private void InitializeComponent()
        {
            this.listBox = new ListBox { Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(440, 212), HorizontalScrollbar = true };
            this.buttonAdd = new Button { Location = new System.Drawing.Point(462, 12), Size = new System.Drawing.Size(90, 25), Text = "Add..." };
            this.buttonRemove = new Button { Location = new System.Drawing.Point(462, 43), Size = new System.Drawing.Size(90, 25), Text = "Remove" };
            this.buttonUp = new Button { Location = new System.Drawing.Point(462, 84), Size = new System.Drawing.Size(90, 25), Text = "Up" };
            this.buttonDown = new Button { Location = new System.Drawing.Point(462, 115), Size = new System.Drawing.Size(90, 25), Text = "Down" };
            this.buttonOK = new Button { Location = new System.Drawing.Point(396, 235), Size = new System.Drawing.Size(75, 25), Text = "OK", DialogResult = DialogResult.OK };
            this.buttonCancel = new Button { Location = new System.Drawing.Point(477, 235), Size = new System.Drawing.Size(75, 25), Text = "Cancel", DialogResult = DialogResult.Cancel };
            this.SuspendLayout();
            this.buttonAdd.Click += new EventHandler(this.buttonAdd_Click);
            this.buttonRemove.Click += new EventHandler(this.buttonRemove_Click);
            this.buttonUp.Click += new EventHandler(this.buttonMove_Click);
            this.buttonDown.Click += new EventHandler(this.buttonMove_Click);
            this.Controls.AddRange(new Control[] { this.listBox, this.buttonAdd, this.buttonRemove, this.buttonUp, this.buttonDown, this.buttonOK, this.buttonCancel });
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(564, 272);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "FormEditVideoPlaylist";
            this.Text = "Videos";
            this.Load += new EventHandler(this.FormEditVideoPlaylist_Load);
            this.ResumeLayout(false);
        }
    }
}
