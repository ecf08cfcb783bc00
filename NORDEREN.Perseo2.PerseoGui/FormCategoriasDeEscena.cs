/*
 * Lists the non-default categories, each ticked when its Escenas already contains the scene id.
 * The listed items are the caller's own category objects, so IndexOf at OK finds them. OK rebuilds
 * the scene's Categorias from the ticks and gives user a new Usuario whose categories are all
 * fresh clones.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NORDEREN.Perseo2.libperseo;

namespace NORDEREN.Perseo2.PerseoGui
{
    /// <summary>
    /// Ticks the categories a scene belongs to. After OK, user holds copies of the categories with
    /// the scene's id added or removed, and the same Escena objects, whose scene has its
    /// Categorias set to match; until then nothing handed in is changed.
    /// </summary>
    public class FormCategoriasDeEscena : Form
    {
        private CheckedListBox checkedListBox;
        private Button buttonOK;
        private Button buttonCancel;
        /// <summary>
        /// Id of the scene being edited; it is used both to tick items and to find the scene at OK.
        /// </summary>
        private readonly string escenaId;

        public Usuario user;

        public FormCategoriasDeEscena(Usuario user, string escenaId)
        {
            InitializeComponent();
            this.user = user;
            this.escenaId = escenaId;
            foreach (Categoria cat in user.Categorias)
            {
                if (!cat.isDefault()) checkedListBox.Items.Add(cat, cat.Escenas.Contains(escenaId));
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Escena escena = user.Escenas.Find(es => es.Id == escenaId);
            // Cleared and then refilled only from ticked categories, so unticking a category drops
            // its id.
            escena.Categorias.Clear();
            Usuario nuevo = new Usuario { Escenas = new List<Escena>(user.Escenas) };
            foreach (Categoria cat in user.Categorias)
            {
                Categoria copia = cat.clone();
                // Returns -1 for the default category, which is never listed; it is then copied
                // unchanged.
                int i = checkedListBox.Items.IndexOf(cat);
                if (i != -1)
                {
                    // Removing first keeps the id from being stored twice. For example, a copy
                    // holding ["s1"] that stays ticked is emptied and then gets "s1" back once.
                    copia.Escenas.Remove(escenaId);
                    if (checkedListBox.GetItemChecked(i))
                    {
                        copia.Escenas.Add(escenaId);
                        escena.Categorias.Add(cat.Id);
                    }
                }
                nuevo.Categorias.Add(copia);
            }
            user = nuevo;
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.checkedListBox = new CheckedListBox { Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(276, 184), CheckOnClick = true };
            this.buttonOK = new Button { Location = new System.Drawing.Point(132, 205), Size = new System.Drawing.Size(75, 25), Text = "OK" };
            this.buttonCancel = new Button { Location = new System.Drawing.Point(213, 205), Size = new System.Drawing.Size(75, 25), Text = "Cancel", DialogResult = DialogResult.Cancel };
            this.SuspendLayout();
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.Controls.AddRange(new Control[] { this.checkedListBox, this.buttonOK, this.buttonCancel });
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(300, 242);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "FormCategoriasDeEscena";
            this.Text = "Categories of the scene";
            this.ResumeLayout(false);
        }
    }
}
