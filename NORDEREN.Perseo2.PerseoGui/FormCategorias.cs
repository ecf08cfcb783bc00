/*
 * Keeps a working list of cloned categories, so Cancel leaves the caller's Usuario untouched. The
 * list box shows only the non-default clones, but the default clone stays in categorias and so is
 * carried through OK. Add, rename and remove act on objects that the list box and categorias
 * share. OK first edits the Categorias lists of the caller's own Escena objects, then replaces
 * user.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NORDEREN.Perseo2.libperseo;

namespace NORDEREN.Perseo2.PerseoGui
{
    /// <summary>
    /// Adds, renames and removes the user's categories (the default one stays). It works on copies
    /// of the categories; after OK, user holds them with the same Escena objects, and the scenes
    /// no longer name a removed category.
    /// </summary>
    public class FormCategorias : Form
    {
        private ListBox listBox;
        private TextBox textBoxName;
        private Button buttonAdd;
        private Button buttonRename;
        private Button buttonRemove;
        private Button buttonOK;
        private Button buttonCancel;
        /// <summary>
        /// Holds every clone, including the default one. The list box holds references to the same
        /// objects, so a rename through the list box also changes the entry here.
        /// </summary>
        private readonly List<Categoria> categorias = new List<Categoria>();

        public Usuario user;

        public FormCategorias(Usuario user)
        {
            InitializeComponent();
            this.user = user;
            foreach (Categoria cat in user.Categorias)
            {
                // The clone just added, not the original, goes into the list box, so both
                // collections point at one object.
                categorias.Add(cat.clone());
                if (!cat.isDefault()) listBox.Items.Add(categorias[categorias.Count - 1]);
            }
        }

        private void listBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBox.SelectedItem != null) textBoxName.Text = ((Categoria)listBox.SelectedItem).Name;
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            Categoria cat = new Categoria(textBoxName.Text);
            categorias.Add(cat);
            // Items.Add returns the new index. Selecting it raises SelectedIndexChanged, which
            // copies the name back into the text box.
            listBox.SelectedIndex = listBox.Items.Add(cat);
        }

        private void buttonRename_Click(object sender, EventArgs e)
        {
            int i = listBox.SelectedIndex;
            if (i == -1) return;
            ((Categoria)listBox.Items[i]).Name = textBoxName.Text;
            // Putting the same item back at its index makes the ListBox redraw that row, which
            // shows ToString, so the new name appears.
            listBox.Items[i] = listBox.Items[i];
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            if (listBox.SelectedItem == null) return;
            // Removes from categorias first, because once the item leaves the list box,
            // SelectedItem no longer refers to it.
            categorias.Remove((Categoria)listBox.SelectedItem);
            listBox.Items.Remove(listBox.SelectedItem);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            foreach (Escena escena in user.Escenas)
            {
                // Keeps only ids still held by some category. For example, if a scene has ids [a,
                // b] and b was removed, it ends with [a].
                escena.Categorias.RemoveAll(id => !categorias.Exists(c => c.Id == id));
            }
            // Copies the scene list itself, but its elements are the same Escena objects edited
            // above.
            user = new Usuario { Escenas = new List<Escena>(user.Escenas), Categorias = categorias };
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.listBox = new ListBox { Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(250, 186) };
            this.textBoxName = new TextBox { Location = new System.Drawing.Point(12, 205), Size = new System.Drawing.Size(250, 20) };
            this.buttonAdd = new Button { Location = new System.Drawing.Point(272, 12), Size = new System.Drawing.Size(90, 25), Text = "Add" };
            this.buttonRename = new Button { Location = new System.Drawing.Point(272, 43), Size = new System.Drawing.Size(90, 25), Text = "Rename" };
            this.buttonRemove = new Button { Location = new System.Drawing.Point(272, 74), Size = new System.Drawing.Size(90, 25), Text = "Remove" };
            this.buttonOK = new Button { Location = new System.Drawing.Point(206, 240), Size = new System.Drawing.Size(75, 25), Text = "OK" };
            this.buttonCancel = new Button { Location = new System.Drawing.Point(287, 240), Size = new System.Drawing.Size(75, 25), Text = "Cancel", DialogResult = DialogResult.Cancel };
            this.SuspendLayout();
            this.listBox.SelectedIndexChanged += new EventHandler(this.listBox_SelectedIndexChanged);
            this.buttonAdd.Click += new EventHandler(this.buttonAdd_Click);
            this.buttonRename.Click += new EventHandler(this.buttonRename_Click);
            this.buttonRemove.Click += new EventHandler(this.buttonRemove_Click);
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.Controls.AddRange(new Control[] { this.listBox, this.textBoxName, this.buttonAdd, this.buttonRename, this.buttonRemove, this.buttonOK, this.buttonCancel });
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(374, 277);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "FormCategorias";
            this.Text = "Categories";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
