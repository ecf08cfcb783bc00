/*
 * Dialog that asks for a category name. It starts with the current name and keeps OK disabled
 * while the text is blank. OK stores the trimmed text in nombreCategoria, and Cancel leaves the
 * name passed in.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NORDEREN.Perseo2.PerseoGui.src.gui
{
    /// <summary>
    /// Renames a category; OK leaves the new name in nombreCategoria.
    /// </summary>
    public class FormEditCategoriaDeEscena : Form
    {
        public string nombreCategoria;
        private TextBox textBoxNombre;
        private Button buttonOK;
        private Button buttonCancelar;

        public FormEditCategoriaDeEscena(string currentName)
        {
            InitializeComponent();
            nombreCategoria = currentName;
            // InitializeComponent has already hooked TextChanged, so a non-empty name runs the
            // handler here and sets OK's starting state.
            textBoxNombre.Text = currentName;
        }

        private void textBoxNombre_TextChanged(object sender, EventArgs e)
        {
            buttonOK.Enabled = textBoxNombre.Text.Trim().Length > 0;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            nombreCategoria = textBoxNombre.Text.Trim();
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.textBoxNombre = new TextBox { Location = new Point(12, 32), Size = new Size(300, 23) };
            this.textBoxNombre.TextChanged += new EventHandler(this.textBoxNombre_TextChanged);
            this.buttonOK = new Button { Text = "OK", Location = new Point(156, 66), Size = new Size(75, 27) };
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancelar = new Button { Text = "Cancel", Location = new Point(237, 66), Size = new Size(75, 27), DialogResult = DialogResult.Cancel };
            this.SuspendLayout();
            this.Controls.Add(new Label { Text = "Category name:", Location = new Point(12, 12), AutoSize = true });
            this.Controls.Add(this.textBoxNombre);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancelar);
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancelar;
            this.ClientSize = new Size(324, 105);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "FormEditCategoriaDeEscena";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Category";
            this.ResumeLayout(false);
        }
    }
}
