/*
 * A dialog for editing an ordered list of image file paths, shown as a one-column list with a
 * 128×128 thumbnail per row. The caller sets Imagenes before showing the form; the load handler
 * builds one row and one thumbnail per path. The add, remove, up and down handlers change Imagenes
 * and the rows in the same way at the same positions, so row N always shows Imagenes[N]. OK and
 * Cancel only set DialogResult, which closes the modal dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace NORDEREN.Perseo2.PerseoGui
{
    public class FormEditSlideshow : Form
    {
        /// <summary>
        /// Owns imageList and the three tooltips, so disposing it in Dispose releases them too.
        /// </summary>
        private IContainer components;
        private Button buttonOK;
        private Button buttonCancel;
        private ListView listView;
        private ImageList imageList;
        private GroupBox groupBox;
        private Button buttonUp;
        private Button buttonDown;
        private Button buttonRemove;
        private Button buttonAdd;
        private ToolTip toolTip1;
        private ToolTip toolTip2;
        private ToolTip toolTip3;

        /// <summary>
        /// The paths being edited, kept in row order. Edits are made to this list instance
        /// directly; a null list becomes an empty one when the form loads.
        /// </summary>
        public List<string> Imagenes { get; set; }

        public FormEditSlideshow()
        {
            InitializeComponent();
            InitializeListView();
        }

        /// <summary>
        /// Replaces the designer's hidden header with a visible, non-clickable "File" column. Only
        /// the header is drawn by hand, filled with the control colour; items keep default drawing.
        /// </summary>
        private void InitializeListView()
        {
            listView.View = View.Details;
            listView.FullRowSelect = true;
            listView.GridLines = true;
            listView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            ColumnHeader columnHeader1 = new ColumnHeader();
            columnHeader1.Text = Properties.Resources.File;
            listView.Columns.Add(columnHeader1);
            listView.OwnerDraw = true;
            listView.DrawColumnHeader += delegate (object sender, DrawListViewColumnHeaderEventArgs e)
            {
                e.Graphics.FillRectangle(SystemBrushes.Control, e.Bounds);
                e.DrawText();
            };
            listView.DrawItem += delegate (object sender, DrawListViewItemEventArgs e)
            {
                e.DrawDefault = true;
            };
            // The single column is as wide as the list's client area, so it spans the whole row.
            listView.Columns[0].Width = listView.ClientSize.Width;
        }

        private void FormEditSlideshow_Load(object sender, EventArgs e)
        {
            if (Imagenes == null)
            {
                Imagenes = new List<string>();
            }
            int imageIndex = 0;
            foreach (string imagen in Imagenes)
            {
                // A path with no file on disk still gets a row, with the placeholder image as its
                // thumbnail.
                if (File.Exists(imagen))
                {
                    // The thumbnail is a new bitmap, so the file's image is disposed at once.
                    using (Image image = Image.FromFile(imagen)) imageList.Images.Add(FixedSize(image, 128, 128));
                }
                else
                {
                    imageList.Images.Add(FixedSize(Properties.Resources._404, 128, 128));
                }
                ListViewItem listViewItem = new ListViewItem();
                // The counter matches each path's position, so each row points at the thumbnail
                // added just before it.
                listViewItem.ImageIndex = imageIndex;
                listViewItem.Text = imagen;
                listView.Items.Add(listViewItem);
                imageIndex++;
            }
            toolTip1.SetToolTip(buttonUp, Properties.Resources.ToolTipGoUp);
            toolTip2.SetToolTip(buttonDown, Properties.Resources.ToolTipGoDown);
            toolTip3.SetToolTip(buttonRemove, Properties.Resources.ToolTipRemove);
        }

        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // All three buttons are disabled first, then enabled by position. With 3 rows and row
            // 2 selected, Remove and Up are enabled but Down is not.
            buttonUp.Enabled = buttonDown.Enabled = buttonRemove.Enabled = false;
            if (listView.SelectedIndices.Count != 0)
            {
                int index = listView.SelectedIndices[0];
                buttonRemove.Enabled = true;
                if (index != 0)
                {
                    buttonUp.Enabled = true;
                }
                if (index != listView.Items.Count - 1)
                {
                    buttonDown.Enabled = true;
                }
            }
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // The text before '|' is what the dialog shows; the patterns after it are separated by
            // semicolons.
            string filter = Properties.Resources.FiltroImagenes + " |*.jpg;*.jpeg;*.gif;*.png;*.bmp";
            string title = Properties.Resources.FiltroImagenesMsg;
            string dir = Properties.Settings.Default.LastDirImg;
            // If the remembered folder no longer exists, the dialog opens in the user's Pictures
            // folder.
            dir = Directory.Exists(dir) ? dir : Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                Filter = filter,
                InitialDirectory = dir,
                Title = title,
                Multiselect = true,
            };
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                foreach (string fileNameToAdd in openFileDialog.FileNames)
                {
                    Imagenes.Add(fileNameToAdd);
                    AddImageToList(fileNameToAdd);
                }
                // FileName is the first selected file, so its folder is remembered for the next
                // add.
                Properties.Settings.Default.LastDirImg = Path.GetDirectoryName(openFileDialog.FileName);
            }
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            if (listView.SelectedIndices.Count == 0)
            {
                return;
            }
            // The path is removed before the row, and both use the same selected index, so the two
            // lists stay aligned.
            Imagenes.RemoveAt(listView.SelectedIndices[0]);
            RemoveImageFromList(listView.SelectedIndices[0]);
        }

        private void buttonUp_Click(object sender, EventArgs e)
        {
            if (listView.SelectedIndices.Count == 0)
            {
                return;
            }
            // Swaps the selected path with the one above. Example with [a,b,c] and c selected
            // (index 2): b is removed, giving [a,c], then inserted at 2, giving [a,c,b].
            int index = listView.SelectedIndices[0];
            if (index != 0)
            {
                string item = Imagenes[index - 1];
                Imagenes.RemoveAt(index - 1);
                Imagenes.Insert(index, item);
                MoveUpImageInList(index);
            }
        }

        private void buttonDown_Click(object sender, EventArgs e)
        {
            if (listView.SelectedIndices.Count == 0)
            {
                return;
            }
            // Swaps the selected path with the one below. Example with [a,b,c] and a selected
            // (index 0): b is removed, giving [a,c], then inserted at 0, giving [b,a,c].
            int index = listView.SelectedIndices[0];
            if (index != listView.Items.Count - 1)
            {
                string item = Imagenes[index + 1];
                Imagenes.RemoveAt(index + 1);
                Imagenes.Insert(index, item);
                MoveDownImageInList(index);
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void AddImageToList(string filename)
        {
            // The count is read before the add, so it is the new thumbnail's index.
            int imageIndex = imageList.Images.Count;
            if (File.Exists(filename))
            {
                using (Image image = Image.FromFile(filename)) imageList.Images.Add(FixedSize(image, 128, 128));
            }
            else
            {
                imageList.Images.Add(FixedSize(Properties.Resources._404, 128, 128));
            }
            ListViewItem listViewItem = new ListViewItem();
            listViewItem.ImageIndex = imageIndex;
            listViewItem.Text = filename;
            listView.Items.Add(listViewItem);
        }

        private void RemoveImageFromList(int index)
        {
            listView.Items.RemoveAt(index);
        }

        /// <summary>
        /// Does the same swap as buttonDown_Click on the rows. It then selects the moved item at
        /// index+1 and focuses the list so the highlight stays on it.
        /// </summary>
        private void MoveDownImageInList(int index)
        {
            listView.EnsureVisible(index);
            ListViewItem value = listView.Items[index + 1];
            listView.Items.RemoveAt(index + 1);
            listView.Items.Insert(index, value);
            listView.SelectedIndices.Clear();
            listView.SelectedIndices.Add(index + 1);
            listView.Select();
        }

        /// <summary>
        /// Does the same swap as buttonUp_Click on the rows, then selects the moved item at
        /// index-1.
        /// </summary>
        private void MoveUpImageInList(int index)
        {
            listView.EnsureVisible(index - 1);
            ListViewItem value = listView.Items[index - 1];
            listView.Items.RemoveAt(index - 1);
            listView.Items.Insert(index, value);
            listView.SelectedIndices.Clear();
            listView.SelectedIndices.Add(index - 1);
            listView.Select();
        }

        /// <summary>
        /// Fits the image inside a Width×Height box without changing its aspect ratio, centred on
        /// white. Example for a 256×128 source in 128×128: scaleWidth is 0.5 and scaleHeight is
        /// 1.0, so scale is 0.5, the drawn size is 128×64 and destY is (128-64)/2 = 32.
        /// </summary>
        private static Image FixedSize(Image imgPhoto, int Width, int Height)
        {
            int sourceWidth = imgPhoto.Width;
            int sourceHeight = imgPhoto.Height;
            int sourceX = 0;
            int sourceY = 0;
            int destX = 0;
            int destY = 0;
            float scale = 0f;
            float scaleWidth = 0f;
            float scaleHeight = 0f;
            scaleWidth = (float)Width / sourceWidth;
            scaleHeight = (float)Height / sourceHeight;
            // The smaller factor is used so both sides fit. The box's spare length on the other
            // axis is split evenly as margins.
            if (scaleHeight < scaleWidth)
            {
                scale = scaleHeight;
                destX = Convert.ToInt16((Width - sourceWidth * scale) / 2f);
            }
            else
            {
                scale = scaleWidth;
                destY = Convert.ToInt16((Height - sourceHeight * scale) / 2f);
            }
            int destWidth = (int)(sourceWidth * scale);
            int destHeight = (int)(sourceHeight * scale);
            // The returned bitmap is new and belongs to the caller; the source image is only read.
            Bitmap bitmap = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            // A JPEG that gives no density reads as 0 dpi under Mono: the new bitmap keeps its own.
            if (imgPhoto.HorizontalResolution > 0 && imgPhoto.VerticalResolution > 0)
                bitmap.SetResolution(imgPhoto.HorizontalResolution, imgPhoto.VerticalResolution);
            Graphics graphics = Graphics.FromImage(bitmap);
            // The white fill shows in the margins left around the scaled image.
            graphics.Clear(Color.White);
            graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            graphics.DrawImage(imgPhoto, new Rectangle(destX, destY, destWidth, destHeight), new Rectangle(sourceX, sourceY, sourceWidth, sourceHeight), GraphicsUnit.Pixel);
            // Only the Graphics is disposed here; the bitmap is returned still open.
            graphics.Dispose();
            return bitmap;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Designer-generated method
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormEditSlideshow));
            buttonOK = new Button();
            buttonCancel = new Button();
            listView = new ListView();
            imageList = new ImageList(components);
            groupBox = new GroupBox();
            buttonUp = new Button();
            buttonDown = new Button();
            buttonRemove = new Button();
            buttonAdd = new Button();
            toolTip1 = new ToolTip(components);
            toolTip2 = new ToolTip(components);
            toolTip3 = new ToolTip(components);
            groupBox.SuspendLayout();
            SuspendLayout();
            resources.ApplyResources(buttonOK, "buttonOK");
            buttonOK.Name = "buttonOK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += buttonOK_Click;
            resources.ApplyResources(buttonCancel, "buttonCancel");
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Name = "buttonCancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += buttonCancel_Click;
            resources.ApplyResources(listView, "listView");
            listView.HeaderStyle = ColumnHeaderStyle.None;
            listView.HideSelection = false;
            listView.LargeImageList = imageList;
            listView.Name = "listView";
            listView.SmallImageList = imageList;
            listView.UseCompatibleStateImageBehavior = false;
            listView.View = View.Details;
            listView.SelectedIndexChanged += listView_SelectedIndexChanged;
            imageList.ColorDepth = ColorDepth.Depth32Bit;
            resources.ApplyResources(imageList, "imageList");
            imageList.TransparentColor = Color.Transparent;
            resources.ApplyResources(groupBox, "groupBox");
            groupBox.Controls.Add(buttonUp);
            groupBox.Controls.Add(buttonDown);
            groupBox.Controls.Add(buttonRemove);
            groupBox.Controls.Add(buttonAdd);
            groupBox.Controls.Add(listView);
            groupBox.Name = "groupBox";
            groupBox.TabStop = false;
            resources.ApplyResources(buttonUp, "buttonUp");
            buttonUp.Name = "buttonUp";
            buttonUp.UseVisualStyleBackColor = true;
            buttonUp.Click += buttonUp_Click;
            resources.ApplyResources(buttonDown, "buttonDown");
            buttonDown.Name = "buttonDown";
            buttonDown.UseVisualStyleBackColor = true;
            buttonDown.Click += buttonDown_Click;
            resources.ApplyResources(buttonRemove, "buttonRemove");
            buttonRemove.Name = "buttonRemove";
            buttonRemove.UseVisualStyleBackColor = true;
            buttonRemove.Click += buttonRemove_Click;
            resources.ApplyResources(buttonAdd, "buttonAdd");
            buttonAdd.Name = "buttonAdd";
            buttonAdd.UseVisualStyleBackColor = true;
            buttonAdd.Click += buttonAdd_Click;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(groupBox);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormEditSlideshow";
            ShowIcon = false;
            Load += FormEditSlideshow_Load;
            groupBox.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
