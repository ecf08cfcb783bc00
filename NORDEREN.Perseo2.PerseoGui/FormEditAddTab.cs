/*
 * Dialog that lets the user choose how a new tab is created: empty, copied from an existing scene
 * chosen in the combo box, or built from multimedia files picked in a file dialog. The constructor
 * fills the combo from the user's scenes, and the radio handler enables only the control the
 * chosen option needs. OK stores the choice in Value as "NEW", "COPY" or "FILE", plus NEscena for
 * a copy, while Files keeps the picked paths. Callers read these after the dialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using NORDEREN.Perseo2.libperseo;
using System.IO;
using NORDEREN.Perseo2.PerseoGui.Properties;

namespace NORDEREN.Perseo2.PerseoGui
{
    public partial class FormEditAddTab : Form
    {
        private Perseo perseo = Perseo.Instance;
        private string value = "NEW";
        /// <summary>
        /// Overwritten only when a copy is confirmed; otherwise it stays 1.
        /// </summary>
        private int nEscena = 1;
        private List<string> files = new List<string>();

        public string Value
        {
            get { return value; }
        }

        public int NEscena
        {
            get { return nEscena; }
        }

        public List<string> Files
        {
            get { return files; }
        }

        public FormEditAddTab()
        {
            InitializeComponent();
            for (int esc = 0; esc < perseo.User.Escenas.Count; esc++)
            {
                // Scenes are added in list order, so combo index equals scene index, which lets
                // buttonOK use SelectedIndex as the scene number.
                comboBoxEscenas.Items.Add(esc.ToString() + " - " + perseo.User.Escenas[esc].Name);
            }
            comboBoxEscenas.SelectedIndex = 0;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Returning without setting DialogResult keeps the dialog open, so file mode cannot be
            // confirmed with no files picked.
            if (radioButtonFiles.Checked && (Files == null || Files.Count == 0))
            {
                MessageBox.Show(Resources.MsgBoxAddTabFromFiles, Resources.AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (radioButtonNew.Checked)
            {
                value = "NEW";
            }
            else if (radioButtonCopy.Checked)
            {
                value = "COPY";
                nEscena = comboBoxEscenas.SelectedIndex;
            }
            else if (radioButtonFiles.Checked)
            {
                value = "FILE";
            }
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (radioButtonFiles.Checked && files.Count == 0)
            {
                MessageBox.Show("Select the files, please");
            }
            DialogResult = DialogResult.Cancel;
        }

        private void radioButtons_CheckedChanged(object sender, EventArgs e)
        {
            // Shared by all three radio buttons.
            buttonFiles.Enabled = radioButtonFiles.Checked;
            comboBoxEscenas.Enabled = radioButtonCopy.Checked;
        }

        private void buttonFiles_Click(object sender, EventArgs e)
        {
            string dir = Settings.Default.LastDirImg;
            // Falls back to the Pictures folder when the remembered directory no longer exists.
            dir = Directory.Exists(dir) ? dir : Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);

            using OpenFileDialog dialogo = new OpenFileDialog
            {
                Title = Resources.FiltroMultimediaMsg,
                Filter = Resources.FiltroMultimedia + " |*.jpg;*.jpeg;*.gif;*.png;*.bmp;*.avi;*.mp4;*.mpg;*.wmv;*.mov;*.mkv;*.wav;*.mp3;*.mpa;*.wma",
                InitialDirectory = dir,
                Multiselect = true
            };
            if (dialogo.ShowDialog() == DialogResult.OK)
            {
                if (dialogo.FileNames.Length > 0)
                {
                    // Replaces any earlier selection instead of adding to it.
                    files = new List<string>(dialogo.FileNames);
                }
                // Remembers the folder of the selected files for the next time the picker opens.
                Settings.Default.LastDirImg = Path.GetDirectoryName(dialogo.FileName);
            }
        }
    }
}
