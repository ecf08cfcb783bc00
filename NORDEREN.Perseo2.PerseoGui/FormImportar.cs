/*
 * Imports scenes from a packed show file into the current user's data. On load the file is
 * extracted to a temporary folder and its user configuration is read. Its scenes and categories
 * fill the lists, and a new category named after the file is offered first in the target list. The
 * OK button works in two steps. The first click enables the category section; a later click gives
 * the chosen scenes fresh IDs, links them both ways with the checked categories, copies the
 * extracted files into the user folder and saves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using NORDEREN.Perseo2.libperseo;
using NORDEREN.Perseo2.PerseoGui.src.gui;
using NORDEREN.libUtil;

namespace NORDEREN.Perseo2.PerseoGui
{
  /**
* Formulario que permite importar un show desde el resume
*/

  public class FormImportar : Form
  {
    // PROPIEDADES BASE

    private Usuario tmpUser;
    /// <summary>
    /// Folder the show file is extracted to. On import, each file in it except the configuration
    /// file is copied into the user folder.
    /// </summary>
    private string tmpPath;
    public string FileName { get; set; }

    /// <summary>
    /// Kept by reference from the constructor, so the new category and the scene IDs added on
    /// import also change the caller's list. On success this list becomes the user's category list.
    /// </summary>
    private List<Categoria> existingCaegories = new List<Categoria>();
    /// <summary>
    /// IDs of the categories checked at import time, filled in buttonOK_Click and copied into each
    /// imported scene.
    /// </summary>
    private List<string> selectedCategoriesIDs = new List<string>();

    /// <summary>
    /// Suffix marking the proposed category as new; buttonOK_Click strips it again.
    /// </summary>
    string NEW = " (" + Properties.Resources.New + ")";

    /// <summary>
    /// Proposed category for the imported scenes, always item 0 of clbCategorias. buttonOK_Click
    /// recognises it among the checked items by its Id.
    /// </summary>
    Categoria newCat = new Categoria();

    public FormImportar(List<Categoria> categorias)
    {
      existingCaegories = categorias;
      InitializeComponent();
    }

    private void FormImportar_Load(object sender, EventArgs e)
    {
      try
      {
        // Extraction must come first: the configuration is loaded from the extracted folder, and
        // both lists read tmpUser.
        tmpPath = Usuario.TempExtract(FileName);
        tmpUser = Usuario.Load(Path.Combine(tmpPath, Perseo.CFG_FILE));

        MostrarEscenas();
        MostrarCategorias();
        // For a file named Demo.bjx the proposed name is Demo followed by NEW.
        newCat.Name = Path.GetFileName(FileName).Replace(".bjx", "").Trim() + NEW;
      }
      catch (Exception ex)
      {
        Logger.GetInstance().Error(ex.ToString());
        MessageBox.Show(Properties.Resources.MsgBoxErrorImportar, Properties.Resources.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        // On a failure the error is logged and shown, and the dialog closes without importing
        // anything.
        Close();
      }
      cbSelectAll.Checked = true;
      toolTip1.SetToolTip(this.btnEdit, Properties.Resources.ToolTipChangeName);

    }
    /*
     * MÉTODOS QUE INSERTAN LOS ITEMS EN LOS RESPCTIVOS LISTBOX
     */
    private void MostrarEscenas()
    {
      // Escenas
      this.clbEscenas.Items.Clear();
      foreach (Escena e in tmpUser.Escenas)
      {
        this.clbEscenas.Items.Add(e);
      }
      // Categorias
      tmpUser.Categorias[0].Name = Properties.Resources.DMXDeviceAll;
      foreach (Categoria c in tmpUser.Categorias)
      {
        comboBoxCategories.Items.Add(c);
      }
      // Setting index 0 raises comboBoxCategories_SelectedIndexChanged, which rebuilds clbEscenas
      // for that category and checks every scene in it.
      comboBoxCategories.SelectedIndex = 0;
    }
    private void MostrarCategorias()
    {
      clbCategorias.Items.Clear();
      clbCategorias.Items.Add(newCat);
      foreach (Categoria c in existingCaegories)
      {
        // Default categories are left out, so only the new category and the user's own categories
        // can be chosen.
        if (!c.isDefault())
        {
          clbCategorias.Items.Add(c);
        }
      }
      // The new category starts checked, so by default the scenes go into it.
      clbCategorias.SetItemChecked(0, true);
    }
    private void buttonOK_Click(object sender, EventArgs args)
    {
      // labelTitle's enabled state acts as the step flag: the import runs only once the first
      // click has enabled it.
      if (this.labelTitle.Enabled)
      {
        try
        {
          // Si no es un nuevo nombre ⇒ NO añadimos categoría.
          string catName = newCat.Name.Replace(NEW, "").Trim();
          // The suffix is dropped only when no existing category has the bare name. For example,
          // "Demo" plus NEW becomes "Demo" unless a category "Demo" exists, in which case the
          // suffixed name is kept.
          if (existingCaegories.FindAll(cat => cat.Name == catName).Count == 0)
          {
            newCat.Name = catName;
          }
          // Vinculamos los IDs de cada categoría.
          foreach (Categoria cat in clbCategorias.CheckedItems)
          {
            selectedCategoriesIDs.Add(cat.Id);
            // The new category is matched by its ID, so it joins the list only when it is checked.
            if (cat.Id == newCat.Id)
            {
              existingCaegories.Add(newCat);
            }

          }

          List<string> escenasIDs = new List<string>();
          List<Escena> selectedEscenas = new List<Escena>();
          // Para cada escena.
          for (int i = 0; i < clbEscenas.Items.Count; i++)
          {
            if (clbEscenas.GetItemChecked(i))
            {
              // The scene object from tmpUser is changed in place: it gets a fresh random ID, and
              // its source categories are replaced by the checked ones.
              Escena e = (Escena)clbEscenas.Items[i];
              // Le pasamos las categorias
              e.Id = Escena.GetRandomID();
              e.Categorias.Clear();
              e.Categorias.AddRange(selectedCategoriesIDs);
              // Guardamos el ID para meter en "existingCategories".
              escenasIDs.Add(e.Id);
              // FINAL
              selectedEscenas.Add(e);
            }
          }

          // With no scene checked, nothing is written and DialogResult stays unset, yet the form
          // still closes below.
          if (selectedEscenas.Count != 0)
          {
            // Links back from category to scene, so each checked category also lists the new scene
            // IDs.
            existingCaegories.ForEach((Categoria cat) =>
            {
              if (selectedCategoriesIDs.Contains(cat.Id))
              {
                cat.Escenas.AddRange(escenasIDs);
              }
            });

            Cursor.Current = Cursors.WaitCursor;
            string[] files = Directory.GetFiles(tmpPath);

            // Copiamos los archivos, sobreescribiendo.
            foreach (string s in files)
            {
              // Files with the same name in the user folder are replaced.
              if (!s.Contains(Perseo.CFG_FILE))
              {
                File.Copy(s, Path.Combine(Perseo.PATH_USER, Path.GetFileName(s)), true);
              }
            }

            // Categories are replaced wholesale by the updated list, while the imported scenes are
            // appended to the existing ones.
            Perseo.Instance.User.Categorias = existingCaegories;
            Perseo.Instance.User.Escenas.AddRange(selectedEscenas);
            // Guardamos.
            Perseo.Instance.User.Save(Perseo.FILE_USER);

            DialogResult = DialogResult.OK;
          }
        }

        catch (Exception ex)
        {
          Logger.GetInstance().Error(ex.ToString());
          MessageBox.Show(Properties.Resources.MsgBoxErrorImportar, Properties.Resources.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        // Reached after success, after an error and when no scene was checked.
        this.Close();
      }
      else
      {
        // First step: enables the category section and relabels the button. Nothing is imported
        // yet.
        labelTitle.Enabled = labelDesc1.Enabled = groupBoxCat.Enabled = labelDesc2.Enabled = true;
        buttonOK.Text = Properties.Resources.textOk;
      }
    }


    private void buttonCancelar_Click(object sender, EventArgs e)
    {
      this.Close();
    }


    private void cbSelectAll_CheckedChanged(object sender, EventArgs e)
    {
      for (int i = 0; i < clbEscenas.Items.Count; i++)
      {
        this.clbEscenas.SetItemChecked(i, cbSelectAll.Checked);
      }
      // OK stays usable only while at least one scene is checked.
      this.buttonOK.Enabled = this.clbEscenas.CheckedIndices.Count != 0;
    }

    private void comboBoxCategories_SelectedIndexChanged(object sender, EventArgs e)
    {
      Categoria selectedCat = (Categoria)this.comboBoxCategories.SelectedItem;
      // Unchecking first makes the later set to true raise CheckedChanged even when the box was
      // already checked, so the rebuilt list ends fully checked.
      cbSelectAll.Checked = false;
      clbEscenas.Items.Clear();
      foreach (Escena esc in tmpUser.Escenas)
      {
        // A default category shows every scene; any other category shows only scenes that list its
        // ID.
        if (esc.Categorias.Contains(selectedCat.Id) || selectedCat.isDefault())
        {
          this.clbEscenas.Items.Add(esc);
        }
      }
      this.cbSelectAll.Checked = true;
    }

    private void btnEdit_Click(object sender, EventArgs e)
    {
      FormEditCategoriaDeEscena f = new FormEditCategoriaDeEscena(newCat.Name);
      if (f.ShowDialog() == DialogResult.OK)
      {
        this.newCat.Name = f.nombreCategoria;
      }
      // Redraws the list so item 0 shows the edited name.
      clbCategorias.Refresh();
    }

    private void clbCategorias_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Only item 0, the new category, can be renamed.
      btnEdit.Enabled = this.clbCategorias.SelectedIndex == 0;
    }

    private void clbEscenas_SelectedIndexChanged(object sender, EventArgs e)
    {
      buttonOK.Enabled = this.clbEscenas.CheckedIndices.Count != 0;
    }

    #region Windows Form Designer generated code

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.CheckedListBox clbEscenas;
    private System.Windows.Forms.Button buttonOK;
    private System.Windows.Forms.Button buttonCancelar;
    private System.Windows.Forms.CheckBox cbSelectAll;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.GroupBox groupBoxCat;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ComboBox comboBoxCategories;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label labelTitle;
    private System.Windows.Forms.Label labelDesc2;
    private System.Windows.Forms.CheckedListBox clbCategorias;
    private System.Windows.Forms.Button btnEdit;
    private System.Windows.Forms.Panel panelEscena;
    private System.Windows.Forms.Panel panelCategorias;
    private System.Windows.Forms.Label labelDesc1;
    private System.Windows.Forms.ToolTip toolTip1;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormImportar));
      this.clbEscenas = new System.Windows.Forms.CheckedListBox();
      this.buttonOK = new System.Windows.Forms.Button();
      this.buttonCancelar = new System.Windows.Forms.Button();
      this.cbSelectAll = new System.Windows.Forms.CheckBox();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.panelEscena = new System.Windows.Forms.Panel();
      this.comboBoxCategories = new System.Windows.Forms.ComboBox();
      this.label1 = new System.Windows.Forms.Label();
      this.groupBoxCat = new System.Windows.Forms.GroupBox();
      this.panelCategorias = new System.Windows.Forms.Panel();
      this.clbCategorias = new System.Windows.Forms.CheckedListBox();
      this.btnEdit = new System.Windows.Forms.Button();
      this.label2 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.labelTitle = new System.Windows.Forms.Label();
      this.labelDesc2 = new System.Windows.Forms.Label();
      this.labelDesc1 = new System.Windows.Forms.Label();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.groupBox1.SuspendLayout();
      this.panelEscena.SuspendLayout();
      this.groupBoxCat.SuspendLayout();
      this.panelCategorias.SuspendLayout();
      this.SuspendLayout();
      // 
      // clbEscenas
      // 
      this.clbEscenas.CheckOnClick = true;
      resources.ApplyResources(this.clbEscenas, "clbEscenas");
      this.clbEscenas.FormattingEnabled = true;
      this.clbEscenas.Name = "clbEscenas";
      this.clbEscenas.SelectedIndexChanged += new System.EventHandler(this.clbEscenas_SelectedIndexChanged);
      // 
      // buttonOK
      // 
      resources.ApplyResources(this.buttonOK, "buttonOK");
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.UseVisualStyleBackColor = true;
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      // 
      // buttonCancelar
      // 
      resources.ApplyResources(this.buttonCancelar, "buttonCancelar");
      this.buttonCancelar.Name = "buttonCancelar";
      this.buttonCancelar.UseVisualStyleBackColor = true;
      this.buttonCancelar.Click += new System.EventHandler(this.buttonCancelar_Click);
      // 
      // cbSelectAll
      // 
      this.cbSelectAll.FlatAppearance.BorderColor = System.Drawing.Color.Black;
      this.cbSelectAll.FlatAppearance.BorderSize = 10;
      resources.ApplyResources(this.cbSelectAll, "cbSelectAll");
      this.cbSelectAll.Name = "cbSelectAll";
      this.cbSelectAll.UseVisualStyleBackColor = true;
      this.cbSelectAll.CheckedChanged += new System.EventHandler(this.cbSelectAll_CheckedChanged);
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.panelEscena);
      this.groupBox1.Controls.Add(this.comboBoxCategories);
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Controls.Add(this.cbSelectAll);
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      // 
      // panelEscena
      // 
      resources.ApplyResources(this.panelEscena, "panelEscena");
      this.panelEscena.Controls.Add(this.clbEscenas);
      this.panelEscena.Name = "panelEscena";
      // 
      // comboBoxCategories
      // 
      this.comboBoxCategories.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxCategories.FormattingEnabled = true;
      resources.ApplyResources(this.comboBoxCategories, "comboBoxCategories");
      this.comboBoxCategories.Name = "comboBoxCategories";
      this.comboBoxCategories.SelectedIndexChanged += new System.EventHandler(this.comboBoxCategories_SelectedIndexChanged);
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // groupBoxCat
      // 
      this.groupBoxCat.Controls.Add(this.panelCategorias);
      this.groupBoxCat.Controls.Add(this.btnEdit);
      resources.ApplyResources(this.groupBoxCat, "groupBoxCat");
      this.groupBoxCat.Name = "groupBoxCat";
      this.groupBoxCat.TabStop = false;
      // 
      // panelCategorias
      // 
      resources.ApplyResources(this.panelCategorias, "panelCategorias");
      this.panelCategorias.Controls.Add(this.clbCategorias);
      this.panelCategorias.Name = "panelCategorias";
      // 
      // clbCategorias
      // 
      this.clbCategorias.CheckOnClick = true;
      resources.ApplyResources(this.clbCategorias, "clbCategorias");
      this.clbCategorias.FormattingEnabled = true;
      this.clbCategorias.Name = "clbCategorias";
      this.clbCategorias.SelectedIndexChanged += new System.EventHandler(this.clbCategorias_SelectedIndexChanged);
      // 
      // btnEdit
      // 
      this.btnEdit.Image = Properties.Resources.iconEdit;
      resources.ApplyResources(this.btnEdit, "btnEdit");
      this.btnEdit.Name = "btnEdit";
      this.btnEdit.UseVisualStyleBackColor = true;
      this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      // 
      // labelTitle
      // 
      resources.ApplyResources(this.labelTitle, "labelTitle");
      this.labelTitle.Name = "labelTitle";
      // 
      // labelDesc2
      // 
      resources.ApplyResources(this.labelDesc2, "labelDesc2");
      this.labelDesc2.Name = "labelDesc2";
      // 
      // labelDesc1
      // 
      resources.ApplyResources(this.labelDesc1, "labelDesc1");
      this.labelDesc1.Name = "labelDesc1";
      // 
      // FormImportar
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add(this.labelDesc1);
      this.Controls.Add(this.labelDesc2);
      this.Controls.Add(this.labelTitle);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.groupBoxCat);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.buttonCancelar);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormImportar";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Load += new System.EventHandler(this.FormImportar_Load);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.panelEscena.ResumeLayout(false);
      this.groupBoxCat.ResumeLayout(false);
      this.panelCategorias.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion
  }
}
