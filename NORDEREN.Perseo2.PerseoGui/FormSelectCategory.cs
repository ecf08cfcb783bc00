/*
 * Builds everything in the constructor. The list box is filled from the user's categories, the
 * entry whose Id matches the lastCategory setting is preselected, and OK, Enter or a double click
 * hands back the selected entry's Id.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NORDEREN.Perseo2.libperseo;
using NORDEREN.Perseo2.PerseoGui.Properties;

namespace NORDEREN.Perseo2.PerseoGui
{
    /// <summary>
    /// Lists the user's categories, the default one first; OK leaves the chosen one's Id in
    /// selectedCategory.
    /// </summary>
    public class FormSelectCategory : Form
    {
        public string selectedCategory;

        private ListBox listBoxCategories;
        private Button buttonOK;
        private Button buttonCancel;

        public FormSelectCategory()
        {
            InitializeComponent();
            // When the user has no default category, a new Categoria.Default() is placed first, so
            // the list is never empty and the default can still be chosen.
            if (!Perseo.Instance.User.Categorias.Exists(c => c.isDefault()))
            {
                listBoxCategories.Items.Add(Categoria.Default());
            }
            foreach (Categoria categoria in Perseo.Instance.User.Categorias)
            {
                listBoxCategories.Items.Add(categoria);
            }
            // The category shown now is selected; an unknown id leaves the default one selected.
            listBoxCategories.SelectedIndex = 0;
            // The loop does not stop at a match, so if two entries share the Id, the last one
            // stays selected.
            for (int i = 0; i < listBoxCategories.Items.Count; i++)
            {
                if (((Categoria)listBoxCategories.Items[i]).Id == Settings.Default.lastCategory)
                {
                    listBoxCategories.SelectedIndex = i;
                }
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            selectedCategory = ((Categoria)listBoxCategories.SelectedItem).Id;
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.listBoxCategories = new ListBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.listBoxCategories.Location = new Point(12, 12);
            this.listBoxCategories.Size = new Size(300, 240);
            this.listBoxCategories.Font = new Font(this.Font.FontFamily, 12f);
            this.listBoxCategories.IntegralHeight = false;
            this.listBoxCategories.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listBoxCategories.DoubleClick += new EventHandler(this.buttonOK_Click);
            // The default category is named as in the main window's menu.
            this.listBoxCategories.Format += (s, e) => { if (((Categoria)e.ListItem).isDefault()) e.Value = Resources.categoryDefaultValue; };
            this.buttonOK.Text = "OK";
            this.buttonOK.Location = new Point(156, 262);
            this.buttonOK.Size = new Size(75, 27);
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(237, 262);
            this.buttonCancel.Size = new Size(75, 27);
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(324, 301);
            this.Controls.Add(this.listBoxCategories);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Resources.ToolTipCat;
            this.ResumeLayout(false);
        }
    }
}
