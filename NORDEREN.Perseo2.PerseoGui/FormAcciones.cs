/*
 * A modal dialog that edits the list of actions of one Celda. The caller sets celda, which fills a
 * one-column list view. The user then adds, edits, removes and reorders actions, and closes with
 * OK or Cancel. Every change is applied at once to both celda.Acciones and the list view. Actions
 * with Code -100 stay in Acciones but get no row, so AccionIndex turns a row number into a list
 * position before Acciones is touched. Adding and editing go through a FormEditAccion subclass
 * chosen by action type and shown modally.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using NORDEREN.Perseo2.libperseo;
using NORDEREN.libUtil;


namespace NORDEREN.Perseo2.PerseoGui
{
	/// <summary>
	/// Edits celda.Acciones in place, so changes are already applied when the dialog returns; OK
	/// and Cancel only set DialogResult.
	/// </summary>
	public class FormAcciones : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView listViewAcciones;
		private System.Windows.Forms.ImageList imageListAcciones;
		private System.Windows.Forms.Button buttonUp;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Button buttonRemove;
		private System.Windows.Forms.Button buttonEdit;
		private System.Windows.Forms.Button buttonDown;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.GroupBox groupBoxAdd;
		private System.Windows.Forms.ComboBox cbAddAccion;
	    private System.ComponentModel.IContainer components;
        private Button buttonDMX;
        private Button buttonDEVICE;
        private Button buttonVLC;
        private Button buttonWAIT;
        private Button buttonIR;
        private Button buttonSOUND;
        private Button buttonJUMP;
        private Button buttonTest;
        private Button buttonStop;
        private Button buttonSPEECH;
        private Button buttonSPEECHRECOGNITION;
        private ToolTip toolTip1;
        private ToolTip toolTip2;
        private ToolTip toolTip3;
        private ToolTip toolTip4;
        /// <summary>
        /// Backing field for celda; it must be set before any handler runs, since every handler
        /// dereferences it.
        /// </summary>
        private Celda _celda;

        /// <summary>
        /// Setting this appends one row per listed action, with the action's Name as text and
        /// Familia() as the image key into imageListAcciones. It does not clear existing rows, so
        /// setting it twice would list the actions twice.
        /// </summary>
        public Celda celda
        {
            set
            {
                _celda = value;
                // A null Acciones is replaced by an empty list so the add and edit handlers can
                // call Count, Add and the indexer on it.
                if (_celda.Acciones != null)
                {
                    foreach (var accion in _celda.Acciones)
                    {
                        // AccionIndex skips Code -100 actions the same way, keeping rows and
                        // positions in step.
                        if(accion.Code == -100) {
                            continue;
                        }
                        listViewAcciones.Items.Add(new System.Windows.Forms.ListViewItem(accion.Name, accion.Familia()));
                    }
                }
                else
                    _celda.Acciones = new List<Accion>();
            }
            get { return _celda; }
        }

		/// <summary>
		/// Fills the add combo with the action-type resource texts that buttonAdd_Click later
		/// compares against, then sizes the list view's single column.
		/// </summary>
		public FormAcciones()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// New accion
            cbAddAccion.Items.Add(Properties.Resources.AccionDEVICE);
            cbAddAccion.Items.Add(Properties.Resources.AccionIR);
			cbAddAccion.Items.Add(Properties.Resources.AccionWAIT);
			cbAddAccion.Items.Add(Properties.Resources.AccionDMX);
			cbAddAccion.Items.Add(Properties.Resources.AccionVLC);
            cbAddAccion.Items.Add(Properties.Resources.AccionSOUND);
            cbAddAccion.Items.Add(Properties.Resources.AccionJUMP);
            cbAddAccion.Items.Add(Properties.Resources.AccionSPEECH);
            // Preselecting the first entry (DEVICE) gives buttonAdd_Click a selected item from the
            // start.
            cbAddAccion.SelectedIndex = 0;

			// Actions
			listViewAcciones.View = System.Windows.Forms.View.Details;
			listViewAcciones.FullRowSelect=true;
			listViewAcciones.HeaderStyle=System.Windows.Forms.ColumnHeaderStyle.None;

			System.Windows.Forms.ColumnHeader ch = new System.Windows.Forms.ColumnHeader();
			// The column spans the client width less a vertical scrollbar, so names fit without a
			// horizontal scrollbar even when the list scrolls vertically.
			ch.Width = listViewAcciones.ClientSize.Width - System.Windows.Forms.SystemInformation.VerticalScrollBarWidth;
			listViewAcciones.Columns.Add(ch);

			// Buttons
			buttonUp.Text="";
			buttonDown.Text="";
			buttonRemove.Text="";
			buttonEdit.Text="";
		}

		/// <summary>
		/// Recomputes which of Up, Down, Edit and Remove apply to the first selected row. All are
		/// off with no selection, Up is off on row 0, and Down is off on the last row. Example:
		/// with 3 rows and row 2 selected, Edit, Remove and Up are enabled and Down is not.
		/// </summary>
		private void listViewAcciones_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			buttonUp.Enabled=buttonDown.Enabled=buttonEdit.Enabled=buttonRemove.Enabled=false;
			if(listViewAcciones.SelectedIndices.Count==0)
				return;
			int selectedIdx = listViewAcciones.SelectedIndices[0];
			buttonRemove.Enabled=buttonEdit.Enabled=true;
			if(selectedIdx!=0)
				buttonUp.Enabled=true;
			if(selectedIdx!=listViewAcciones.Items.Count-1)
				buttonDown.Enabled=true;
		}

		private void buttonRemove_Click(object sender, System.EventArgs e)
		{
			if(listViewAcciones.SelectedIndices.Count==0)
				return;

			// The row is read before either removal, while the selection still points at it; its
			// Acciones position differs from the row once Code -100 actions precede it.
			celda.Acciones.RemoveAt(AccionIndex(listViewAcciones.SelectedIndices[0]));
			listViewAcciones.Items.RemoveAt(listViewAcciones.SelectedIndices[0]);
		}

		private void buttonUp_Click(object sender, System.EventArgs e)
		{
			if(listViewAcciones.SelectedIndices.Count==0)
				return;
			int listIdx = listViewAcciones.SelectedIndices[0];
			if(listIdx==0)
				return;
			listViewAcciones.EnsureVisible(listIdx-1); // Esto lo que hace es que el de arriba se vea por si acaso estaba fuera de la zona visible. Hace scroll si no se ve.
			ListViewItem listTmp = listViewAcciones.Items[listIdx-1];
			// above and below are the Acciones positions of the two rows. With hidden actions
			// between them they need not be adjacent: codes [3, -100, 4] give rows 0 and 1 but
			// positions 0 and 2.
			int above = AccionIndex(listIdx-1), below = AccionIndex(listIdx);
			Accion accionTmp = celda.Acciones[above];
			listViewAcciones.Items.RemoveAt(listIdx-1);
			// Acciones swaps the same two actions as the list view, so row i stays the action
			// at AccionIndex(i).
			celda.Acciones[above] = celda.Acciones[below];
			listViewAcciones.Items.Insert(listIdx,listTmp);
			celda.Acciones[below] = accionTmp;
			// Reselecting the moved item at its new row raises SelectedIndexChanged, which resets
			// the arrow buttons for that position. Select() then returns focus to the list.
			listViewAcciones.SelectedIndices.Clear();
				listViewAcciones.SelectedIndices.Add(listIdx-1);
			listViewAcciones.Select();
		}

		/// <summary>
		/// Mirror of buttonUp_Click: the selected row swaps with the one below in both the list
		/// view and Acciones, and the selection follows it to listIdx+1.
		/// </summary>
		private void buttonDown_Click(object sender, System.EventArgs e)
		{
			if(listViewAcciones.SelectedIndices.Count==0)
				return;
			int listIdx = listViewAcciones.SelectedIndices[0];
			if(listIdx==listViewAcciones.Items.Count-1)
				return;
			listViewAcciones.EnsureVisible(listIdx);
			ListViewItem listTmp = listViewAcciones.Items[listIdx+1];
			int above = AccionIndex(listIdx), below = AccionIndex(listIdx+1);
			Accion accionTmp = celda.Acciones[below];
			listViewAcciones.Items.RemoveAt(listIdx+1);
			celda.Acciones[below] = celda.Acciones[above];
			listViewAcciones.Items.Insert(listIdx,listTmp);
			celda.Acciones[above] = accionTmp;
			listViewAcciones.SelectedIndices.Clear();
				listViewAcciones.SelectedIndices.Add(listIdx+1);
			listViewAcciones.Select();
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
        {
			// Setting DialogResult on a modal form closes it; the edits were already made to
			// celda.
			DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			// Matches the combo text against each type's resource string and passes the type name
			// that AddAccion switches on.
			object selItem = cbAddAccion.SelectedItem;
			if(selItem.ToString()==Properties.Resources.AccionIR)
				AddAccion("IR");
			else if (selItem.ToString()==Properties.Resources.AccionWAIT)
				AddAccion("WAIT");
			else if (selItem.ToString()==Properties.Resources.AccionDMX)
				AddAccion("DMX");
			else if (selItem.ToString()==Properties.Resources.AccionVLC)
				AddAccion("VLC");
            else if (selItem.ToString()==Properties.Resources.AccionSOUND)
                AddAccion("SOUND");
            else if (selItem.ToString()==Properties.Resources.AccionJUMP)
                AddAccion("JUMP");
            else if (selItem.ToString() == Properties.Resources.AccionDEVICE)
                AddAccion("DEVICE");
            else if (selItem.ToString() == Properties.Resources.AccionSPEECH)
                AddAccion("SPEECH");
            else if (selItem.ToString() == Properties.Resources.AccionSPEECHRECOGNITION)
                AddAccion("SPEECHRECOGNITION");
		}

        /// <summary>
        /// Builds a new Accion of the given type with its resource name, its code and a starting
        /// duration of 1000 for WAIT and 0 for the rest. The matching edit dialog fills it in, and
        /// it is appended to both Acciones and the list only if that dialog returns OK. Cancelling
        /// leaves the cell unchanged.
        /// </summary>
        private void AddAccion(string tipo)
        {
			if(celda.Acciones.Count == 1 && celda.Acciones[0].Duration == -1) { // Si la unica accion programada tiene duracion -1 no se puede hacer nada más sobre esta celda
				MessageBox.Show (String.Format(Properties.Resources.MsgBoxNoMasAcciones, celda.Acciones[0].Name), Properties.Resources.AppName,
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			Accion nueva;
			FormEditAccion dialogo;
			switch (tipo)
			{
				case "JUMP": 
					nueva = new Accion(Properties.Resources.AccionJUMP, Accion.CODE_JUMP, 0);
					dialogo = new FormEditAccionJump ();
					break;
				case "SOUND": 
					nueva = new Accion(Properties.Resources.AccionSOUND, Accion.CODE_SOUND, 0);
					dialogo = new FormEditAccionSound ();
					break;
				case "VLC": 
                    nueva = new Accion(Properties.Resources.AccionVLC, Accion.CODE_VLC, 0);
					// Only VLC actions start with StopSoundActions set.
					nueva.StopSoundActions = true;
					dialogo = new FormEditAccionMultimedia ();
					break;
				case "DMX":
					nueva = new Accion (Properties.Resources.AccionDMX, Accion.CODE_DMX, 0);
					dialogo = new FormEditAccionDMX ();
					break;
				case "IR": // AccionIR
					nueva = new Accion(Properties.Resources.AccionIR, Accion.CODE_IR, 0);
					dialogo = new FormEditAccionIR ();
					break;
				case "WAIT":
					nueva = new Accion(Properties.Resources.AccionWAIT, Accion.CODE_WAIT, 1000);
					dialogo = new FormEditAccionWait ();
					break;
                    case "DEVICE":
                    nueva = new Accion(Properties.Resources.AccionDEVICE, Accion.CODE_DEVICE, 0);
                    dialogo = new FormEditAccionDevice();
                    break;
                    case "SPEECH":
                    nueva = new Accion(Properties.Resources.AccionSPEECH, Accion.CODE_SPEECH, 0);
                    dialogo = new FormEditAccionSpeech(_celda.Name);
                    break;
                    case "SPEECHRECOGNITION":
                    nueva = new Accion(Properties.Resources.AccionSPEECHRECOGNITION, Accion.CODE_SPEECHRECOGNITION, 0);
                    dialogo = new src.gui.FormEditAccionSpeechRecognition();
                    break;
					// Any type string not matched by the cases above falls here.
					default: // AccionRF
					nueva = new Accion (Properties.Resources.AccionRF, 25, 0);
					dialogo = new FormEditAccionRF ();
					break;
			}

			dialogo.accion = nueva;
			// MantenerEnabled is true only when the new action would be the cell's first.
			dialogo.MantenerEnabled = (celda.Acciones.Count == 0);

            if (dialogo.ShowDialog() == DialogResult.OK)
			{
				// dialogo.accion is added rather than nueva, so the cell keeps whatever object the
				// dialog leaves there.
				celda.Acciones.Add(dialogo.accion);
                listViewAcciones.Items.Add(new ListViewItem(dialogo.accion.Name, dialogo.accion.Familia()));
                if (tipo == "VLC")
                {
                    // Only VLC additions refresh the cell thumbnail, and only after the action is
                    // already in Acciones.
                    Celda.AddCellThumbnail(celda);
                }
            }
        }

        /// <summary>
        /// Picks the edit dialog from the action's Familia(); any family not listed, DEVICE
        /// included, gets FormEditAccionDevice.
        /// </summary>
        private void buttonEdit_Click(object sender, System.EventArgs e)
		{
			if(listViewAcciones.SelectedIndices.Count==0)
				return;

			int row=listViewAcciones.SelectedIndices[0];
			// accionIdx is the action's place in Acciones, which also holds the unlisted ones.
			int accionIdx=AccionIndex(row);

			FormEditAccion dialogo;

            if (celda.Acciones[accionIdx].Familia() == "IR")
				dialogo=new FormEditAccionIR();
			else if(celda.Acciones[accionIdx].Familia() == "RF")
				dialogo=new FormEditAccionRF();
			else if (celda.Acciones[accionIdx].Familia() == "WAIT")
				dialogo = new FormEditAccionWait ();
			else if (celda.Acciones [accionIdx].Familia ().Equals("VLC"))
				dialogo = new FormEditAccionMultimedia ();
			else if (celda.Acciones [accionIdx].Familia ().Equals("DMX"))
				dialogo = new FormEditAccionDMX ();
			else if (celda.Acciones [accionIdx].Familia ().Equals("SOUND"))
				dialogo = new FormEditAccionSound ();
			else if (celda.Acciones [accionIdx].Familia ().Equals("JUMP"))
				dialogo = new FormEditAccionJump ();
            else if (celda.Acciones[accionIdx].Familia().Equals("SPEECH"))
                dialogo = new FormEditAccionSpeech(_celda.Name);
            else if (celda.Acciones [accionIdx].Familia().Equals("SPEECHRECOGNITION"))
                dialogo = new src.gui.FormEditAccionSpeechRecognition();
            else
				dialogo=new FormEditAccionDevice(); // AccionDEVICE

            dialogo.accion=celda.Acciones[accionIdx];
			// MantenerEnabled is true only when Acciones holds this one action, counting unlisted
			// ones too.
			dialogo.MantenerEnabled = (celda.Acciones.Count == 1);

            if (dialogo.ShowDialog() == DialogResult.OK)
			{
				// Replacing at accionIdx and at row keeps the action in the same place in both
				// lists. The row is rebuilt so a changed Name or Familia() shows.
				celda.Acciones.RemoveAt(accionIdx);
				celda.Acciones.Insert(accionIdx, dialogo.accion);
				listViewAcciones.Items.RemoveAt(row);
			    listViewAcciones.Items.Insert(row, new ListViewItem(dialogo.accion.Name, dialogo.accion.Familia()));
			}
		}

		/// <summary>
		/// The index in celda.Acciones of list row <paramref name="row"/>: actions with Code -100
		/// stay in Acciones but have no row.
		/// </summary>
		private int AccionIndex(int row)
		{
			// Walks Acciones from the start. It counts row down for each listed action, steps past
			// Code -100 ones, and returns the position where row drops below 0. Example: for codes
			// [5, -100, 7] and row 1, i=0 makes row 0, i=1 is skipped, i=2 makes row -1, and 2 is
			// returned.
			int i = -1;
			while (row >= 0)
				if (celda.Acciones[++i].Code != -100) row--;
			return i;
		}

		private void listViewAcciones_DoubleClick(object sender, System.EventArgs e)
		{
			// Double-clicking a selected row behaves like the Edit button.
			if(listViewAcciones.SelectedIndices.Count==0)
				return;

			buttonEdit_Click(sender, e);
		}

        private void FormAcciones_Load(object sender, EventArgs e)
        {
            if (listViewAcciones.Items.Count > 0) listViewAcciones.Items[0].Selected = true;  //para que nunca esten los botones desactivados

		    // Tooltips stand in for the text the constructor cleared from these four buttons.
		    toolTip1.SetToolTip(this.buttonUp, Properties.Resources.ToolTipGoUp);
			toolTip2.SetToolTip(this.buttonDown, Properties.Resources.ToolTipGoDown);
			toolTip3.SetToolTip(this.buttonRemove, Properties.Resources.ToolTipRemove);
			toolTip4.SetToolTip(this.buttonEdit, Properties.Resources.ToolTipEdit);
        }

	    private void buttonAddAction_Click(object sender, EventArgs e)
		{
			Button selButton = (Button)sender;
			// The type is the button's Name after its six-character "button" prefix: buttonWAIT
			// gives "WAIT". A name matching no case label in AddAccion reaches its default branch.
			string tipo = selButton.Name.Substring (6);
            AddAccion(tipo);
		}

		private void buttonTest_Click(object sender, EventArgs e)
        {
            // Plays the cell for 200 ms and stops it, all on the UI thread, which stays blocked
            // during the sleep; the wait cursor covers that pause.
            Cursor.Current = Cursors.WaitCursor;
			celda.Play();
			System.Threading.Thread.Sleep(200);
			celda.Stop();
			Cursor.Current = Cursors.Default;

		}

		private void buttonStop_Click(object sender, EventArgs e)
		{
			// Stops playback through the global Perseo instance, not through this cell.
			Perseo.Instance.User.Stop(true);
		}

		protected override void Dispose( bool disposing )
		{
			// Disposes the designer container, which owns the image list and the four tooltips.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Código generado por el Diseñador de Windows Forms
		/// <summary>
		/// Método necesario para admitir el Diseñador. No se puede modificar
		/// el contenido del método con el editor de código.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAcciones));
			this.listViewAcciones = new System.Windows.Forms.ListView();
			this.imageListAcciones = new System.Windows.Forms.ImageList(this.components);
			this.buttonAdd = new System.Windows.Forms.Button();
			this.buttonRemove = new System.Windows.Forms.Button();
			this.buttonEdit = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBoxAdd = new System.Windows.Forms.GroupBox();
			this.buttonSPEECHRECOGNITION = new System.Windows.Forms.Button();
			this.buttonSPEECH = new System.Windows.Forms.Button();
			this.buttonWAIT = new System.Windows.Forms.Button();
			this.buttonIR = new System.Windows.Forms.Button();
			this.buttonSOUND = new System.Windows.Forms.Button();
			this.buttonJUMP = new System.Windows.Forms.Button();
			this.buttonVLC = new System.Windows.Forms.Button();
			this.buttonDMX = new System.Windows.Forms.Button();
			this.buttonDEVICE = new System.Windows.Forms.Button();
			this.cbAddAccion = new System.Windows.Forms.ComboBox();
			this.buttonUp = new System.Windows.Forms.Button();
			this.buttonDown = new System.Windows.Forms.Button();
			this.buttonTest = new System.Windows.Forms.Button();
			this.buttonStop = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
			this.toolTip3 = new System.Windows.Forms.ToolTip(this.components);
			this.toolTip4 = new System.Windows.Forms.ToolTip(this.components);
			this.groupBoxAdd.SuspendLayout();
			this.SuspendLayout();
			// 
			// listViewAcciones
			// 
			resources.ApplyResources(this.listViewAcciones, "listViewAcciones");
			this.listViewAcciones.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.listViewAcciones.FullRowSelect = true;
			this.listViewAcciones.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listViewAcciones.HideSelection = false;
			this.listViewAcciones.LargeImageList = this.imageListAcciones;
			this.listViewAcciones.Name = "listViewAcciones";
			this.listViewAcciones.SmallImageList = this.imageListAcciones;
			this.listViewAcciones.UseCompatibleStateImageBehavior = false;
			this.listViewAcciones.View = System.Windows.Forms.View.Details;
			this.listViewAcciones.SelectedIndexChanged += new System.EventHandler(this.listViewAcciones_SelectedIndexChanged);
			this.listViewAcciones.DoubleClick += new System.EventHandler(this.listViewAcciones_DoubleClick);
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
			// buttonAdd
			// 
			resources.ApplyResources(this.buttonAdd, "buttonAdd");
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.UseVisualStyleBackColor = true;
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// buttonRemove
			// 
			resources.ApplyResources(this.buttonRemove, "buttonRemove");
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.UseVisualStyleBackColor = true;
			this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
			// 
			// buttonEdit
			// 
			resources.ApplyResources(this.buttonEdit, "buttonEdit");
			this.buttonEdit.Name = "buttonEdit";
			this.buttonEdit.UseVisualStyleBackColor = true;
			this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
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
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// groupBoxAdd
			// 
			this.groupBoxAdd.Controls.Add(this.buttonSPEECHRECOGNITION);
			this.groupBoxAdd.Controls.Add(this.buttonSPEECH);
			this.groupBoxAdd.Controls.Add(this.buttonWAIT);
			this.groupBoxAdd.Controls.Add(this.buttonIR);
			this.groupBoxAdd.Controls.Add(this.buttonSOUND);
			this.groupBoxAdd.Controls.Add(this.buttonJUMP);
			this.groupBoxAdd.Controls.Add(this.buttonVLC);
			this.groupBoxAdd.Controls.Add(this.buttonDMX);
			this.groupBoxAdd.Controls.Add(this.buttonDEVICE);
			resources.ApplyResources(this.groupBoxAdd, "groupBoxAdd");
			this.groupBoxAdd.Name = "groupBoxAdd";
			this.groupBoxAdd.TabStop = false;
			// 
			// buttonSPEECHRECOGNITION
			// 
			resources.ApplyResources(this.buttonSPEECHRECOGNITION, "buttonSPEECHRECOGNITION");
			this.buttonSPEECHRECOGNITION.Name = "buttonSPEECHRECOGNITION";
			this.buttonSPEECHRECOGNITION.UseVisualStyleBackColor = true;
			this.buttonSPEECHRECOGNITION.Click += new System.EventHandler(this.buttonAddAction_Click);
			// 
			// buttonSPEECH
			// 
			resources.ApplyResources(this.buttonSPEECH, "buttonSPEECH");
			this.buttonSPEECH.Name = "buttonSPEECH";
			this.buttonSPEECH.UseVisualStyleBackColor = true;
			this.buttonSPEECH.Click += new System.EventHandler(this.buttonAddAction_Click);
			// 
			// buttonWAIT
			// 
			resources.ApplyResources(this.buttonWAIT, "buttonWAIT");
			this.buttonWAIT.Name = "buttonWAIT";
			this.buttonWAIT.UseVisualStyleBackColor = true;
			this.buttonWAIT.Click += new System.EventHandler(this.buttonAddAction_Click);
			// 
			// buttonIR
			// 
			resources.ApplyResources(this.buttonIR, "buttonIR");
			this.buttonIR.Name = "buttonIR";
			this.buttonIR.UseVisualStyleBackColor = true;
			this.buttonIR.Click += new System.EventHandler(this.buttonAddAction_Click);
			// 
			// buttonSOUND
			// 
			resources.ApplyResources(this.buttonSOUND, "buttonSOUND");
			this.buttonSOUND.Name = "buttonSOUND";
			this.buttonSOUND.UseVisualStyleBackColor = true;
			this.buttonSOUND.Click += new System.EventHandler(this.buttonAddAction_Click);
			// 
			// buttonJUMP
			// 
			resources.ApplyResources(this.buttonJUMP, "buttonJUMP");
			this.buttonJUMP.Name = "buttonJUMP";
			this.buttonJUMP.UseVisualStyleBackColor = true;
			this.buttonJUMP.Click += new System.EventHandler(this.buttonAddAction_Click);
			// 
			// buttonVLC
			// 
			resources.ApplyResources(this.buttonVLC, "buttonVLC");
			this.buttonVLC.Name = "buttonVLC";
			this.buttonVLC.UseVisualStyleBackColor = true;
			this.buttonVLC.Click += new System.EventHandler(this.buttonAddAction_Click);
			// 
			// buttonDMX
			// 
			resources.ApplyResources(this.buttonDMX, "buttonDMX");
			this.buttonDMX.Name = "buttonDMX";
			this.buttonDMX.UseVisualStyleBackColor = true;
			this.buttonDMX.Click += new System.EventHandler(this.buttonAddAction_Click);
			// 
			// buttonDEVICE
			// 
			resources.ApplyResources(this.buttonDEVICE, "buttonDEVICE");
			this.buttonDEVICE.Name = "buttonDEVICE";
			this.buttonDEVICE.UseVisualStyleBackColor = true;
			this.buttonDEVICE.Click += new System.EventHandler(this.buttonAddAction_Click);
			// 
			// cbAddAccion
			// 
			this.cbAddAccion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbAddAccion.FormattingEnabled = true;
			resources.ApplyResources(this.cbAddAccion, "cbAddAccion");
			this.cbAddAccion.Name = "cbAddAccion";
			// 
			// buttonUp
			// 
			resources.ApplyResources(this.buttonUp, "buttonUp");
			this.buttonUp.AccessibleRole = System.Windows.Forms.AccessibleRole.TitleBar;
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
			// buttonTest
			// 
			resources.ApplyResources(this.buttonTest, "buttonTest");
			this.buttonTest.Name = "buttonTest";
			this.buttonTest.UseVisualStyleBackColor = true;
			this.buttonTest.Click += new System.EventHandler(this.buttonTest_Click);
			// 
			// buttonStop
			// 
			resources.ApplyResources(this.buttonStop, "buttonStop");
			this.buttonStop.Name = "buttonStop";
			this.buttonStop.UseVisualStyleBackColor = true;
			this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
			// 
			// toolTip2
			// 
			this.toolTip2.ShowAlways = true;
			// 
			// FormAcciones
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.buttonStop);
			this.Controls.Add(this.buttonTest);
			this.Controls.Add(this.cbAddAccion);
			this.Controls.Add(this.buttonAdd);
			this.Controls.Add(this.buttonUp);
			this.Controls.Add(this.buttonDown);
			this.Controls.Add(this.groupBoxAdd);
			this.Controls.Add(this.buttonRemove);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonEdit);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.listViewAcciones);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormAcciones";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.FormAcciones_Load);
			this.groupBoxAdd.ResumeLayout(false);
			this.ResumeLayout(false);

		}

        #endregion
    }
}
