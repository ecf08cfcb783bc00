/*
 * Edits a sound action as an ordered list of audio file paths plus two flags. Load copies accion's
 * playlist into Audios and the list view through AddAudioToList, along with any older single
 * Playlist value, and sets the repeat and keep-others checkboxes. Files are added by browsing or
 * recording. The current selection decides which of the up, down and remove buttons are enabled.
 * Each of those button handlers changes Audios first and then the matching list view row. OK packs
 * the name, the flags and Audios into a new Accion that replaces accion, and closing the form
 * stops the media player.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using NORDEREN.CentralDeviceV2;
using NORDEREN.Perseo2.PerseoGui.src.gui;
using NORDEREN.Perseo2.libMM;
using NORDEREN.Perseo2.PerseoGui.Properties;
using NORDEREN.Perseo2.libperseo;
using System.IO.Ports;


namespace NORDEREN.Perseo2.PerseoGui
{
    /// <summary>
    /// Edits a sound action. Audios and the rows of listViewSounds are kept in step by index, so
    /// every add, remove and move changes both at the same position.
    /// </summary>
    public class FormEditAccionSound : FormEditAccion
    {
        /// <summary>
        /// Paths in playback order. On OK this list becomes the saved playlist.
        /// </summary>
        public List<string> Audios = new List<string>();
        List<string> playlist = new List<string>();
        /// <summary>
        /// In the code shown, its only use is being stopped when the form closes.
        /// </summary>
        WMPLib.WindowsMediaPlayer wmPlayer = new WMPLib.WindowsMediaPlayer();
        AudioPlaylistFromEdit apl = new AudioPlaylistFromEdit();
        private CDv2 cdv2 = CDv2.Instance;

        #region Componentes
        private IContainer components;
        private Button buttonOK;
        private Button buttonCancel;
        private Label labelAccion;
        private TextBox textBoxName;
        private CheckBox cbSoundRepeat;
        private ListView listViewSounds;
        private Button buttonUp;
        private Button buttonDown;
        private Button buttonRemove;
        private Button buttonExaminarSonido;
        private Button buttonRecordSonido;
        private GroupBox groupBoxSonido;
        private CheckBox cbStopOthersSound;
        private ToolTip toolTip1;
        private ToolTip toolTip2;
        private ToolTip toolTip3;
        #endregion

        public FormEditAccionSound()
        {
            InitializeComponent();

            // This must follow InitializeComponent, because listViewSounds does not exist before
            // it.
            InitializeListView();
        }

        

        /// <summary>
        /// Fills the form from accion when it first shows. The tooltip texts come from the project
        /// resources.
        /// </summary>
        private void FormEditAccion_Load(object sender, EventArgs e)
        {
            textBoxName.Text = accion.Name;
            llenarSOUND();
            toolTip1.SetToolTip(buttonUp, Properties.Resources.ToolTipGoUp);
            toolTip2.SetToolTip(buttonDown, Properties.Resources.ToolTipGoDown);
            toolTip3.SetToolTip(buttonRemove, Properties.Resources.ToolTipRemove);
        }

        /// <summary>
        /// If audioPlaylist is null and Playlist is empty, the list stays empty and only the two
        /// checkboxes are set.
        /// </summary>
        private void llenarSOUND()
        {
            if (accion.audioPlaylist != null)
            {
                foreach (string filename in accion.audioPlaylist)
                {
                    AddAudioToList(filename);
                }
            }
            //Adding this for compatibility with older versions
            if (!String.IsNullOrEmpty(accion.Playlist))
            {
                // An older single-file Playlist value is added after the playlist entries, so it
                // ends up last. OK saves it only as part of audioPlaylist.
                AddAudioToList(accion.Playlist);
            }
            cbSoundRepeat.Checked = accion.Loop;
            cbStopOthersSound.Checked = accion.KeepOtherSoundsAlive;
        }

        /// <summary>
        /// Every add goes through this method, so Audios and the rows grow together. A duplicate
        /// path is allowed and gets its own row.
        /// </summary>
        private void AddAudioToList(string filename)
        {
            Audios.Add(filename);
            ListViewItem lvi = new ListViewItem();
            lvi.Text = filename;
            listViewSounds.Items.Add(lvi);
        }

        /// <summary>
        /// Called once from the constructor. The detail view with no header shows the rows as a
        /// plain grid of paths.
        /// </summary>
        private void InitializeListView()
        {
            listViewSounds.View = View.Details;
            listViewSounds.FullRowSelect = true;
            listViewSounds.GridLines = true;
            listViewSounds.HeaderStyle = ColumnHeaderStyle.None;

            ColumnHeader ch = new ColumnHeader();
            listViewSounds.Columns.Add(ch);
            // The one headerless column spans the client width, so each row shows the full path.
            listViewSounds.Columns[0].Width = listViewSounds.ClientSize.Width;
        }

        /// <summary>
        /// Opens the recorder as a modal dialog, and the using declaration disposes it when the
        /// method returns.
        /// </summary>
        private void buttonGrabarSonido_Click(object sender, EventArgs e)
        {
            using FormEditAudioRecord formRecord = new FormEditAudioRecord();
            // A cancelled recording, or one whose file is missing, adds nothing.
            if (formRecord.ShowDialog() == DialogResult.OK && File.Exists(formRecord.FileName))
            {
                AddAudioToList(formRecord.FileName);
            }
        }

        /// <summary>
        /// Example: with three rows and row 0 selected, Remove and Down are enabled and Up stays
        /// off. With a single row, only Remove is enabled.
        /// </summary>
        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Start with all three buttons off, so an empty selection leaves them disabled.
            buttonUp.Enabled = buttonDown.Enabled = buttonRemove.Enabled = false;

            if (listViewSounds.SelectedIndices.Count == 0)
            {
                return;
            }

            int index = listViewSounds.SelectedIndices[0];

            buttonRemove.Enabled = true;

            if (index != 0)
            {
                buttonUp.Enabled = true;
            }

            if (index != listViewSounds.Items.Count - 1)
            {
                buttonDown.Enabled = true;
            }
        }

        /// <summary>
        /// Removes by the first selected index. MultiSelect is off in the designer, so at most one
        /// row is selected.
        /// </summary>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            if (listViewSounds.SelectedIndices.Count == 0)
            {
                return;
            }
            // Audios goes first while the row, and so SelectedIndices[0], still exists. Removing
            // the row first would clear the selection before the second read.
            Audios.RemoveAt(listViewSounds.SelectedIndices[0]);
            RemoveAudioFromList(listViewSounds.SelectedIndices[0]);
        }

        /// <summary>
        /// These guards repeat the checks that enable the button, so a click with no valid
        /// selection does nothing.
        /// </summary>
        private void buttonUp_Click(object sender, EventArgs e)
        {
            if (listViewSounds.SelectedIndices.Count == 0)
            {
                return;
            }

            int index = listViewSounds.SelectedIndices[0];

            if (index == 0)
            {
                return;
            }

            // Moving the previous entry down one slot moves the selected entry up. With index 2 in
            // [a,b,c], the list becomes [a,c,b].
            string filename = Audios[index - 1];
            Audios.RemoveAt(index - 1);
            Audios.Insert(index, filename);

            MoveUpAudioInList(index);
        }

        private void buttonDown_Click(object sender, EventArgs e)
        {
            if (listViewSounds.SelectedIndices.Count == 0)
            {
                return;
            }

            int index = listViewSounds.SelectedIndices[0];

            if (index == listViewSounds.Items.Count - 1)
            {
                return;
            }

            // Moving the next entry into the selected slot moves the selected entry down. With
            // index 0 in [a,b,c], the list becomes [b,a,c].
            string filename = Audios[index + 1];
            Audios.RemoveAt(index + 1);
            Audios.Insert(index, filename);

            MoveDownAudioInList(index);
        }

        /// <summary>
        /// Changes the rows only, so the caller must update Audios itself at the same index.
        /// </summary>
        private void RemoveAudioFromList(int index)
        {
            listViewSounds.Items.RemoveAt(index);
        }

        /// <summary>
        /// Swaps the row at index with the row below it, the same change buttonDown_Click made to
        /// Audios. Scrolling index into view first keeps the moved row visible.
        /// </summary>
        private void MoveDownAudioInList(int index)
        {
            listViewSounds.EnsureVisible(index);
            ListViewItem lvi = listViewSounds.Items[index + 1];
            listViewSounds.Items.RemoveAt(index + 1);
            listViewSounds.Items.Insert(index, lvi);
            listViewSounds.SelectedIndices.Clear();
            // Selection is set again on the moved row at its new index, so repeated clicks keep
            // moving the same file.
            listViewSounds.SelectedIndices.Add(index + 1);
            listViewSounds.Select();
        }

        /// <summary>
        /// Swaps the row at index with the row above it, the same change buttonUp_Click made to
        /// Audios.
        /// </summary>
        private void MoveUpAudioInList(int index)
        {
            listViewSounds.EnsureVisible(index - 1);
            ListViewItem lvi = listViewSounds.Items[index - 1];
            listViewSounds.Items.RemoveAt(index - 1);
            listViewSounds.Items.Insert(index, lvi);
            listViewSounds.SelectedIndices.Clear();
            // The moved row is now at index - 1.
            listViewSounds.SelectedIndices.Add(index - 1);
            listViewSounds.Select();
        }

        /// <summary>
        /// Accepts several files at once and appends them in the order the dialog returns them. A
        /// cancelled dialog changes nothing, including the saved folder.
        /// </summary>
        private void ButtonAddFile_Click(object sender, EventArgs e)
        {
            String strFilter = Properties.Resources.FiltroSonido + " |*.mp3;*.wav;*.m4a;*.wma;*.mpa;";
            String strMessage = Properties.Resources.FiltroSonidoMsg;

            // Falls back to My Pictures when the saved folder no longer exists.
            String initialDir = Settings.Default.LastDirImg;
            initialDir = Directory.Exists(initialDir) ? initialDir : Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);

            // The filter is a description, a bar, then the semicolon-separated extension patterns.
            OpenFileDialog ofd = new OpenFileDialog() { Filter = strFilter, InitialDirectory = initialDir, Title = strMessage, Multiselect = true };
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                foreach (string filename in ofd.FileNames)
                {
                    AddAudioToList(filename);
                }

                // With multiselect all files share one folder, so the first file's directory
                // stands for all of them.
                Settings.Default.LastDirImg = Path.GetDirectoryName(ofd.FileName);
            }
        }

        /// <summary>
        /// Nothing is validated here. An empty name or an empty list is saved as it is.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            Accion a = new Accion();
            a.Name = textBoxName.Text;
            a.Code = Accion.CODE_SOUND; // Código para la acción de tipo sonido
            a.Loop = cbSoundRepeat.Checked;
            a.KeepOtherSoundsAlive = cbStopOthersSound.Checked;
            // This is the same list object as Audios, not a copy.
            a.audioPlaylist = Audios;
            // The edited action is a new Accion that replaces accion. The previous object is not
            // modified.
            accion = a;
            DialogResult = DialogResult.OK;

            
        }

        /// <summary>
        /// FormClosed runs however the form closes: OK, Cancel, Escape or the window's close box.
        /// </summary>
        private void FormEditAccionSound_FormClosed(object sender, FormClosedEventArgs e)
        {
            wmPlayer.controls.stop(); //Evitamos el error de doble destructor llamado
        }

        /// <summary>
        /// components holds the three tooltips, so disposing it also releases them.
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
        /// Builds the layout. The list view allows a single selection and keeps showing it when
        /// unfocused. Cancel is both the form's CancelButton and a DialogResult.Cancel button, so
        /// Escape or a click on it ends the dialog without a handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEditAccionSound));
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelAccion = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.cbSoundRepeat = new System.Windows.Forms.CheckBox();
            this.listViewSounds = new System.Windows.Forms.ListView();
            this.buttonUp = new System.Windows.Forms.Button();
            this.buttonDown = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonExaminarSonido = new System.Windows.Forms.Button();
            this.buttonRecordSonido = new System.Windows.Forms.Button();
            this.groupBoxSonido = new System.Windows.Forms.GroupBox();
            this.cbStopOthersSound = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip3 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBoxSonido.SuspendLayout();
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
            // cbSoundRepeat
            // 
            resources.ApplyResources(this.cbSoundRepeat, "cbSoundRepeat");
            this.cbSoundRepeat.Name = "cbSoundRepeat";
            this.cbSoundRepeat.UseVisualStyleBackColor = true;
            // 
            // listViewSounds
            // 
            this.listViewSounds.HideSelection = false;
            resources.ApplyResources(this.listViewSounds, "listViewSounds");
            this.listViewSounds.MultiSelect = false;
            this.listViewSounds.Name = "listViewSounds";
            this.listViewSounds.UseCompatibleStateImageBehavior = false;
            this.listViewSounds.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
            // 
            // buttonUp
            // 
            resources.ApplyResources(this.buttonUp, "buttonUp");
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.UseVisualStyleBackColor = true;
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // buttonDown
            // 
            resources.ApplyResources(this.buttonDown, "buttonDown");
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.UseVisualStyleBackColor = true;
            this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // buttonRemove
            // 
            resources.ApplyResources(this.buttonRemove, "buttonRemove");
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonExaminarSonido
            // 
            resources.ApplyResources(this.buttonExaminarSonido, "buttonExaminarSonido");
            this.buttonExaminarSonido.Name = "buttonExaminarSonido";
            this.buttonExaminarSonido.UseVisualStyleBackColor = true;
            this.buttonExaminarSonido.Click += new System.EventHandler(this.ButtonAddFile_Click);
            // 
            // buttonRecordSonido
            // 
            resources.ApplyResources(this.buttonRecordSonido, "buttonRecordSonido");
            this.buttonRecordSonido.Name = "buttonRecordSonido";
            this.buttonRecordSonido.UseVisualStyleBackColor = true;
            this.buttonRecordSonido.Click += new System.EventHandler(this.buttonGrabarSonido_Click);
            // 
            // groupBoxSonido
            // 
            this.groupBoxSonido.Controls.Add(this.buttonUp);
            this.groupBoxSonido.Controls.Add(this.buttonDown);
            this.groupBoxSonido.Controls.Add(this.listViewSounds);
            this.groupBoxSonido.Controls.Add(this.buttonRemove);
            this.groupBoxSonido.Controls.Add(this.buttonRecordSonido);
            this.groupBoxSonido.Controls.Add(this.buttonExaminarSonido);
            resources.ApplyResources(this.groupBoxSonido, "groupBoxSonido");
            this.groupBoxSonido.Name = "groupBoxSonido";
            this.groupBoxSonido.TabStop = false;
            // 
            // cbStopOthersSound
            // 
            resources.ApplyResources(this.cbStopOthersSound, "cbStopOthersSound");
            this.cbStopOthersSound.Name = "cbStopOthersSound";
            this.cbStopOthersSound.UseVisualStyleBackColor = true;
            // 
            // FormEditAccionSound
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.groupBoxSonido);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelAccion);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.cbSoundRepeat);
            this.Controls.Add(this.cbStopOthersSound);
            this.Name = "FormEditAccionSound";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormEditAccionSound_FormClosed);
            this.Load += new System.EventHandler(this.FormEditAccion_Load);
            this.groupBoxSonido.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
