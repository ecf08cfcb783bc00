/*
 * Edits the user's scenes in a WinForms window. Each scene in perseo.User.Escenas is a grid of
 * cells stored row by row, shown as a TableLayoutPanel on its own tab page, and the combo box
 * filters the tabs by category. LoadUser builds one page per scene into allPanels, and each page's
 * Name holds its scene's index in perseo.User.Escenas. LoadCurrentCategory then fills cEscenas and
 * the tab control with the scenes of lastCategoryId, so tab k shows cEscenas[k], and adds a
 * trailing "+" page. Handlers change the shared perseo.User objects in place and enable Aplicar;
 * only Aplicar and Aceptar write the user file. While code fills controls, heSidoYo is raised so
 * change handlers ignore those writes, and selectedButtons holds the selected cells of the shown
 * scene as indices into both its Celdas and its panel's Controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NORDEREN.Perseo2.libperseo;
using NORDEREN.Perseo2.PerseoGui.src.gui;
using NORDEREN.libMiFare;

namespace NORDEREN.Perseo2.PerseoGui
{
    public partial class FormEdit : Form
    {
        /// <summary>
        /// The object whose User holds the scenes and categories edited here. Edits go straight
        /// into it, and Cancel only sets DialogResult, so nothing in this class undoes them in
        /// memory.
        /// </summary>
        private Perseo perseo = Perseo.Instance;
        /// <summary>
        /// Scenes of the current category in tab order: cEscenas[k] is the scene on tab k. Every
        /// handler indexes it with tabControl.SelectedIndex, so it must stay in step with the tab
        /// pages, "+" excluded.
        /// </summary>
        private List<Escena> cEscenas = new List<Escena>();
        /// <summary>
        /// One tab page per scene, at the same index as in perseo.User.Escenas. A page's Name is
        /// that index as text, so the list and the names must be renumbered together whenever
        /// scenes are removed or reordered.
        /// </summary>
        private List<PerseoTabPage> allPanels = new List<PerseoTabPage>();

        /// <summary>
        /// Tab that FormEdit_Load selects if in range; Aplicar and Aceptar set it to the tab shown
        /// when saving.
        /// </summary>
        public int nTab { get; set; }
        /// <summary>
        /// Ratio of the applied DPI to the standard 96, e.g. 144 dpi gives 1.5. The static
        /// currentDPI is set before any instance exists, so this initializer already sees it.
        /// </summary>
        private float scale = (float)currentDPI/96; //Si lo inicializo en el constructor, siempre vale 96
        /// <summary>
        /// Id of the category whose scenes are shown. With the default category every scene is
        /// shown; Aceptar stores this id in the settings.
        /// </summary>
        public string lastCategoryId = "";

        public FormEdit()
        {
            
            InitializeComponent();
            
            // Anchoring on all four sides makes the cell panel grow and shrink with its container.
            panelBoton.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);

            listViewAcciones.View = View.Details;
            listViewAcciones.HeaderStyle = ColumnHeaderStyle.None;
            ColumnHeader columnHeader = new ColumnHeader();
            // The only column spans the client width minus a vertical scroll bar, so action names
            // never cause horizontal scrolling when the list scrolls.
            columnHeader.Width = listViewAcciones.ClientSize.Width - SystemInformation.VerticalScrollBarWidth;
            listViewAcciones.Columns.Add(columnHeader);

            // The custom tab control calls these delegates around removing a page and when the "+"
            // page asks for a new scene.
            tabControl.Click += new EventHandler(container_Click);
            tabControl.PreRemoveTabPage = new PreRemoveTab(tabControl_PreRemoveTabPage);
            tabControl.PosRemoveTabPage = new PosRemoveTab(tabControl_PosRemoveTabPage);
            tabControl.AddTabPage = new AddTab(tabControl_AddTab);

            Cursor.Current = Cursors.WaitCursor;
            this.SuspendLayout();
            tabControl.TabPages.Clear();
            // The category remembered from the last Aceptar; with none stored, the first category
            // is used, which updateCategoriesComboBox treats as the "all scenes" entry.
            lastCategoryId = Properties.Settings.Default.lastCategory;
            if (lastCategoryId == null || lastCategoryId == string.Empty) lastCategoryId = perseo.User.Categorias[0].Id;

            // Order matters: LoadUser must fill allPanels before LoadCurrentCategory picks pages
            // out of it by scene index.
            LoadUser();
            LoadCurrentCategory();
            // The cell panel starts disabled before its EnabledChanged handler is attached, so
            // panelBotonEmptyAll does not run during construction.
            panelBoton.Enabled = false;
            panelBoton.EnabledChanged += new EventHandler(panelBoton_EnabledChanged);
            this.ResumeLayout();
            Cursor.Current = Cursors.Default;
            // Selecting the combo item here triggers no reload when it matches lastCategoryId,
            // which LoadCurrentCategory already used.
            updateCategoriesComboBox();
            
            splitContainer.SplitterDistance = panelEscena.Width + 60;
            splitContainerDerecha.SplitterDistance = label2.Height + 30;
            // The last assignment decides the filter bar height: 40 pixels scaled by DPI, e.g. 60
            // at 144 dpi.
            splitContainerDerecha.SplitterDistance = (int)(40 * scale);
            comboBoxCategorias.Margin = new Padding((int)(3 * scale));
        }

        private void updateCategoriesComboBox()
        {
            //El combobox de filtro muestra las categorias del usuario más la categoria "Todos"
            perseo.User.Categorias[0].Name = Properties.Resources.DMXDeviceAll;
            // Items are appended, not replaced; UpdatePanelEscena later clears and refills the
            // list.
            comboBoxCategorias.Items.AddRange(perseo.User.Categorias.ToArray());
            int lastCategoryIndex = perseo.User.Categorias.FindIndex(c => c.Id == lastCategoryId);
            // Setting SelectedItem raises comboBoxCategorias_SelectedIndexChanged; for the item
            // matching lastCategoryId that handler sees no change and reloads nothing.
            if (lastCategoryIndex != -1)
            {
                comboBoxCategorias.SelectedItem = perseo.User.Categorias[lastCategoryIndex];
            }
            else
            {
                // When this changes the selection, the handler runs while lastCategoryId still
                // names the missing category, so it loads category 0 before the next line runs.
                comboBoxCategorias.SelectedItem = perseo.User.Categorias[0];
                lastCategoryId = perseo.User.Categorias[0].Id;
            }
        }
        private void panelBoton_EnabledChanged(object sender, EventArgs e)
        {
            // Only the icon of the cell proximity button follows the panel state; disabling also
            // empties the cell fields.
            if (panelBoton.Enabled)
            {
                buttonProximityCell.ImageKey = "enabled";
            }
            else
            {
                panelBotonEmptyAll();
                buttonProximityCell.ImageKey = "disabled";
            }
        }

        //Uso este evento porque necesito que todos los componentes estén resizados antes de posicionar las cosas
        //P.e. si uso el constructor, la dimension final de panelEscena es 0

        private void FormEdit_Load(object sender, EventArgs e)
        {
            // Layout work is done here rather than in the constructor, because control sizes are
            // final only once the form loads.
            Cursor.Current = Cursors.Default;

            textBoxNombreEscena.Font = new Font(buttonCategorias.Font, FontStyle.Bold);

            int w = Screen.FromControl(this).WorkingArea.Width;
            int h = Screen.FromControl(this).WorkingArea.Height;

            // Factors compare the working area to 1600x900, e.g. a 1080-pixel-high area gives 1.2,
            // so a 25-pixel name box becomes 30.
            float widthScaleFactor = w / 1600f;
            float heightScaleFactor = h / 900f;
            SizeF scalingFactor = new SizeF(widthScaleFactor, heightScaleFactor);

            textBoxNombreEscena.Height = (int)(textBoxNombreEscena.Height * heightScaleFactor);

            // Restores the tab that was shown when the caller last saved, ignoring values the
            // current category does not have.
            if (nTab >= 0 && nTab < tabControl.TabCount) tabControl.SelectedIndex = nTab;

            buttonProximityScene.ImageKey = "enabled";
            buttonProximityCell.ImageKey = "disabled";
            ToolTip buttonProximitySceneTip = new ToolTip();
            buttonProximitySceneTip.SetToolTip(buttonProximityScene, Properties.Resources.ToolTipProximity);
            ToolTip buttonProximityCellTip = new ToolTip();
            buttonProximityCellTip.SetToolTip(buttonProximityCell, Properties.Resources.ToolTipProximity);

            // Fills the scene fields for whichever tab ended up selected.
            UpdatePanelEscena();
        }

       

        /// <summary>
        /// Raised while code writes into controls or rebuilds tabs, so TextChanged, CheckedChanged
        /// and PreRemoveTabPage ignore those writes. Each method that raises it lowers it again at
        /// its end, except LoadUser, which relies on LoadCurrentCategory running next to lower it.
        /// </summary>
        private bool heSidoYo = false;

        //Crea las tabPages con las escenas de acuerdo a la categoria seleccionada.
        //Las tabPage de una escena se actualiza con UpdatePanelEscena()
        private void LoadCurrentCategory()
        {
            // Reuses the pages in allPanels instead of rebuilding grids, so switching category
            // only changes which pages are in the tab control.
            Cursor.Current = Cursors.WaitCursor;
            heSidoYo = true;

            SuspendLayout();
            tabControl.SuspendLayout();

            // Clearing only detaches the pages; they stay in allPanels with their grids.
            tabControl.TabPages.Clear();
            cEscenas.Clear();

            // The default category shows every scene, in perseo.User.Escenas order, so tab k then
            // matches scene k and its page Name.
            if (Categoria.isDefaultID(lastCategoryId))
            {
                //Categoria default: muestro todas las escenas
                Escena[] es = new Escena[perseo.User.Escenas.Count];
                perseo.User.Escenas.CopyTo(es);
                cEscenas.AddRange(es);
            }
            else
            {
                //Cargo manualmente las escenas de la categoria seleccionada porque no están en el mismo orden que perseo.user.escenas
                List<Escena> escenasList = new List<Escena>();
                // Category lists hold scene ids. An id with no matching scene yields null, which
                // is reported below, gets no tab and is then dropped, so tab k stays cEscenas[k].
                perseo.User.Categorias.Find(c => c.Id == lastCategoryId).Escenas.ForEach(es =>
                {
                    // Find returns null for an id with no scene; the null is kept here so the
                    // following loop can report it.
                    escenasList.Add(perseo.User.Escenas.Find(e => e.Id == es));
                });
                Escena[] newArr = new Escena[escenasList.Count];
                escenasList.CopyTo(newArr);
                cEscenas.AddRange(newArr);
            }
            Console.WriteLine("Escenas en cat.: " + cEscenas.Count);

            foreach (var es in cEscenas)
            {
                if(es == null)
                {
                    MessageBox.Show("Error loading scene: Scene not found in user scenes list.", Properties.Resources.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    continue;
                }
                // The scene's position in perseo.User.Escenas is also the index of its page in
                // allPanels.
                int esIndex = perseo.User.Escenas.FindIndex(e => e != null && es != null && e.Id == es.Id);
                if (esIndex != -1)
                {
                    //Si la escena va a un tab que existe anteriormente (porque vamos hacia atras en el array) lo corregimos para que apunte al panel correcto
                    tabControl.TabPages.Add(allPanels[esIndex]);
                }
            }
            cEscenas.RemoveAll(es => es == null);

            // With no tab to show, falls back to the default category and rebuilds, after
            // resuming this call's layout; the default category, empty only with no scenes at
            // all, stays empty.
            if (tabControl.TabPages.Count == 0 && !Categoria.isDefaultID(lastCategoryId))
            {
                MessageBox.Show("Empty category: No scenes assigned to this category.", Properties.Resources.AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Console.WriteLine("Empty category");
                lastCategoryId = "DEF";
                ResumeLayout();
                tabControl.ResumeLayout();
                LoadCurrentCategory();
                return;
            }

            //Botón añadir tabPage
            PerseoTabPage newTab = new PerseoTabPage();
            // The "+" page is always appended last; code across the form skips pages with this
            // Name and treats TabPages.Count - 2 as the last scene.
            newTab.Name = "+";
            newTab.Text = string.Empty;
            newTab.ImageIndex = 0;
            tabControl.TabPages.Add(newTab);

            ResumeLayout();
            tabControl.ResumeLayout();
            // heSidoYo is lowered only here, after the rebuild, so events raised by clearing and
            // adding pages are ignored.
            heSidoYo = false;
        }

        //Opera directamente sobre el obj. perseo. El autoSave se añade a posteriori
        //Las tabPage ahora se crean en el método LoadCurrentCategory();
        private void LoadUser()
        {
            // Builds a page for every scene, whatever the category; LoadCurrentCategory later
            // decides which pages are shown.
            Cursor.Current = Cursors.WaitCursor;
            heSidoYo = true;

            allPanels.Clear();
            for (int i = 0; i < perseo.User.Escenas.Count; i++)
            {
                Escena escena = perseo.User.Escenas[i];

                PerseoTabPage tabPage = new PerseoTabPage();
                // The page Name is the scene's index; PreRemoveTabPage, ReorderEscenas and FixTabs
                // keep it equal to the page's position in allPanels.
                tabPage.Name = i.ToString();
                tabPage.ImageIndex = 1;
                tabPage.Text = escena.Name;
                tabPage.UseVisualStyleBackColor = true;

                tabControl.TabPages.Insert(i, tabPage);
                tabPage.Click += new EventHandler(container_Click);
                tabPage.BackColor = System.Drawing.Color.White;

                // The page must be in allPanels before LoadEscena, which finds its target page
                // through allPanels.
                allPanels.Add(tabPage);
                LoadEscena(i, escena);
            }
            Cursor.Current = Cursors.Default;
        }

        private void textBoxNombreEscena_TextChanged(object sender, EventArgs e)
        {
            // Ignores the write UpdatePanelEscena makes when showing a scene.
            if (heSidoYo) return;

            Escena escena = cEscenas[tabControl.SelectedIndex];

            escena.Name = textBoxNombreEscena.Text;
            

            // Voice commands follow the scene name only while the scene has one command or none;
            // with two or more they are left alone. E.g. commands ["Salon"] and new name "Salon2"
            // give ["Salon2"], shown as "salon2;". An empty name leaves the list empty.
            if (escena.ComandosVoz.Count == 1)
            {
                escena.ComandosVoz.RemoveAt(0);

                if (String.IsNullOrEmpty(escena.Name)) { textBoxCommandsEscena.Text = ""; }
                else
                {
                    escena.ComandosVoz.Add(escena.Name);
                    textBoxCommandsEscena.Text = escena.Name.ToLower()+";";
                }
            }
            else if(escena.ComandosVoz.Count == 0)
            {
                if (String.IsNullOrEmpty(escena.Name)) { textBoxCommandsEscena.Text = ""; }
                else
                {
                    escena.ComandosVoz.Add(escena.Name);
                    textBoxCommandsEscena.Text = escena.Name.ToLower() + ";";
                }
            }
            // The tab caption follows the name at once; the model already changed above.
            tabControl.SelectedTab.Text = textBoxNombreEscena.Text;
            buttonAplicar.Enabled = true;
        }

        private void buttonAddColumn_Click(object sender, EventArgs e)
        {
            // Cells are stored row by row, so cell (row r, column c) is at r * Columnas + c.
            Escena escena = cEscenas[tabControl.SelectedIndex];
            // Inserts a new cell at the end of each row, going from the last row up so earlier
            // insert positions are not shifted. E.g. 2x2 [a b c d]: insert at 4 gives [a b c d N],
            // insert at 2 gives [a b N c d N], then Columnas becomes 3.
            for (int i = escena.Filas; i > 0; i--)
            {
                escena.Celdas.Insert(i * escena.Columnas,new Celda());
            }
            // Columnas is updated only after the inserts, which use the old width for their
            // positions.
            escena.Columnas++;

            // Spans are clipped before the grid is rebuilt, so LoadEscena never gets a merged cell
            // reaching past the edges.
            CorregirMedidaBotones();
            UpdateEscena();
            UpdatePanelEscena();
            buttonAplicar.Enabled = true;

        }

        private void buttonDelColumn_Click(object sender, EventArgs e)
        {
            Escena escena = cEscenas[tabControl.SelectedIndex];
            // A scene keeps at least one column.
            if (escena.Columnas < 2) return;

            // Removes the last cell of each row, from the bottom up. E.g. 2x3 [a b X c d Y]:
            // removing index 5 then index 2 leaves [a b c d].
            for (int i = escena.Filas; i > 0; i--)
            {
                escena.Celdas.RemoveAt((i*escena.Columnas)-1);;
            }
            escena.Columnas--;

            CorregirMedidaBotones();
            UpdateEscena();
            UpdatePanelEscena();
            buttonAplicar.Enabled = true;
        }

        private void buttonAddRow_Click(object sender, EventArgs e)
        {
            Escena escena = cEscenas[tabControl.SelectedIndex];
            for (int i = 0; i < escena.Columnas; i++)
            {
                // A new row is just Columnas cells appended after the last row.
                escena.Celdas.Add(new Celda());
            }
            escena.Filas++;

            CorregirMedidaBotones();
            UpdateEscena();
            UpdatePanelEscena();
            buttonAplicar.Enabled = true;
        }

        private void buttonDelRow_Click(object sender, EventArgs e)
        {
            Escena escena = cEscenas[tabControl.SelectedIndex];
            // A scene keeps at least one row.
            if (escena.Filas < 2) return;

            // Removes the last Columnas cells, which form the bottom row: start = Count -
            // Columnas.
            escena.Celdas.RemoveRange(escena.Celdas.Count - 1 - escena.Columnas + 1, escena.Columnas);
            escena.Filas--;

            CorregirMedidaBotones();
            UpdateEscena();
            UpdatePanelEscena();
            buttonAplicar.Enabled = true;
        }

        //Devuelve true si la escena se ha borrado
        //En caso contrario devuelve false porque el usuario ha abortado la operación
        private bool tabControl_PreRemoveTabPage(int i)
        {
            // Returns true only when the scene was removed from the model; false leaves the tab in
            // place. j will hold the scene's index in perseo.User.Escenas, read from the page
            // Name.
            int j = -1;

            // Rebuilding the tabs clears pages; those removals must not delete scenes.
            if (heSidoYo) return false;
            // The user always keeps at least one scene.
            if (perseo.User.Escenas.Count < 2) return false;

            string textTitle = "";
            // Quotes the scene name for the confirmation message; an unnamed scene gets an empty
            // title.
            if (!String.IsNullOrEmpty(cEscenas[i].Name)) { textTitle += "\"" + cEscenas[i].Name + "\""; }

            if (MessageBox.Show(string.Format(Properties.Resources.MsgBoxBorrarEscena, textTitle), Properties.Resources.AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
            {
                return false;
            }
            //No puede haber categorias vacías, así que hay que checkear si la escena que va a eliminar es la única de alguna categoria
            string escenaID = cEscenas[i].Id;
            // Categories other than the default may not be left empty. Those whose only scene is
            // this one are found first, and answering No cancels the whole deletion. The tabs stay
            // as they are until the tab is removed, so i and j still name this scene.
            List<Categoria> emptyWhenDelete = perseo.User.Categorias.FindAll(cat => !cat.isDefault() && cat.Escenas.Contains(escenaID) && cat.Escenas.Count == 1);
            if (emptyWhenDelete.Count > 0)
            {
                // Yes removes the categories that would become empty; No cancels the whole
                // deletion before anything else changes.
                var r = MessageBox.Show(Properties.Resources.msgEmptyCategory, Properties.Resources.AppName, MessageBoxButtons.YesNo);
                switch (r)
                {
                    case DialogResult.Yes:
                        foreach (var cat in emptyWhenDelete)
                        {
                            perseo.User.Categorias.Remove(cat);
                        }
                        break;
                    case DialogResult.No: return false;
                }
            }

            //Remove esta escena de su categoria si es que pertenece a alguna
            perseo.User.Categorias.ForEach(cat => { if (cat.Escenas.Contains(escenaID)) cat.Escenas.Remove(escenaID); });

            // The "+" page has no scene index, so j stays -1 for it.
            if (tabControl.TabPages[i].Name != "+")
            {
                j = int.Parse(tabControl.TabPages[i].Name);
            }

            if (j == -1) return false;
            // JUMP actions targeting this scene, by its place in perseo.User.Escenas, are dropped
            // before any list shrinks.
            CleanJumps(j);
            // Renumbers page names for the removal to come: the deleted page becomes "KO", later
            // pages drop by one. E.g. four scenes deleting j = 1 gives 0, KO, 1, 2, and after
            // RemoveAt(1) names again equal positions.
            for (int ii = 0; ii < allPanels.Count; ii++)
            {
                if (allPanels[ii].Name == "+") continue;

                if (ii == j)
                {
                    allPanels[ii].Name = "KO";
                }
                if (ii > j)
                {
                    allPanels[ii].Name = (ii - 1).ToString();
                }
            }
            if (j == -1) return false;

            // i indexes the tab and cEscenas, j indexes allPanels and perseo.User.Escenas; they
            // differ when a category is shown.
            cEscenas.RemoveAt(i);
            allPanels.RemoveAt(j);
            perseo.User.Escenas.RemoveAt(j);

            //En cuanto se borra una escena, y realiza el borrado de tabPege en el tabControl, el selectedIndex
            //paso a valer el valor anterior del valor borrado. Eso produce el DrawReadme. Así pues, hay que hacer una última comprobación
            tabControl.SelectedIndex = (cEscenas.Count >= i) ? cEscenas.Count - 1 : i;

            buttonAplicar.Enabled = true;
            return true;
        }

        private void tabControl_PosRemoveTabPage(int i)
        {
            // A category emptied and removed with its scene gives way to the default category.
            if (cEscenas.Count == 0) comboBoxCategorias.SelectedIndex = 0;
            // Moves the selection to the tab left of the removed one, or keeps 0.
            if (i > 0) i--;
            tabControl.SelectedIndex = i;
            UpdatePanelEscena();
            updatePanelBoton();
        }
        /// <summary>
        /// Removes every JUMP action whose JumpCell equals i, across all scenes, and moves the
        /// jumps to later scenes one back, as those scenes will be.
        /// </summary>
        private void CleanJumps(int i)
        {
            // Scans every action of every cell in every scene, not only the shown scene.
            foreach (Escena os in perseo.User.Escenas)
            {
                foreach (Celda cell in os.Celdas)
                {
                    if (cell.Acciones != null)
                    {
                        for (int k = 0; k < cell.Acciones.Count; k++)
                        {
                            Accion accion = cell.Acciones[k];
                            // Targets are scene indices in perseo.User.Escenas. E.g. removing
                            // scene 3 turns JumpCell values 2, 3, 5 into 2, removed, 4.
                            if (accion.Familia() == "JUMP" && accion.JumpCell == i)
                            {
                                cell.Acciones.RemoveAt(k);
                                // After RemoveAt the next action has moved into slot k, so k steps
                                // back to examine it.
                                k--;
                            }
                            else if (accion.Familia() == "JUMP" && accion.JumpCell > i) accion.JumpCell--;
                        }
                    }
                }
            }
        }

        //La tabPage y su tableLayoutPanel respectivo tienen el tag con el indice de la escena correspondiente al panel
        //Hay 3 campos del panel en los que tS que puede haber grupos de controles: Panel Escena, Panel Botón y Lista de Comandos.
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Switching to a scene tab clears the cell selection of that scene's grid; the "+"
            // page is left to the AddTab hook.
            if (tabControl.SelectedTab != null && tabControl.SelectedTab.Name != "+")
            {
                // Controls[0] of a scene page is the TableLayoutPanel that LoadEscena put there.
                foreach (PerseoButtonEdit cell in ((TableLayoutPanel)tabControl.SelectedTab.Controls[0]).Controls)
                { cell.Selected = false; }
                selectedButtons.Clear();

                panelBoton.Enabled = false;
                UpdatePanelEscena();
                return;
            }
        }

        //Actualiza y muestra los valores de la escena seleccionada mostrada en el escena panel
        private void UpdatePanelEscena()
        {
            // Nothing to show with no tab selected or with the "+" page selected.
            if (tabControl.SelectedIndex < 0) return;
            if (tabControl.SelectedTab.Name == "+") return;

            int indexEscena = tabControl.SelectedIndex;
            Escena escena = cEscenas[indexEscena];
            if (escena == null) return;
            // The delete buttons mirror the one-row and one-column minimum kept by their handlers.
            buttonDelRow.Enabled = escena.Filas > 1;
            buttonDelColumn.Enabled = escena.Columnas > 1;
            // The name text box write below must not be taken as a user edit.
            heSidoYo = true;
            textBoxNombreEscena.Text = escena.Name;
            textBoxCommandsEscena.Text = "";


            // Lists the names of every category whose id the scene holds, separated by ";".
            List<Categoria> categoria = perseo.User.Categorias.FindAll(cat => escena.Categorias.Contains(cat.Id));
            textBoxCategorias.Text = "";
            foreach (Categoria c in categoria)
            {
                textBoxCategorias.Text += c.Name + ";";
            }
                
            foreach (string comando in escena.ComandosVoz)
            {
                textBoxCommandsEscena.Text += comando + ";";
            }
            heSidoYo = false;

            //Actualización del combobox con el indice de la categoria en la que está la escena mostrada
            comboBoxCategorias.Items.Clear();
            comboBoxCategorias.Items.AddRange(perseo.User.Categorias.ToArray());
            comboBoxCategorias.SelectedItem = perseo.User.Categorias.Find(c => c.Id == lastCategoryId);
        }

        private void UpdateEscena()
        {
            Cursor.Current = Cursors.WaitCursor;
            // The grid is rebuilt from the model for the selected tab only; the rest stay as they
            // are.
            int i = tabControl.SelectedIndex;
            SuspendLayout();
            tabControl.SuspendLayout();
            tabControl.TabPages[i].SuspendLayout();
            // LoadEscena clears the page again itself; the tab page here and allPanels[scene
            // index] are the same object.
            tabControl.TabPages[i].Controls.Clear();
            LoadEscena(i, cEscenas[i]);
            // Reselects the tab so the shown scene stays the edited one.
            tabControl.SelectTab(i);
            ResumeLayout();
            tabControl.ResumeLayout();
            tabControl.TabPages[i].ResumeLayout();
            Cursor.Current = Cursors.Default;
        }

        //Debido a las celdas combinadas lo que hago es crear una tabla que cubre toda la escena
        //Las celdas las relleno horizontalmente. Así pues, si tengo las celdas (val) 0 15 2 3 el estado obtenido es este: 0 15 2 3
        //Así pues, si tenemos celdas combinadas, relleno esas celdas de izqda a derecha, de arriba a abajo y las oculto.
        //De tal modo q las celdas que ocupan mas de una en horizontal y/o vertical se rellena con la info de la primera celda y se esconden otras que vienen en el json
        //Esta tabla por tanto, representa a una escena entera y se carga en una tab page en el tabControl de la izquierda
        //El tag de la tableLayoutPanel tiene el id de la escena, los tags de los controles dentro de la tabla tienen tambien su posición
        //Y los tags de la tabPages del tabControl tienen tmb su indice en la escena

        private void LoadEscena(int index, Escena escena)
        {
            // One TableLayoutPanel covers the whole scene and gets one button per stored cell, so
            // panel.Controls[n] is Celdas[n] for every n.
            TableLayoutPanel panel = new TableLayoutPanel();
            panel.Dock = DockStyle.Fill;
            panel.Padding = new Padding(4);

            panel.ColumnCount = escena.Columnas;
            panel.RowCount = escena.Filas;
            for (int i = 0; i < escena.Columnas; i++)
            {
                // Equal percentages, e.g. 3 columns give 33.33% each, so the grid always fills the
                // page.
                panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, (100f / escena.Columnas)));
            }
            for (int i = 0; i < escena.Filas; i++)
            {
                panel.RowStyles.Add(new RowStyle(SizeType.Percent, (100f / escena.Filas)));
            }

            int cellIndex = 0;
            for (int i = 0; i < escena.Filas; i++)
            {
                for (int j = 0; j < escena.Columnas; j++)
                {
                    PerseoButtonEdit t = new PerseoButtonEdit();
                    // Control (row i, column j) shows cell i * Columnas + j, the row-major layout
                    // used across the form.
                    t.Celda = escena.Celdas[i * escena.Columnas + j];
                    // Index is the cell's position in Celdas; selectedButtons stores these values.
                    t.Index = cellIndex++;
                    t.MouseClick += new MouseEventHandler(cell_Click);
                    t.MouseDoubleClick += new MouseEventHandler(cell_DoubleClick);
                    panel.Controls.Add(t, j, i);
                }
            }

            // Merged cells keep their data at their top-left cell; the cells they cover stay in
            // the panel but are hidden, so indices keep matching Celdas.
            foreach (var celda in escena.Celdas)
            {
                if (celda.Anchura > 1 || celda.Altura > 1)
                {

                    // The control is found at the cell's own index, which works because controls
                    // were added in Celdas order.
                    int row1 = panel.GetPositionFromControl(panel.Controls[escena.Celdas.IndexOf(celda)]).Row;
                    int col1 = panel.GetPositionFromControl(panel.Controls[escena.Celdas.IndexOf(celda)]).Column;

                    // Hides every control under the span except the origin. E.g. with 3 columns,
                    // cell 0 spanning 2x2 hides the controls of cells 1, 3 and 4.
                    for (int k = row1; k < row1 + celda.Altura; k++)
                    {
                        for (int l = col1; l < celda.Anchura+col1; l++)
                        {
                            if (k != row1 || l != col1)
                            {
                                // GetControlFromPosition takes column then row; a position outside
                                // the grid yields null and is skipped.
                                if (panel.GetControlFromPosition(l, k) != null)
                                {
                                    panel.GetControlFromPosition(l, k).Visible = false;
                                }
                            }
                        }
                    }
                    
                    // The spans stretch the origin control over the hidden ones.
                    panel.SetColumnSpan(panel.Controls[escena.Celdas.IndexOf(celda)], celda.Anchura);
                    panel.SetRowSpan(panel.Controls[escena.Celdas.IndexOf(celda)], celda.Altura);
                }
            }


            panel.Click += new EventHandler(container_Click);

            // The page is found by the scene's place in perseo.User.Escenas, so the page must
            // already be in allPanels.
            int escenaIndex = perseo.User.Escenas.IndexOf(escena);
            allPanels[escenaIndex].Controls.Clear();
            allPanels[escenaIndex].Controls.Add(panel);
        }

        /// <summary>
        /// NOTA: Contrariamente a lo que pueda indicar el nombre el método aquí se deselecciona todo
        /// </summary>
        private void container_Click(object sender, EventArgs e)
        {
            // Clicking the page background or tab strip clears every selected cell of the shown
            // scene.
            foreach (PerseoButtonEdit cell in ((TableLayoutPanel)tabControl.SelectedTab.Controls[0]).Controls)
            { cell.Selected = false; }
            selectedButtons.Clear();

            // Disabling the cell panel also empties its fields, through panelBoton_EnabledChanged.
            panelBoton.Enabled = false;
        }

        /// <summary>
        /// Indices of the selected cells of the shown scene, valid both in its Celdas and in its
        /// panel's Controls.
        /// </summary>
        List<int> selectedButtons = new List<int>();
        private void cell_DoubleClick(object sender, EventArgs e)
        {
            // A double click always replaces the selection with this cell and opens its actions.
            PerseoButtonEdit cell = (PerseoButtonEdit)sender;
            foreach (PerseoButtonEdit b in ((TableLayoutPanel)tabControl.SelectedTab.Controls[0]).Controls)
            { b.Selected = false; }
            selectedButtons.Clear();
            selectedButtons.Add(cell.Index);
            cell.Selected = true;
            // The modal dialog gets the key events while open, so a Ctrl release would be missed
            // here; the flag is reset beforehand.
            isCtrlPressed = false;

            CambiarAcciones();
        }

        private void cell_Click(object sender, EventArgs e)
        {
            PerseoButtonEdit cell = (PerseoButtonEdit)sender;
            // With Ctrl held a click toggles the cell in the selection; without it the cell
            // becomes the only one selected.
            if (isCtrlPressed)
            {
                if (selectedButtons.Contains(cell.Index))
                {
                    selectedButtons.Remove(cell.Index);
                    cell.Selected = false;
                }
                else
                {
                    selectedButtons.Add(cell.Index);
                    cell.Selected = true;
                }
            }
            else
            {
                foreach (PerseoButtonEdit b in ((TableLayoutPanel)tabControl.SelectedTab.Controls[0]).Controls)
                { b.Selected = false; }
                selectedButtons.Clear();

                selectedButtons.Add(cell.Index);
                cell.Selected = true;
            }
            
            // Deselecting the last cell disables and empties the cell panel.
            if (selectedButtons.Count == 0)
            {
                panelBoton.Enabled = false;
            }
            else
            {
                panelBoton.Enabled = true;
                updatePanelBoton();
            }
        }

        private void updatePanelBoton()
        {
            // One cell shows its own fields; several show only the state they share.
            if (selectedButtons.Count == 0) return;
            if (selectedButtons.Count == 1) { panelBotonSeleccionSimple(selectedButtons[0]); }
            else { panelBotonSeleccionMultiple(); }
        }

        private void panelBotonControlsEnabled(bool value)
        {
            buttonCambiarImgBoton.Enabled = value;
            buttonFormato.Enabled = value;
            labelNombreBoton.Enabled = value;
            textBoxNombreBoton.Enabled = value;
            labelCommandsBoton.Enabled = value;
            textBoxCommandsBoton.Enabled = value;
            buttonCommandsBoton.Enabled = value;
            checkBoxFlat.Enabled = value;
            labelAcciones.Enabled = value;
            // The action list is disabled whatever value is; llenarAcciones enables it when it
            // fills the list.
            listViewAcciones .Enabled = false; if (!value) listViewAcciones.Items.Clear();
            buttonCambiarAcciones.Enabled = value;
        }

        private void panelBotonEmptyAll()
        {
            // Emptying the fields must not be written back into a cell by their handlers.
            heSidoYo = true;
            textBoxNombreBoton.Text = string.Empty;

            checkBoxFlat.Checked = false;
            checkBoxFlat.Checked = false;
            listViewAcciones.Items.Clear();
            heSidoYo = false;
        }

        private void panelBotonSeleccionSimple(int index)
        {
            // A negative selected index falls back to the first scene.
            Celda celda = cEscenas[(tabControl.SelectedIndex < 0) ? 0 : tabControl.SelectedIndex].Celdas[index];
            heSidoYo = true;
            textBoxNombreBoton.Text = celda.Name;
            textBoxCommandsBoton.Text = "";
            foreach (var comando in celda.ComandosVoz)
            {
                textBoxCommandsBoton.Text += comando + ";";
            }
            // The hidden box is the inverse of Visible.
            checkBoxFlat.Checked = celda.Flat;
            checkBoxOculto.Checked = !celda.Visible;
            llenarAcciones(celda);

            //Si está seleccionada una celda combinada no puede combinarse con ninguna celda más
            //Si está seleccinada una celda con una altura o anchura > 1 se le permite la separación
            buttonCombina.Enabled = false;
            // One cell can never be merged with itself, but a merged cell can be split.
            buttonDivide.Enabled = (celda.Altura > 1 || celda.Anchura > 1);

            // A hidden cell keeps its fields shown but locked.
            panelBotonControlsEnabled(celda.Visible);
            heSidoYo = false;
        }

        private void llenarAcciones(Celda celda)
        {
            listViewAcciones.Enabled = true;
            listViewAcciones.SmallImageList = listViewAcciones.LargeImageList = imageListAcciones;
            listViewAcciones.Items.Clear();
            // A cell without an action list shows an empty, enabled list.
            if (celda.Acciones == null)
            {
                return;
            }
            foreach (var accion in celda.Acciones)
            {
                if (accion.Name == null)
                {
                    // A null action name is replaced in the model by an empty string before
                    // listing.
                    accion.Name = string.Empty;
                }
                // Actions with Code -100 stay in the cell but get no row.
                if(accion.Code != -100)
                {
                    // The image key is the action family, matching a key of imageListAcciones such
                    // as "JUMP" or "VLC".
                    listViewAcciones.Items.Add(new ListViewItem(accion.Name, accion.Familia()));
                }
            }
        }

        private void panelBotonSeleccionMultiple()
        {
            // Writing the shared state into the boxes must not reach the cells.
            heSidoYo = true;

            //Si todos los botones tienen el mismo value, el campo de wea se marca como tal
            //En caso contrario, se marca como indeterminate
            bool b0 = cEscenas[tabControl.SelectedIndex].Celdas[selectedButtons[0]].Visible;
            // Equal Visible values give checked or unchecked; the first differing one sets the box
            // to indeterminate and stops.
            for (int i = 1; i < selectedButtons.Count; i++)
            {
                if (cEscenas[tabControl.SelectedIndex].Celdas[selectedButtons[i]].Visible != b0)
                {
                    checkBoxOculto.CheckState = CheckState.Indeterminate;
                    break;
                }
                else
                {
                    checkBoxOculto.Checked = !b0;
                }
            }

            //Si alguna celda es combinada se activa el boton de división
            buttonDivide.Enabled = false;
            // Split is offered when any selected cell spans more than one position.
            foreach (int index in selectedButtons)
            {
                Celda cell = cEscenas[tabControl.SelectedIndex].Celdas[index];
                if (cell.Altura != 1 || cell.Anchura != 1)
                {
                    buttonDivide.Enabled = true;
                    break;
                }
            }

            //Si el conjunto seleccionado genera un conjunto regular se puede combinar las celdas
            //Para comprobar que sea regular, ordeno los indices. Con el minimo genero un conjunto regular y comparo si los conjuntos son iguales
            buttonCombina.Enabled = false;

            Escena es = cEscenas[tabControl.SelectedIndex];
            List<int> c1 = new List<int>();
            // Expands every selected cell to all positions it covers, so merged cells count with
            // their full area.
            foreach (int index in selectedButtons)
            {
                Celda cell = es.Celdas[index];
                for (int i = 0; i < cell.Altura; i++)
                {
                    for (int j = 0; j < cell.Anchura; j++)
                    {
                        c1.Add(index + j + i * es.Columnas);
                    }
                }
            }
            // The smallest and largest positions are the top-left and bottom-right corners of the
            // bounding box.
            c1.Sort();
            int indexMin = c1[0];
            int indexMax = c1[c1.Count - 1];
            // The bottom-right corner must not lie left of the top-left one. E.g. 4 columns, cells
            // 2 and 5: 5 % 4 = 1 < 2, so merging stays disabled.
            if (indexMax % es.Columnas >= indexMin % es.Columnas)
            {
                // Box size in rows and columns. E.g. 4 columns with c1 [1, 2, 5, 6]: min 1, max 6,
                // alt = 1 + 1 - 0 = 2, anc = 1 + 2 - 1 = 2.
                int alt = 1 + (indexMax / es.Columnas) - (indexMin / es.Columnas);
                int anc = 1 + (indexMax % es.Columnas) - (indexMin % es.Columnas);

                List<int> c2 = new List<int>();
                for (int i = 0; i < alt; i++)
                {
                    for (int j = 0; j < anc; j++)
                    {
                        c2.Add(indexMin + j + i * es.Columnas);
                    }
                }
                // Both lists are ascending, so they compare position by position; merging is
                // offered only when the selection fills the box exactly, without gaps or overlaps.
                buttonCombina.Enabled = compareSelections(c1, c2);
            }

            //Si es selección múltiple, no se puede acceder a los datos particulares de un botón
            panelBotonControlsEnabled(false);
            heSidoYo = false;
        }

        private void checkBoxFlat_CheckedChanged(object sender, EventArgs e)
        {
            if (heSidoYo)
            {
                return;
            }
            // The box is only enabled for a single selection, so the first selected index is the
            // cell.
            int index = selectedButtons[0];
            Celda celda = cEscenas[tabControl.SelectedIndex].Celdas[index];

            //Si Flat --> No hay borde. Si no está marcado: Hay borde
            celda.Flat = checkBoxFlat.Checked;
            TableLayoutPanel panel = (TableLayoutPanel)tabControl.SelectedTab.Controls[0];

            ((PerseoButtonEdit)panel.Controls[index]).Celda = celda;
            ((PerseoButtonEdit)panel.Controls[index]).Invalidate();
            buttonAplicar.Enabled = true;
        }

        private void cambiarImgBoton_Click(object sender, EventArgs e)
        {
            // Ctrl may be released while the dialog is open, unseen by this form.
            isCtrlPressed = false;
            int index = selectedButtons[0];
            Celda celda = cEscenas[tabControl.SelectedIndex].Celdas[index];
            FormImagen form = new FormImagen();
            form.celda = celda;
            // Only on OK are icon, colors and image path copied back from the dialog's cell and
            // the control repainted.
            if (form.ShowDialog() == DialogResult.OK)
            {
                celda.IdIcono = form.celda.IdIcono;
                celda.ColorIcono = form.celda.ColorIcono;
                celda.ColorFondo = form.celda.ColorFondo;
                celda.PathImagen = form.celda.PathImagen;
                TableLayoutPanel panel = (TableLayoutPanel)tabControl.SelectedTab.Controls[0];
                ((PerseoButtonEdit)panel.Controls[index]).Celda = celda;
                ((PerseoButtonEdit)panel.Controls[index]).Invalidate();
                updatePanelBoton();
                buttonAplicar.Enabled = true;
            }
        }

        private void buttonFormato_Click(object sender, EventArgs e)
        {
            isCtrlPressed = false;
            int i = selectedButtons[0];
            Celda celda = cEscenas[tabControl.SelectedIndex].Celdas[i];
            FontDialog fd = new FontDialog();
            // The dialog opens with the cell's current font and text color, and offers color
            // choice.
            fd.Font = celda.Formato;
            fd.Color = celda.ColorTexto;
            fd.ShowColor = true;
            if (fd.ShowDialog() == DialogResult.OK)
            {
                celda.Formato = fd.Font;
                celda.ColorTexto = fd.Color;
                TableLayoutPanel panel = (TableLayoutPanel)tabControl.SelectedTab.Controls[0];
                ((PerseoButtonEdit)panel.Controls[i]).Celda = celda;
                ((PerseoButtonEdit)panel.Controls[i]).Invalidate();
                updatePanelBoton();
                buttonAplicar.Enabled = true;
            }
        }

        private void checkBoxVisible_CheckedChanged(object sender, EventArgs e)
        {
            // Ignores the programmatic check changes made when a selection is shown.
            if (heSidoYo)
            {
                return;
            }
            // Applies the hidden state to every selected cell. Both CheckedChanged and
            // CheckStateChanged reach this method, and the second run writes the same values.
            foreach (int index in selectedButtons)
            {
                Celda cell = cEscenas[tabControl.SelectedIndex].Celdas[index];

                cell.Visible = !checkBoxOculto.Checked;
                TableLayoutPanel panel = (TableLayoutPanel)tabControl.SelectedTab.Controls[0];

                ((PerseoButtonEdit)panel.Controls[index]).Celda = cell;
                ((PerseoButtonEdit)panel.Controls[index]).Invalidate();
            }
            updatePanelBoton();
            buttonAplicar.Enabled = true;
        }

        private void checkBoxOculto_CheckStateChanged(object sender, EventArgs e)
        {
            checkBoxVisible_CheckedChanged(sender, e);
        }

        private void toolStripLabelOculto_Click(object sender, EventArgs e)
        {
            // Toggling the box goes through the same handlers as a click.
            checkBoxOculto.Checked = !checkBoxOculto.Checked;
        }


        //El método coge los controles seleccionados y divide en tantas celdas como anchoXaltura
        //Además, actualiza el estado de la tira de botones y pone a 1 los botones afectados
        private void DividirCeldas()
        {
            // Collects every position the selected cells cover, resets each span to 1, and makes
            // those positions the new selection. E.g. 3 columns, cell 0 spanning 2x2 gives [0, 1,
            // 3, 4].
            List<int> sels = new List<int>();
            Escena es = cEscenas[tabControl.SelectedIndex];
            foreach (int index in selectedButtons)
            {
                Celda cell = es.Celdas[index];

                for (int i = 0; i < cell.Altura; i++)
                {
                    for (int j = 0; j < cell.Anchura; j++)
                    {
                        sels.Add(index + j + i * es.Columnas);
                    }
                }
                cell.Altura = 1;
                cell.Anchura = 1;
                // Only the origin control is updated here; the formerly hidden ones appear when
                // the caller rebuilds the grid.
                TableLayoutPanel panel = (TableLayoutPanel)tabControl.SelectedTab.Controls[0];
                PerseoButtonEdit pbe = ((PerseoButtonEdit)panel.Controls[index]);
                pbe.Celda = cell;
                pbe.Invalidate();
            }
            this.selectedButtons = sels;
        }

        private void buttonDivide_Click(object sender, EventArgs e)
        {
            DividirCeldas();
            // The grid must be rebuilt before reselecting, since the split cells only become
            // visible then.
            UpdateEscena();
            foreach (int index in selectedButtons)
            {
                ((PerseoButtonEdit)(((TableLayoutPanel)tabControl.SelectedTab.Controls[0]).Controls[index])).Selected = true;
            }
            updatePanelBoton();
            buttonAplicar.Enabled = true;
        }

        private void buttonCombina_Click(object sender, EventArgs e)
        {
            // Splitting first turns the selection into plain positions, so min and max are the
            // real corners of the area.
            DividirCeldas();
            int minIndex = int.MaxValue;
            int maxIndex = int.MinValue;
            //Primero cogemos la primera celda, y le ponemos la anchura y altura máxima de toda la selección
            foreach (int i in selectedButtons)
            {
                if (i < minIndex) minIndex = i;
                if (i > maxIndex) maxIndex = i;
            }

            Escena escena = cEscenas[tabControl.SelectedIndex];
            // The top-left cell gets the span of the whole box. E.g. 4 columns, positions 1 to 6:
            // Altura = 1 + 1 - 0 = 2, Anchura = 1 + 2 - 1 = 2. The other cells keep their data and
            // are hidden by LoadEscena.
            escena.Celdas[minIndex].Altura = 1 + (maxIndex / escena.Columnas) - (minIndex / escena.Columnas);
            escena.Celdas[minIndex].Anchura = 1 + (maxIndex % escena.Columnas) - (minIndex % escena.Columnas);
            UpdateEscena();
            // Only the merged cell remains selected.
            selectedButtons.Clear();
            selectedButtons.Add(minIndex);
            ((PerseoButtonEdit)(((TableLayoutPanel)tabControl.SelectedTab.Controls[0]).Controls[minIndex])).Selected = true;
            updatePanelBoton();
            buttonAplicar.Enabled = true;
        }

        private void CorregirMedidaBotones()
        {
            // Keeps merged cells inside the grid after a size change and drops cells beyond Filas
            // * Columnas.
            Escena escena = cEscenas[tabControl.SelectedIndex];
            for (int i = 0; i < escena.Celdas.Count; i++)
            {
                int fila = i / escena.Columnas;
                int columna = i % escena.Columnas;

                // A span may reach at most the last row. E.g. 3 rows, a cell in row 2 with Altura
                // 2 gets 3 - 2 = 1.
                if(escena.Celdas[i].Altura > escena.Filas - fila)
                {
                    escena.Celdas[i].Altura = escena.Filas - fila;
                }
                // Same for columns, using the current width. E.g. after deleting a column of a 2x3
                // grid, the cell at index 1 sits in column 1 and Anchura 2 drops to 1.
                if(escena.Celdas[i].Anchura > escena.Columnas - columna)
                {
                    escena.Celdas[i].Anchura = escena.Columnas - columna;
                }
            }
            if (escena.Celdas.Count > escena.Filas * escena.Columnas)
            {
                escena.Celdas.RemoveRange(escena.Filas * escena.Columnas, escena.Celdas.Count - (escena.Filas * escena.Columnas));
            }
        }

        private void buttonAplicar_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Writes the whole in-memory user, all scenes and categories, not only the shown
            // scene.
            perseo.User.Save(Perseo.FILE_USER);
            buttonAplicar.Enabled = false;
            // Remembers the shown tab, as Aceptar does.
            nTab = tabControl.SelectedIndex;
            Cursor.Current = Cursors.Default;
        }

        private void buttonCancelar_Click(object sender, EventArgs e)
        {
            // Only sets the result; the in-memory changes stay in perseo.User.
            DialogResult = DialogResult.Cancel;
        }

        private void buttonAceptar_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            perseo.User.Save(Perseo.FILE_USER);
            nTab = tabControl.SelectedIndex;
            // The shown category is stored so the next opening starts with it.
            Properties.Settings.Default.lastCategory = lastCategoryId;
            Properties.Settings.Default.Save();
            DialogResult = DialogResult.OK;
        }
        private bool compareSelections(List<int> a, List<int> b)
        {
            // Both lists must be sorted ascending; differing lengths, e.g. from overlapping cells,
            // never match.
            if (a.Count != b.Count)
            {
                return false;
            }
            for (int i = 0; i < a.Count; i++)
            {
                if (a[i] != b[i])
                {
                    return false;
                }
            }
            return true;
        }
        //Si se pulsa ctrl se puede seleccionar y deseleccionar los botones
        private bool isCtrlPressed = false;

        private void FormEdit_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets the form see keys first; F11 saves and closes like Aceptar, and any
            // other key records whether Ctrl is down.
            if (e.KeyData == Keys.F11) buttonAceptar_Click(this, null);
            else this.isCtrlPressed = e.Control;
        }
        private void FormEdit_KeyUp(object sender, KeyEventArgs e)
        {
            // Any key release ends Ctrl multi-selection, not only Ctrl itself.
            this.isCtrlPressed = false;
        }

        private void buttonCambiarAcciones_Click(object sender, EventArgs e)
        {
            CambiarAcciones();
        }

        private void CambiarAcciones()
        {
            // Needs a selection: the first selected cell is edited, and j is the scene's index
            // from the page Name.
            int i = selectedButtons[0];
            int j = int.Parse(tabControl.TabPages[tabControl.SelectedIndex].Name);
            Celda cell = cEscenas[tabControl.SelectedIndex].Celdas[selectedButtons[0]];

            // Hidden cells cannot get actions.
            if (!cell.Visible) return;

            FormAcciones form = new FormAcciones();
            // The dialog edits a clone, so Cancel leaves the cell untouched.
            form.celda = cell.Clone();
            if (form.ShowDialog() == DialogResult.OK)
            {
                // On OK the clone replaces the cell in both lists and in its control.
                cEscenas[tabControl.SelectedIndex].Celdas[selectedButtons[0]] = form.celda;
                perseo.User.Escenas[j].Celdas[selectedButtons[0]] = form.celda;
                ((PerseoButtonEdit)(((TableLayoutPanel)tabControl.SelectedTab.Controls[0]).Controls[i])).Celda = form.celda;
                updatePanelBoton();
                buttonAplicar.Enabled = true;
            }

        }

        private void tabControl_DragEnter(object sender, DragEventArgs e)
        {
            // The "+" page leaves the tab control while a tab is dragged, so it cannot be moved
            // among scenes.
            tabControl.TabPages.RemoveByKey("+");
        }

        private void tabControl_DragDrop(object sender, DragEventArgs e)
        {
            DropTab();
        }

        private void tabControl_DragLeave(object sender, EventArgs e)
        {
            DropTab();
        }

        //Vuelve a poner el botón de añadir tabPage y reordena las escenas según el orden de los tabs
        private void DropTab()
        {
            // Puts the "+" page back last and takes the new tab order into the model.
            heSidoYo = true;
            PerseoTabPage newTab = new PerseoTabPage();
            newTab.Name = "+";
            newTab.Text = string.Empty;
            newTab.ImageIndex = 0;
            tabControl.TabPages.Add(newTab);
            ReorderEscenas();
            UpdatePanelEscena();
            heSidoYo = false;
        }

        private void ReorderEscenas()
        {
            // Maps each moved scene's old index in perseo.User.Escenas to its new tab position.
            Dictionary<int, int> jumps = new Dictionary<int, int>();
            List<Escena> ordenadas = new List<Escena>();
            for (int i = 0; i < tabControl.TabPages.Count; i++)
            {
                // "KO" marks a scene removed by PreRemoveTabPage whose page may still be listed;
                // neither it nor "+" has a scene.
                if (tabControl.TabPages[i].Name == "KO" || tabControl.TabPages[i].Name == "+") continue;

                int oldIndex = int.Parse(tabControl.TabPages[i].Name);
                ordenadas.Add(perseo.User.Escenas[oldIndex]);
                // E.g. tabs named 0, 2, 1 give ordenadas [s0, s2, s1] and the map {2 -> 1, 1 ->
                // 2}; any move enables Aplicar.
                if (i != oldIndex)
                {
                    jumps.Add(oldIndex, i);
                    buttonAplicar.Enabled = true;
                }
            }

            // Only with the default category are tabs the full scene order, so only then are the
            // scene list, jump targets and page names rewritten; otherwise just the category's id
            // list takes the new order.
            if (Categoria.isDefaultID(lastCategoryId))
            {
                perseo.User.Escenas.Clear();
                perseo.User.Escenas.AddRange(ordenadas);
                FixJumps(jumps);
                FixTabs(jumps);
            }
            else
            {
                Categoria cat = perseo.User.Categorias.Find(c => c.Id == lastCategoryId);
                cat.Escenas.Clear();
                ordenadas.ForEach(es => cat.Escenas.Add(es.Id));
            }
            cEscenas.Clear();
            cEscenas.AddRange(ordenadas);
        }

        private void FixTabs(Dictionary<int, int> jumps)
        {
            // Pages that did not move keep their slot; each moved page goes to its new index and
            // is renamed to it. E.g. {2 -> 1, 1 -> 2} swaps the two pages and their names.
            PerseoTabPage[] panels = new PerseoTabPage[allPanels.Count];
            allPanels.CopyTo(panels, 0);
            foreach (int oldIndex in jumps.Keys)
            {
                panels[jumps[oldIndex]] = allPanels[oldIndex];
                panels[jumps[oldIndex]].Name = jumps[oldIndex].ToString();
            }
            allPanels.Clear();
            allPanels.AddRange(panels);
        }

        private void FixJumps(Dictionary<int, int> jumps)
        {
            // Holds actions already remapped, so the same Accion object, if reached again through
            // another cell, is not remapped twice.
            List<Accion> corregidas = new List<Accion>();
            foreach (Escena escena in perseo.User.Escenas)
            {
                foreach (Celda cell in escena.Celdas)
                {
                    if (cell.Acciones == null) continue;

                    foreach (Accion accion in cell.Acciones)
                    {
                        if (corregidas.Contains(accion) || accion.Familia() != "JUMP") continue;

                        foreach (int oldIndex in jumps.Keys)
                        {
                            if (accion.JumpCell == oldIndex)
                            {
                                accion.JumpCell = jumps[oldIndex];
                                corregidas.Add(accion);
                                // Stops at the first match. E.g. with {2 -> 1, 1 -> 2}, a JumpCell
                                // of 2 becomes 1, and without the break key 1 would send it back
                                // to 2.
                                break;
                            }
                        }
                    }
                }
            }
        }

        private void tabControl_AddTab()
        {
            heSidoYo = true;
            // Selects the last scene tab, index Count - 2, so the "+" page is not left selected.
            tabControl.SelectedIndex = tabControl.TabPages.Count - 2;
            FormEditAddTab form = new FormEditAddTab();
            if (form.ShowDialog() == DialogResult.OK)
            {
                switch (form.Value)
                {
                    case "NEW":
                        AddNewEscena(Escena.Default());
                        break;
                    case "COPY":
                        // COPY clones the scene at form.NEscena in perseo.User.Escenas and marks
                        // its name as a copy.
                        Escena copia = perseo.User.Escenas[form.NEscena].Clone();
                        copia.Name = copia.Name + " - " + Properties.Resources.SceneCopy;
                        AddNewEscena(copia);
                        break;
                    case "FILE":
                        // FILE adds nothing when no file was chosen.
                        if (form.Files != null && form.Files.Count > 0)
                        {
                            AddNewEscena(BuildEscenaFromFiles(form.Files));
                        }
                        break;
                }
            }
            heSidoYo = false;
            UpdatePanelEscena();
        }

        //Crea una escena con una celda por fichero, cada una con una acción que reproduce el fichero
        private Escena BuildEscenaFromFiles(List<string> files)
        {
            // Starts at 2x3 and grows the two sizes in turn until every file has a cell. E.g. 7
            // files: 6 < 7 raises dimA to 3, giving 9; 14 files end at 4x4.
            int dimA = 2;
            int dimB = 3;
            while (files.Count > dimA * dimB)
            {
                dimA++;
                if (files.Count > dimA * dimB) dimB++;
            }

            Escena escena = new Escena("", dimB, dimA, new List<Celda>());
            // The scene is named after the folder of the first file.
            escena.Name = Path.GetFileName(Path.GetDirectoryName(files[0]));
            for (int i = 0; i < dimA * dimB; i++)
            {
                Celda celda = new Celda();
                // The first files.Count cells each get one action of Code CODE_VLC with the file
                // as playlist, and a thumbnail; the remaining cells stay empty.
                if (i < files.Count)
                {
                    Accion accion = new Accion();
                    accion.Name = Path.GetFileNameWithoutExtension(files[i]);
                    accion.Code = Accion.CODE_VLC;
                    accion.Playlist = files[i];
                    celda.Acciones = new List<Accion> { accion };
                    Celda.AddCellThumbnail(celda);
                }
                escena.Celdas.Add(celda);
            }
            return escena;
        }

        private void AddNewEscena(Escena nuevaEscena)
        {
            heSidoYo = true;
            tabControl.SelectedIndex = tabControl.TabPages.Count - 2;
            // Outside the default category the new scene joins the shown category, on both sides
            // of the link.
            if (!Categoria.isDefaultID(lastCategoryId))
            {
                nuevaEscena.Categorias.Add(lastCategoryId);
                perseo.User.Categorias.Find(c => c.Id == lastCategoryId).Escenas.Add(nuevaEscena.Id);
            }
            perseo.User.Escenas.Add(nuevaEscena);
            cEscenas.Add(nuevaEscena);

            SuspendLayout();
            tabControl.SuspendLayout();

            PerseoTabPage tabPage = new PerseoTabPage();
            // The new scene is last in perseo.User.Escenas, so its page Name is Count - 1.
            tabPage.Name = (perseo.User.Escenas.Count - 1).ToString();
            tabPage.Text = nuevaEscena.Name;
            tabPage.ImageIndex = 1;
            tabPage.UseVisualStyleBackColor = true;
            tabPage.Click += new EventHandler(container_Click);
            tabPage.BackColor = System.Drawing.Color.White;

            // The page is in allPanels before LoadEscena looks it up, and goes just before "+" so
            // tab positions keep matching cEscenas.
            allPanels.Add(tabPage);
            tabControl.TabPages.Insert(tabControl.TabPages.Count - 1, tabPage);
            LoadEscena(perseo.User.Escenas.Count - 1, nuevaEscena);

            ResumeLayout();
            tabControl.ResumeLayout();
            // The new scene is last in cEscenas, hence also the last scene tab.
            tabControl.SelectTab(cEscenas.Count - 1);
            buttonAplicar.Enabled = true;
            heSidoYo = false;
        }

        private void buttonProximity_Click(object sender, EventArgs e)
        {
            // The page Name gives the scene's index in perseo.User.Escenas.
            int index = int.Parse(tabControl.TabPages[tabControl.SelectedIndex].Name);
            isCtrlPressed = false;

            // Without a connected card reader the dialog is not opened.
            if (!MiFareCardReader.Connected)
            {
                MessageBox.Show(Properties.Resources.MsgProximityException, Properties.Resources.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // One handler serves both buttons: the scene button edits the scene's Rfid, the cell
            // button the first selected cell's.
            Form form = (sender == buttonProximityScene) ?
                new FormProximity(perseo.User.Escenas[index].Rfid, Properties.Resources.Scene) :
                new FormProximity(perseo.User.Escenas[index].Celdas[selectedButtons[0]].Rfid, Properties.Resources.Cell) as Form;
            form.ShowDialog();
        }

        private void buttonCommandsEscena_Click(object sender, EventArgs e)
        {
            isCtrlPressed = false;
            NORDEREN.Perseo2.PerseoGui.src.gui.FormEditCommands form = new NORDEREN.Perseo2.PerseoGui.src.gui.FormEditCommands();
            int index = int.Parse(tabControl.TabPages[tabControl.SelectedIndex].Name);

            // The dialog gets the scene's own list object.
            form.commands = perseo.User.Escenas[index].ComandosVoz;
            if (form.ShowDialog() == DialogResult.OK)
            {
                textBoxCommandsEscena.Text = "";
                foreach (string comando in form.commands)
                {
                    textBoxCommandsEscena.Text += comando + ";";
                }
                // The result is stored on the scene through both lists, which normally hold the
                // same Escena objects.
                perseo.User.Escenas[index].ComandosVoz = form.commands;
                cEscenas[tabControl.SelectedIndex].ComandosVoz = form.commands;
                buttonAplicar.Enabled = true;
            }
        }

        private void buttonCommandsBoton_Click(object sender, EventArgs e)
        {
            isCtrlPressed = false;
            NORDEREN.Perseo2.PerseoGui.src.gui.FormEditCommands form = new NORDEREN.Perseo2.PerseoGui.src.gui.FormEditCommands();
            int index = int.Parse(tabControl.TabPages[tabControl.SelectedIndex].Name);
            // The dialog is filled from, and written back to, a cell only with exactly one
            // selected.
            if (selectedButtons.Count == 1)
            { form.commands = perseo.User.Escenas[index].Celdas[selectedButtons[0]].ComandosVoz;}

            if (form.ShowDialog() == DialogResult.OK)
            {
                if (selectedButtons.Count == 1)
                {
                    textBoxCommandsBoton.Text = "";
                    foreach (string comando in form.commands)
                    {
                        textBoxCommandsBoton.Text += comando + ";";
                    }
                    perseo.User.Escenas[index].Celdas[selectedButtons[0]].ComandosVoz = form.commands;
                    cEscenas[tabControl.SelectedIndex].Celdas[selectedButtons[0]].ComandosVoz = form.commands;
                }
            }
        }

        private void TextBoxNombreBoton_TextChanged(object sender, EventArgs e)
        {
            // Ignores the programmatic write from panelBotonSeleccionSimple.
            if (heSidoYo) return;

            int i = selectedButtons[0];
            Celda celda = cEscenas[tabControl.SelectedIndex].Celdas[i];

            celda.Name = textBoxNombreBoton.Text;
            // Same rule as for scene names: with one command or none, the commands follow the
            // name. E.g. ["Luz"] and new name "Luz2" give ["Luz2"], shown as "luz2;".
            if (celda.ComandosVoz.Count == 1)
            {
                celda.ComandosVoz.RemoveAt(0);

                if (String.IsNullOrEmpty(celda.Name)) { textBoxCommandsBoton.Text = ""; }
                else
                {
                    celda.ComandosVoz.Add(celda.Name);
                    textBoxCommandsBoton.Text = celda.Name.ToLower()+";";
                }
            }
            else if (celda.ComandosVoz.Count == 0)
            {
                if (String.IsNullOrEmpty(celda.Name)) { textBoxCommandsBoton.Text = ""; }
                else
                {
                    celda.ComandosVoz.Add(celda.Name);
                    textBoxCommandsBoton.Text = celda.Name.ToLower() + ";";
                }
            }
            // The control gets the cell again and repaints with the new name.
            TableLayoutPanel panel = (TableLayoutPanel)tabControl.SelectedTab.Controls[0];

            ((PerseoButtonEdit)panel.Controls[i]).Celda = celda;
            ((PerseoButtonEdit)panel.Controls[i]).Invalidate();
            buttonAplicar.Enabled = true;
        }

        private void ListViewAcciones_Click(object sender, EventArgs e)
        {
            CambiarAcciones();
        }

        private void PanelBoton_MouseClick(object sender, MouseEventArgs e)
        {
            
            // Finds the child under the click; a click on the action list opens the editor only
            // for a single selected cell.
            var comp = panelBoton.GetChildAtPoint(e.Location);
            if (comp != null && comp.Name == "listViewAcciones")
            {
                if (selectedButtons.Count == 1)
                    CambiarAcciones();
            }
        }

        private void btnCategoriasEscena_Click(object sender, EventArgs e)
        {
            // Takes the ids of the shown category and the scene on the shown tab before the
            // dialog, to compare and reselect afterwards.
            string[] selectedCatEscenas = perseo.User.Categorias.Find(c => c.Id == lastCategoryId).Escenas.ToArray(); 
            int tabIndex = (tabControl.SelectedIndex < 0) ? 0 : tabControl.SelectedIndex;
            Escena selectedEscena = (Categoria.isDefaultID(lastCategoryId)) ? perseo.User.Escenas[tabIndex] : perseo.User.Escenas.Find(esc => esc.Id == selectedCatEscenas[tabIndex]); 
            // The dialog gets the user and the shown scene's id; its own user object is copied
            // back only on OK.
            FormCategoriasDeEscena formCat = new FormCategoriasDeEscena(perseo.User, cEscenas[tabIndex].Id);
            if (formCat.ShowDialog() == DialogResult.OK)
            {
                // Both lists are replaced in place, so references to the lists held elsewhere stay
                // valid.
                perseo.User.Categorias.Clear();
                perseo.User.Categorias.AddRange(formCat.user.Categorias);
                perseo.User.Escenas.Clear();
                perseo.User.Escenas.AddRange(formCat.user.Escenas);
                Categoria foundCat = formCat.user.Categorias.Find(c => c.Id == lastCategoryId);
                // The category is cloned before anything else reads it.
                Categoria lastcat = (foundCat == null) ? null : foundCat.clone();
                // The shown category no longer exists, so the default one is loaded.
                if (lastcat == null)//Indica que la categoria anteriormente seleccionada fue eliminada, así que cargo la categoria por defecto
                {
                    lastCategoryId = Categoria.Default().Id;
                    LoadCurrentCategory();
                }
                else if (!lastcat.hasEqualEscenas(selectedCatEscenas))//La categoria seleccionada no fue eliminada, pero hubo cambios en sus escenas
                {
                    LoadCurrentCategory();
                    int nindex;
                    if (lastcat.isDefault())
                    {
                        nindex = perseo.User.Escenas.FindIndex(esc => esc.Id == selectedEscena.Id);
                    }
                    else
                    {
                        nindex = lastcat.Escenas.FindIndex(escID => escID == selectedEscena.Id);//Devuelve -1 si lastCat esta vacia o no se encuentra la escena anteriormente seleccionada
                    }
                    // The earlier scene is reselected by its new position; position 0 and a
                    // missing scene (-1) keep the selection LoadCurrentCategory left.
                    if (nindex > 0) tabControl.SelectedIndex = nindex;
                }
                updateCategoriesComboBox();
                UpdatePanelEscena();
                buttonAplicar.Enabled = true;
            } 
        }

        private void comboBoxCategorias_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only a real change of category rebuilds the tabs; reselecting the current one does
            // nothing.
            Categoria cat = (Categoria)comboBoxCategorias.SelectedItem;
            string newCatID = cat.Id;
            if (newCatID != lastCategoryId)
            {
                SuspendLayout();
                tabControl.TabIndex = 0;
                // lastCategoryId is updated before the rebuild, which reads it.
                lastCategoryId = newCatID;
                ResumeLayout();
                comboBoxCategorias.SelectedItem = cat;
                LoadCurrentCategory();
                UpdatePanelEscena();
                updatePanelBoton();
            }
                
        }

        private void buttonCategorias_Click(object sender, EventArgs e)
        {
            // Same flow as btnCategoriasEscena_Click, except the dialog gets only the user and the
            // category is not cloned.
            string[] selectedCatEscenas = perseo.User.Categorias.Find(c => c.Id == lastCategoryId).Escenas.ToArray();
            int tabIndex = (tabControl.SelectedIndex < 0) ? 0 : tabControl.SelectedIndex;
            Escena selectedEscena = (Categoria.isDefaultID(lastCategoryId)) ? perseo.User.Escenas[tabIndex] : perseo.User.Escenas.Find(esc => esc.Id == selectedCatEscenas[tabIndex]);
            FormCategorias formCat = new FormCategorias(perseo.User);
            if (formCat.ShowDialog() == DialogResult.OK)
            {
                
                // Looked up in the dialog's lists before perseo.User's lists are replaced.
                Categoria lastcat = formCat.user.Categorias.Find(c => c.Id == lastCategoryId);
                perseo.User.Categorias.Clear();
                perseo.User.Categorias.AddRange(formCat.user.Categorias);
                perseo.User.Escenas.Clear();
                perseo.User.Escenas.AddRange(formCat.user.Escenas);
                if (lastcat == null)//Indica que la categoria anteriormente seleccionada fue eliminada, así que cargo la categoria por defecto
                {
                    lastCategoryId = Categoria.Default().Id;
                    LoadCurrentCategory();
                }
                else if (!lastcat.hasEqualEscenas(selectedCatEscenas))//La categoria seleccionada no fue eliminada, pero hubo cambios en sus escenas
                {
                    LoadCurrentCategory();
                    int nindex;
                    if (lastcat.isDefault())
                    {
                        nindex = perseo.User.Escenas.FindIndex(esc => esc.Id == selectedEscena.Id);
                    }
                    else
                    {
                        nindex = lastcat.Escenas.FindIndex(escID => escID == selectedEscena.Id);//Devuelve -1 si lastCat esta vacia o no se encuentra la escena anteriormente seleccionada
                    }
                    // Position 0 and a missing scene (-1) keep the selection LoadCurrentCategory
                    // left.
                    if (nindex > 0) tabControl.SelectedIndex = nindex;
                }
                updateCategoriesComboBox();
                UpdatePanelEscena();
                buttonAplicar.Enabled = true;
            }
        }

        #region Designer
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>

        protected override void Dispose(bool disposing)
        {
            // Designer pattern: only components created through the container are disposed here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEdit));
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.panelScroll = new System.Windows.Forms.Panel();
            this.panelCategoria = new System.Windows.Forms.Panel();
            this.buttonCategorias = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.panelEscena = new System.Windows.Forms.Panel();
            this.btnCategoriasEscena = new System.Windows.Forms.Button();
            this.textBoxCategorias = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonCommandsEscena = new System.Windows.Forms.Button();
            this.textBoxCommandsEscena = new System.Windows.Forms.TextBox();
            this.buttonProximityScene = new System.Windows.Forms.Button();
            this.imageListProximity = new System.Windows.Forms.ImageList(this.components);
            this.buttonDelRow = new System.Windows.Forms.Button();
            this.buttonAddRow = new System.Windows.Forms.Button();
            this.buttonDelColumn = new System.Windows.Forms.Button();
            this.buttonAddColumn = new System.Windows.Forms.Button();
            this.labelNombreEscena = new System.Windows.Forms.Label();
            this.labelFilas = new System.Windows.Forms.Label();
            this.labelColumnas = new System.Windows.Forms.Label();
            this.textBoxNombreEscena = new System.Windows.Forms.TextBox();
            this.labelPanelEscena = new System.Windows.Forms.Label();
            this.labelCommandsEscena = new System.Windows.Forms.Label();
            this.panelBoton = new System.Windows.Forms.Panel();
            this.buttonCommandsBoton = new System.Windows.Forms.Button();
            this.textBoxCommandsBoton = new System.Windows.Forms.TextBox();
            this.buttonProximityCell = new System.Windows.Forms.Button();
            this.panelSep2 = new System.Windows.Forms.Panel();
            this.panelSep0 = new System.Windows.Forms.Panel();
            this.buttonFormato = new System.Windows.Forms.Button();
            this.panelSep1 = new System.Windows.Forms.Panel();
            this.buttonDivide = new System.Windows.Forms.Button();
            this.buttonCombina = new System.Windows.Forms.Button();
            this.buttonCambiarImgBoton = new System.Windows.Forms.Button();
            this.checkBoxOculto = new System.Windows.Forms.CheckBox();
            this.buttonCambiarAcciones = new System.Windows.Forms.Button();
            this.labelAcciones = new System.Windows.Forms.Label();
            this.listViewAcciones = new System.Windows.Forms.ListView();
            this.checkBoxFlat = new System.Windows.Forms.CheckBox();
            this.labelNombreBoton = new System.Windows.Forms.Label();
            this.textBoxNombreBoton = new System.Windows.Forms.TextBox();
            this.labelPanelBoton = new System.Windows.Forms.Label();
            this.labelCommandsBoton = new System.Windows.Forms.Label();
            this.splitContainerDerecha = new System.Windows.Forms.SplitContainer();
            this.panelFiltro = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxCategorias = new System.Windows.Forms.ComboBox();
            this.tabControl = new PerseoTabControl();
            this.imageListAddTab = new System.Windows.Forms.ImageList(this.components);
            this.buttonCancelar = new System.Windows.Forms.Button();
            this.buttonGuardar = new System.Windows.Forms.Button();
            this.buttonAplicar = new System.Windows.Forms.Button();
            this.imageListAcciones = new System.Windows.Forms.ImageList(this.components);
            this.labelInfo = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.panelScroll.SuspendLayout();
            this.panelCategoria.SuspendLayout();
            this.panelEscena.SuspendLayout();
            this.panelBoton.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerDerecha)).BeginInit();
            this.splitContainerDerecha.Panel1.SuspendLayout();
            this.splitContainerDerecha.Panel2.SuspendLayout();
            this.splitContainerDerecha.SuspendLayout();
            this.panelFiltro.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            resources.ApplyResources(this.splitContainer, "splitContainer");
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            resources.ApplyResources(this.splitContainer.Panel1, "splitContainer.Panel1");
            this.splitContainer.Panel1.Controls.Add(this.panelScroll);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.splitContainerDerecha);
            // 
            // panelScroll
            // 
            this.panelScroll.Controls.Add(this.panelCategoria);
            this.panelScroll.Controls.Add(this.panelEscena);
            this.panelScroll.Controls.Add(this.panelBoton);
            resources.ApplyResources(this.panelScroll, "panelScroll");
            this.panelScroll.Name = "panelScroll";
            // 
            // panelCategoria
            // 
            resources.ApplyResources(this.panelCategoria, "panelCategoria");
            this.panelCategoria.BackColor = System.Drawing.SystemColors.Control;
            this.panelCategoria.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelCategoria.Controls.Add(this.buttonCategorias);
            this.panelCategoria.Controls.Add(this.label6);
            this.panelCategoria.Name = "panelCategoria";
            // 
            // buttonCategorias
            // 
            resources.ApplyResources(this.buttonCategorias, "buttonCategorias");
            this.buttonCategorias.Name = "buttonCategorias";
            this.buttonCategorias.UseVisualStyleBackColor = true;
            this.buttonCategorias.Click += new System.EventHandler(this.buttonCategorias_Click);
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // panelEscena
            // 
            resources.ApplyResources(this.panelEscena, "panelEscena");
            this.panelEscena.BackColor = System.Drawing.SystemColors.Control;
            this.panelEscena.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelEscena.Controls.Add(this.btnCategoriasEscena);
            this.panelEscena.Controls.Add(this.textBoxCategorias);
            this.panelEscena.Controls.Add(this.label1);
            this.panelEscena.Controls.Add(this.buttonCommandsEscena);
            this.panelEscena.Controls.Add(this.textBoxCommandsEscena);
            this.panelEscena.Controls.Add(this.buttonProximityScene);
            this.panelEscena.Controls.Add(this.buttonDelRow);
            this.panelEscena.Controls.Add(this.buttonAddRow);
            this.panelEscena.Controls.Add(this.buttonDelColumn);
            this.panelEscena.Controls.Add(this.buttonAddColumn);
            this.panelEscena.Controls.Add(this.labelNombreEscena);
            this.panelEscena.Controls.Add(this.labelFilas);
            this.panelEscena.Controls.Add(this.labelColumnas);
            this.panelEscena.Controls.Add(this.textBoxNombreEscena);
            this.panelEscena.Controls.Add(this.labelPanelEscena);
            this.panelEscena.Controls.Add(this.labelCommandsEscena);
            this.panelEscena.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.panelEscena.Name = "panelEscena";
            // 
            // btnCategoriasEscena
            // 
            resources.ApplyResources(this.btnCategoriasEscena, "btnCategoriasEscena");
            this.btnCategoriasEscena.Name = "btnCategoriasEscena";
            this.btnCategoriasEscena.UseVisualStyleBackColor = true;
            this.btnCategoriasEscena.Click += new System.EventHandler(this.btnCategoriasEscena_Click);
            // 
            // textBoxCategorias
            // 
            resources.ApplyResources(this.textBoxCategorias, "textBoxCategorias");
            this.textBoxCategorias.Cursor = System.Windows.Forms.Cursors.No;
            this.textBoxCategorias.Name = "textBoxCategorias";
            this.textBoxCategorias.ReadOnly = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // buttonCommandsEscena
            // 
            resources.ApplyResources(this.buttonCommandsEscena, "buttonCommandsEscena");
            this.buttonCommandsEscena.Name = "buttonCommandsEscena";
            this.buttonCommandsEscena.UseVisualStyleBackColor = true;
            this.buttonCommandsEscena.Click += new System.EventHandler(this.buttonCommandsEscena_Click);
            // 
            // textBoxCommandsEscena
            // 
            resources.ApplyResources(this.textBoxCommandsEscena, "textBoxCommandsEscena");
            this.textBoxCommandsEscena.Name = "textBoxCommandsEscena";
            this.textBoxCommandsEscena.ReadOnly = true;
            // 
            // buttonProximityScene
            // 
            resources.ApplyResources(this.buttonProximityScene, "buttonProximityScene");
            this.buttonProximityScene.ImageList = this.imageListProximity;
            this.buttonProximityScene.Name = "buttonProximityScene";
            this.buttonProximityScene.UseVisualStyleBackColor = true;
            this.buttonProximityScene.Click += new System.EventHandler(this.buttonProximity_Click);
            // 
            // imageListProximity
            // 
            this.imageListProximity.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListProximity.ImageStream")));
            this.imageListProximity.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListProximity.Images.SetKeyName(0, "enabled");
            this.imageListProximity.Images.SetKeyName(1, "disabled");
            // 
            // buttonDelRow
            // 
            resources.ApplyResources(this.buttonDelRow, "buttonDelRow");
            this.buttonDelRow.Name = "buttonDelRow";
            this.buttonDelRow.UseVisualStyleBackColor = true;
            this.buttonDelRow.Click += new System.EventHandler(this.buttonDelRow_Click);
            // 
            // buttonAddRow
            // 
            resources.ApplyResources(this.buttonAddRow, "buttonAddRow");
            this.buttonAddRow.Name = "buttonAddRow";
            this.buttonAddRow.UseVisualStyleBackColor = true;
            this.buttonAddRow.Click += new System.EventHandler(this.buttonAddRow_Click);
            // 
            // buttonDelColumn
            // 
            resources.ApplyResources(this.buttonDelColumn, "buttonDelColumn");
            this.buttonDelColumn.Name = "buttonDelColumn";
            this.buttonDelColumn.UseVisualStyleBackColor = true;
            this.buttonDelColumn.Click += new System.EventHandler(this.buttonDelColumn_Click);
            // 
            // buttonAddColumn
            // 
            resources.ApplyResources(this.buttonAddColumn, "buttonAddColumn");
            this.buttonAddColumn.Name = "buttonAddColumn";
            this.buttonAddColumn.UseVisualStyleBackColor = true;
            this.buttonAddColumn.Click += new System.EventHandler(this.buttonAddColumn_Click);
            // 
            // labelNombreEscena
            // 
            resources.ApplyResources(this.labelNombreEscena, "labelNombreEscena");
            this.labelNombreEscena.Name = "labelNombreEscena";
            // 
            // labelFilas
            // 
            resources.ApplyResources(this.labelFilas, "labelFilas");
            this.labelFilas.Name = "labelFilas";
            // 
            // labelColumnas
            // 
            resources.ApplyResources(this.labelColumnas, "labelColumnas");
            this.labelColumnas.Name = "labelColumnas";
            // 
            // textBoxNombreEscena
            // 
            resources.ApplyResources(this.textBoxNombreEscena, "textBoxNombreEscena");
            this.textBoxNombreEscena.Name = "textBoxNombreEscena";
            this.textBoxNombreEscena.TextChanged += new System.EventHandler(this.textBoxNombreEscena_TextChanged);
            // 
            // labelPanelEscena
            // 
            this.labelPanelEscena.BackColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(this.labelPanelEscena, "labelPanelEscena");
            this.labelPanelEscena.Name = "labelPanelEscena";
            // 
            // labelCommandsEscena
            // 
            resources.ApplyResources(this.labelCommandsEscena, "labelCommandsEscena");
            this.labelCommandsEscena.AutoSize = true;
            this.labelCommandsEscena.Name = "labelCommandsEscena";
            // 
            // panelBoton
            // 
            resources.ApplyResources(this.panelBoton, "panelBoton");
            this.panelBoton.BackColor = System.Drawing.SystemColors.Control;
            this.panelBoton.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelBoton.Controls.Add(this.buttonCommandsBoton);
            this.panelBoton.Controls.Add(this.textBoxCommandsBoton);
            this.panelBoton.Controls.Add(this.buttonProximityCell);
            this.panelBoton.Controls.Add(this.panelSep2);
            this.panelBoton.Controls.Add(this.panelSep0);
            this.panelBoton.Controls.Add(this.buttonFormato);
            this.panelBoton.Controls.Add(this.panelSep1);
            this.panelBoton.Controls.Add(this.buttonDivide);
            this.panelBoton.Controls.Add(this.buttonCombina);
            this.panelBoton.Controls.Add(this.buttonCambiarImgBoton);
            this.panelBoton.Controls.Add(this.checkBoxOculto);
            this.panelBoton.Controls.Add(this.buttonCambiarAcciones);
            this.panelBoton.Controls.Add(this.labelAcciones);
            this.panelBoton.Controls.Add(this.listViewAcciones);
            this.panelBoton.Controls.Add(this.checkBoxFlat);
            this.panelBoton.Controls.Add(this.labelNombreBoton);
            this.panelBoton.Controls.Add(this.textBoxNombreBoton);
            this.panelBoton.Controls.Add(this.labelPanelBoton);
            this.panelBoton.Controls.Add(this.labelCommandsBoton);
            this.panelBoton.Name = "panelBoton";
            this.panelBoton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.PanelBoton_MouseClick);
            // 
            // buttonCommandsBoton
            // 
            resources.ApplyResources(this.buttonCommandsBoton, "buttonCommandsBoton");
            this.buttonCommandsBoton.Name = "buttonCommandsBoton";
            this.buttonCommandsBoton.UseVisualStyleBackColor = true;
            this.buttonCommandsBoton.Click += new System.EventHandler(this.buttonCommandsBoton_Click);
            // 
            // textBoxCommandsBoton
            // 
            resources.ApplyResources(this.textBoxCommandsBoton, "textBoxCommandsBoton");
            this.textBoxCommandsBoton.Name = "textBoxCommandsBoton";
            this.textBoxCommandsBoton.ReadOnly = true;
            // 
            // buttonProximityCell
            // 
            resources.ApplyResources(this.buttonProximityCell, "buttonProximityCell");
            this.buttonProximityCell.ImageList = this.imageListProximity;
            this.buttonProximityCell.Name = "buttonProximityCell";
            this.buttonProximityCell.UseVisualStyleBackColor = true;
            this.buttonProximityCell.Click += new System.EventHandler(this.buttonProximity_Click);
            // 
            // panelSep2
            // 
            this.panelSep2.BackColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.panelSep2, "panelSep2");
            this.panelSep2.Name = "panelSep2";
            // 
            // panelSep0
            // 
            this.panelSep0.BackColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.panelSep0, "panelSep0");
            this.panelSep0.Name = "panelSep0";
            // 
            // buttonFormato
            // 
            resources.ApplyResources(this.buttonFormato, "buttonFormato");
            this.buttonFormato.Name = "buttonFormato";
            this.buttonFormato.UseVisualStyleBackColor = true;
            this.buttonFormato.Click += new System.EventHandler(this.buttonFormato_Click);
            // 
            // panelSep1
            // 
            this.panelSep1.BackColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.panelSep1, "panelSep1");
            this.panelSep1.Name = "panelSep1";
            // 
            // buttonDivide
            // 
            resources.ApplyResources(this.buttonDivide, "buttonDivide");
            this.buttonDivide.Name = "buttonDivide";
            this.buttonDivide.UseVisualStyleBackColor = true;
            this.buttonDivide.Click += new System.EventHandler(this.buttonDivide_Click);
            // 
            // buttonCombina
            // 
            resources.ApplyResources(this.buttonCombina, "buttonCombina");
            this.buttonCombina.Name = "buttonCombina";
            this.buttonCombina.UseVisualStyleBackColor = true;
            this.buttonCombina.Click += new System.EventHandler(this.buttonCombina_Click);
            // 
            // buttonCambiarImgBoton
            // 
            resources.ApplyResources(this.buttonCambiarImgBoton, "buttonCambiarImgBoton");
            this.buttonCambiarImgBoton.Name = "buttonCambiarImgBoton";
            this.buttonCambiarImgBoton.UseVisualStyleBackColor = true;
            this.buttonCambiarImgBoton.Click += new System.EventHandler(this.cambiarImgBoton_Click);
            // 
            // checkBoxOculto
            // 
            this.checkBoxOculto.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxOculto.FlatAppearance.CheckedBackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.checkBoxOculto, "checkBoxOculto");
            this.checkBoxOculto.Name = "checkBoxOculto";
            this.checkBoxOculto.UseVisualStyleBackColor = false;
            this.checkBoxOculto.CheckedChanged += new System.EventHandler(this.checkBoxVisible_CheckedChanged);
            this.checkBoxOculto.CheckStateChanged += new System.EventHandler(this.checkBoxOculto_CheckStateChanged);
            // 
            // buttonCambiarAcciones
            // 
            resources.ApplyResources(this.buttonCambiarAcciones, "buttonCambiarAcciones");
            this.buttonCambiarAcciones.Name = "buttonCambiarAcciones";
            this.buttonCambiarAcciones.UseVisualStyleBackColor = true;
            this.buttonCambiarAcciones.Click += new System.EventHandler(this.buttonCambiarAcciones_Click);
            // 
            // labelAcciones
            // 
            resources.ApplyResources(this.labelAcciones, "labelAcciones");
            this.labelAcciones.Name = "labelAcciones";
            // 
            // listViewAcciones
            // 
            resources.ApplyResources(this.listViewAcciones, "listViewAcciones");
            this.listViewAcciones.HideSelection = false;
            this.listViewAcciones.Name = "listViewAcciones";
            this.listViewAcciones.UseCompatibleStateImageBehavior = false;
            this.listViewAcciones.Click += new System.EventHandler(this.ListViewAcciones_Click);
            // 
            // checkBoxFlat
            // 
            this.checkBoxFlat.FlatAppearance.CheckedBackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.checkBoxFlat, "checkBoxFlat");
            this.checkBoxFlat.Name = "checkBoxFlat";
            this.checkBoxFlat.UseVisualStyleBackColor = true;
            this.checkBoxFlat.CheckedChanged += new System.EventHandler(this.checkBoxFlat_CheckedChanged);
            // 
            // labelNombreBoton
            // 
            resources.ApplyResources(this.labelNombreBoton, "labelNombreBoton");
            this.labelNombreBoton.Name = "labelNombreBoton";
            // 
            // textBoxNombreBoton
            // 
            resources.ApplyResources(this.textBoxNombreBoton, "textBoxNombreBoton");
            this.textBoxNombreBoton.Name = "textBoxNombreBoton";
            this.textBoxNombreBoton.TextChanged += new System.EventHandler(this.TextBoxNombreBoton_TextChanged);
            // 
            // labelPanelBoton
            // 
            this.labelPanelBoton.BackColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(this.labelPanelBoton, "labelPanelBoton");
            this.labelPanelBoton.Name = "labelPanelBoton";
            // 
            // labelCommandsBoton
            // 
            resources.ApplyResources(this.labelCommandsBoton, "labelCommandsBoton");
            this.labelCommandsBoton.AutoSize = true;
            this.labelCommandsBoton.Name = "labelCommandsBoton";
            // 
            // splitContainerDerecha
            // 
            resources.ApplyResources(this.splitContainerDerecha, "splitContainerDerecha");
            this.splitContainerDerecha.Name = "splitContainerDerecha";
            this.splitContainerDerecha.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            // 
            // splitContainerDerecha.Panel1
            // 
            this.splitContainerDerecha.Panel1.Controls.Add(this.panelFiltro);
            resources.ApplyResources(this.splitContainerDerecha.Panel1, "splitContainerDerecha.Panel1");
            this.splitContainerDerecha.Panel1MinSize = this.btnCategoriasEscena.Size.Height;
            this.splitContainerDerecha.Panel1.ClientSize = new System.Drawing.Size(this.btnCategoriasEscena.Size.Height, this.splitContainerDerecha.Panel1.ClientSize.Width);
            // 
            // splitContainerDerecha.Panel2
            // 
            this.splitContainerDerecha.Panel2.Controls.Add(this.tabControl);
            // 
            // panelFiltro
            // 
            this.panelFiltro.Controls.Add(this.label2);
            this.panelFiltro.Controls.Add(this.comboBoxCategorias);
            resources.ApplyResources(this.panelFiltro, "panelFiltro");
            this.panelFiltro.Name = "panelFiltro";
            this.Size = btnCategoriasEscena.Size;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // comboBoxCategorias
            // 
            resources.ApplyResources(this.comboBoxCategorias, "comboBoxCategorias");
            this.comboBoxCategorias.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCategorias.FormattingEnabled = true;
            this.comboBoxCategorias.Name = "comboBoxCategorias";
            this.comboBoxCategorias.SelectedIndexChanged += new System.EventHandler(this.comboBoxCategorias_SelectedIndexChanged);
            // 
            // tabControl
            // 
            this.tabControl.AllowDrop = true;
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.ImageList = this.imageListAddTab;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            this.tabControl.DragDrop += new System.Windows.Forms.DragEventHandler(this.tabControl_DragDrop);
            this.tabControl.DragEnter += new System.Windows.Forms.DragEventHandler(this.tabControl_DragEnter);
            this.tabControl.DragLeave += new System.EventHandler(this.tabControl_DragLeave);
            // 
            // imageListAddTab
            // 
            this.imageListAddTab.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListAddTab.ImageStream")));
            this.imageListAddTab.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListAddTab.Images.SetKeyName(0, "new");
            this.imageListAddTab.Images.SetKeyName(1, "close");
            this.imageListAddTab.Images.SetKeyName(2, "null");
            // 
            // buttonCancelar
            // 
            resources.ApplyResources(this.buttonCancelar, "buttonCancelar");
            this.buttonCancelar.Name = "buttonCancelar";
            this.buttonCancelar.UseVisualStyleBackColor = true;
            this.buttonCancelar.Click += new System.EventHandler(this.buttonCancelar_Click);
            // 
            // buttonGuardar
            // 
            resources.ApplyResources(this.buttonGuardar, "buttonGuardar");
            this.buttonGuardar.Name = "buttonGuardar";
            this.buttonGuardar.UseVisualStyleBackColor = true;
            this.buttonGuardar.Click += new System.EventHandler(this.buttonAceptar_Click);
            // 
            // buttonAplicar
            // 
            resources.ApplyResources(this.buttonAplicar, "buttonAplicar");
            this.buttonAplicar.Name = "buttonAplicar";
            this.buttonAplicar.UseVisualStyleBackColor = true;
            this.buttonAplicar.Click += new System.EventHandler(this.buttonAplicar_Click);
            // 
            // imageListAcciones
            // 
            this.imageListAcciones.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListAcciones.ImageStream")));
            this.imageListAcciones.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListAcciones.Images.SetKeyName(0, "IR");
            this.imageListAcciones.Images.SetKeyName(1, "RF");
            this.imageListAcciones.Images.SetKeyName(2, "WAIT");
            this.imageListAcciones.Images.SetKeyName(3, "DMX");
            this.imageListAcciones.Images.SetKeyName(4, "VLC");
            this.imageListAcciones.Images.SetKeyName(5, "SOUND");
            this.imageListAcciones.Images.SetKeyName(6, "JUMP");
            this.imageListAcciones.Images.SetKeyName(7, "TOYBOX");
            this.imageListAcciones.Images.SetKeyName(8, "DEVICE");
            this.imageListAcciones.Images.SetKeyName(9, "SPEECH");
            this.imageListAcciones.Images.SetKeyName(10, "SPEECHRECOGNITION");
            // 
            // labelInfo
            // 
            resources.ApplyResources(this.labelInfo, "labelInfo");
            this.labelInfo.AutoSize = true;
            this.labelInfo.Name = "labelInfo";
            // 
            // FormEdit
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.buttonAplicar);
            this.Controls.Add(this.buttonGuardar);
            this.Controls.Add(this.buttonCancelar);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.labelInfo);
            this.DoubleBuffered = true;
            this.KeyPreview = true;
            this.Name = "FormEdit";
            this.ShowInTaskbar = false;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FormEdit_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormEdit_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormEdit_KeyUp);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.panelScroll.ResumeLayout(false);
            this.panelCategoria.ResumeLayout(false);
            this.panelEscena.ResumeLayout(false);
            this.panelEscena.PerformLayout();
            this.panelBoton.ResumeLayout(false);
            this.panelBoton.PerformLayout();
            this.splitContainerDerecha.Panel1.ResumeLayout(false);
            this.splitContainerDerecha.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerDerecha)).EndInit();
            this.splitContainerDerecha.ResumeLayout(false);
            this.panelFiltro.ResumeLayout(false);
            this.panelFiltro.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// GetValue returns the standard 96 when the value is absent, as it is outside Windows.
        /// </summary>
        private static int currentDPI = (int)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Control Panel\Desktop\WindowMetrics", "AppliedDPI", 96);
        private Panel panelScroll;
        private SplitContainer splitContainer;
        private Label label1;
        private Button btnCategoriasEscena;
        /// <summary>
        /// Custom tab control whose remove and add hooks the constructor wires to this form.
        /// </summary>
        private PerseoTabControl tabControl;
        private Button buttonCancelar;
        /// <summary>
        /// Wired to buttonAceptar_Click: saves, stores the category and closes with OK.
        /// </summary>
        private Button buttonGuardar;
        private Panel panelEscena;
        private Label labelPanelEscena;
        private Label labelNombreEscena;
        private Label labelFilas;
        private Label labelColumnas;
        private TextBox textBoxNombreEscena;
        /// <summary>
        /// Cell editing panel; enabled only while at least one cell is selected.
        /// </summary>
        private Panel panelBoton;
        private Label labelPanelBoton;
        private Button buttonCambiarAcciones;
        private Label labelAcciones;
        private ListView listViewAcciones;
        private CheckBox checkBoxFlat;
        private Label labelNombreBoton;
        private TextBox textBoxNombreBoton;
        /// <summary>
        /// Enabled by every edit and disabled again after Aplicar saves.
        /// </summary>
        private Button buttonAplicar;
        private Panel panelSep2;
        /// <summary>
        /// Its CheckedChanged and CheckStateChanged both apply the hidden state to the selected
        /// cells.
        /// </summary>
        private CheckBox checkBoxOculto;
        /// <summary>
        /// Its keys are action families, used as image keys by llenarAcciones.
        /// </summary>
        private ImageList imageListAcciones;
        private Button buttonCambiarImgBoton;
        private Button buttonAddColumn;
        private Button buttonDelRow;
        private Button buttonAddRow;
        private Button buttonDelColumn;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Image 0 marks the "+" page and image 1 each scene page.
        /// </summary>
        private ImageList imageListAddTab;
        private Button buttonCombina;
        private Panel panelSep1;
        private Button buttonDivide;
        private Label labelInfo;
        private Button buttonFormato;
        private Button buttonProximityScene;
        private Button buttonProximityCell;
        /// <summary>
        /// Keyed "enabled" and "disabled" for the two proximity buttons.
        /// </summary>
        private ImageList imageListProximity;
        private Label labelCommandsEscena;
        private TextBox textBoxCommandsEscena;
        private Label labelCommandsBoton;
        private TextBox textBoxCommandsBoton;
        private Panel panelSep0;
        private Button buttonCommandsEscena;
        private Button buttonCommandsBoton;
        private SplitContainer splitContainerDerecha;
        private Panel panelFiltro;
        private Label label2;
        /// <summary>
        /// Lists perseo.User.Categorias; its selection decides lastCategoryId and so which tabs
        /// appear.
        /// </summary>
        private ComboBox comboBoxCategorias;
        private TextBox textBoxCategorias;
        private Panel panelCategoria;
        private Label label6;
        private Button buttonCategorias;
        #endregion

    }
}
