/*
 * Lets the user pick how a Celda is drawn. The constructor fills the icon list once from the
 * assembly's embedded PNG resources. Load copies the cell's icon id, image path and colours into
 * fields and into the colour buttons. The list view, the image button and the none button each
 * change idIcono and pathImagen so that at most one of them is set. OK writes the fields and the
 * button colours back into celda, and the colour buttons hold the chosen colours in their own
 * BackColor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NORDEREN.Perseo2.libperseo;

namespace NORDEREN.Perseo2.PerseoGui
{
    /// <summary>
    /// Chooses a cell's look: one of the embedded icons (res/botones/b{IdIcono}.png) and its
    /// colour, the background colour, or an image file instead of the icon. The choice is written
    /// into celda on OK only.
    /// </summary>
    public class FormImagen : Form
    {
        private const string ICON_PREFIX = "NORDEREN.Perseo2.PerseoGui.res.botones.b";
        private ListView listViewIconos;
        private ImageList imageListIconos;
        private Button buttonColorIcono;
        private Button buttonColorFondo;
        private Button buttonImagen;
        private Button buttonNinguno;
        private Label labelImagen;
        private Button buttonOK;
        private Button buttonCancel;
        private int idIcono;
        private string pathImagen;

        public Celda celda { get; set; }

        public FormImagen()
        {
            InitializeComponent();
            List<int> ids = new List<int>();
            foreach (string name in GetType().Assembly.GetManifestResourceNames())
            {
                int id;
                // A name made of the prefix followed by "12.png" yields the text "12" between the
                // prefix and the 4-character ".png". Names that do not parse are skipped, as is id
                // 0, which the form uses for no icon.
                if (name.StartsWith(ICON_PREFIX) && name.EndsWith(".png") && int.TryParse(name.Substring(ICON_PREFIX.Length, name.Length - ICON_PREFIX.Length - 4), out id) && id > 0)
                {
                    ids.Add(id);
                }
            }
            // Sorting numerically puts icon 2 before icon 10 in the list.
            ids.Sort();
            foreach (int id in ids)
            {
                imageListIconos.Images.Add(new Bitmap(GetType().Assembly.GetManifestResourceStream(ICON_PREFIX + id + ".png")));
                // The image index points to the bitmap just added, and Tag keeps the id that the
                // selection handler and Load compare against.
                listViewIconos.Items.Add(new ListViewItem(id.ToString(), imageListIconos.Images.Count - 1) { Tag = id });
            }
        }

        private void FormImagen_Load(object sender, EventArgs e)
        {
            idIcono = celda.IdIcono;
            pathImagen = celda.PathImagen;
            buttonColorIcono.BackColor = celda.ColorIcono;
            buttonColorFondo.BackColor = celda.ColorFondo;
            foreach (ListViewItem item in listViewIconos.Items)
            {
                item.Selected = (int)item.Tag == idIcono;
            }
            UpdateLabel();
        }

        private void UpdateLabel()
        {
            // An icon id wins over a path: id 5 shows "Icon 5", while id 0 with a path shows only
            // the file name.
            labelImagen.Text = idIcono != 0 ? "Icon " + idIcono : string.IsNullOrEmpty(pathImagen) ? "No icon or image" : Path.GetFileName(pathImagen);
        }

        private void listViewIconos_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the selection raises this event with nothing selected. Returning here keeps
            // the image path that buttonImagen_Click has just set.
            if (listViewIconos.SelectedItems.Count == 0) return;
            idIcono = (int)listViewIconos.SelectedItems[0].Tag;
            pathImagen = null;
            UpdateLabel();
        }

        private void buttonColor_Click(object sender, EventArgs e)
        {
            // Serves both colour buttons. The chosen colour is kept as the button's BackColor,
            // which OK reads.
            Button button = (Button)sender;
            ColorDialog colorDialog = new ColorDialog { Color = button.BackColor };
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                button.BackColor = colorDialog.Color;
            }
        }

        private void buttonImagen_Click(object sender, EventArgs e)
        {
            string dirImg = Properties.Settings.Default.LastDirImg;
            dirImg = Directory.Exists(dirImg) ? dirImg : Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            OpenFileDialog dialog = new OpenFileDialog { Filter = Properties.Resources.FiltroImagenes + " |*.jpg;*.jpeg;*.gif;*.png;*.bmp", InitialDirectory = dirImg, Title = Properties.Resources.FiltroImagenesMsg };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                pathImagen = dialog.FileName;
                idIcono = 0;
                listViewIconos.SelectedItems.Clear();
                Properties.Settings.Default.LastDirImg = Path.GetDirectoryName(dialog.FileName);
                UpdateLabel();
            }
        }

        private void buttonNinguno_Click(object sender, EventArgs e)
        {
            idIcono = 0;
            pathImagen = null;
            listViewIconos.SelectedItems.Clear();
            UpdateLabel();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The OK button has no DialogResult of its own, so setting it at the end of this
            // handler is what closes the dialog after the write.
            celda.IdIcono = idIcono;
            celda.PathImagen = pathImagen;
            celda.ColorIcono = buttonColorIcono.BackColor;
            celda.ColorFondo = buttonColorFondo.BackColor;
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.imageListIconos = new ImageList { ImageSize = new Size(48, 48), ColorDepth = ColorDepth.Depth32Bit };
            this.listViewIconos = new ListView { Location = new Point(12, 12), Size = new Size(420, 260), LargeImageList = this.imageListIconos, MultiSelect = false, HideSelection = false };
            this.buttonColorIcono = new Button { Location = new Point(522, 12), Size = new Size(50, 25), FlatStyle = FlatStyle.Flat };
            this.buttonColorFondo = new Button { Location = new Point(522, 43), Size = new Size(50, 25), FlatStyle = FlatStyle.Flat };
            this.buttonImagen = new Button { Location = new Point(442, 84), Size = new Size(130, 25), Text = "Image file..." };
            this.buttonNinguno = new Button { Location = new Point(442, 115), Size = new Size(130, 25), Text = "No icon or image" };
            this.labelImagen = new Label { Location = new Point(12, 285), Size = new Size(400, 20) };
            this.buttonOK = new Button { Location = new Point(416, 282), Size = new Size(75, 25), Text = "OK" };
            this.buttonCancel = new Button { Location = new Point(497, 282), Size = new Size(75, 25), Text = "Cancel", DialogResult = DialogResult.Cancel };
            this.SuspendLayout();
            this.listViewIconos.SelectedIndexChanged += new EventHandler(this.listViewIconos_SelectedIndexChanged);
            this.buttonColorIcono.Click += new EventHandler(this.buttonColor_Click);
            this.buttonColorFondo.Click += new EventHandler(this.buttonColor_Click);
            this.buttonImagen.Click += new EventHandler(this.buttonImagen_Click);
            this.buttonNinguno.Click += new EventHandler(this.buttonNinguno_Click);
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.Controls.AddRange(new Control[] {
                new Label { Location = new Point(442, 17), AutoSize = true, Text = "Icon colour:" },
                new Label { Location = new Point(442, 48), AutoSize = true, Text = "Background:" },
                this.listViewIconos, this.buttonColorIcono, this.buttonColorFondo, this.buttonImagen, this.buttonNinguno, this.labelImagen, this.buttonOK, this.buttonCancel });
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(584, 319);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "FormImagen";
            this.Text = "Icon and colours";
            this.Load += new EventHandler(this.FormImagen_Load);
            this.ResumeLayout(false);
        }
    }
}
