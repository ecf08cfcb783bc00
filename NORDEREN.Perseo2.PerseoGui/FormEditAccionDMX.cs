/*
 * Edits one lighting action in a modal dialog. On Load, llenarDMX copies the inherited accion into
 * the controls: one of five mode radio buttons (manual, image, audio, rotate, intermittency), the
 * screen combo and the device combo. radioButtonsDMX_CheckedChanged is shared by all five mode
 * buttons; it enables only the active mode's controls, and in intermittency mode it reloads the
 * two colors and four times from accion. Between Load and OK those colors and times live in
 * private properties, which the color buttons and the FormEditAccionDMXTwoColors dialog update. On
 * OK a fresh Accion is built from the controls and stored back in accion, so the caller must set
 * accion before showing the form and read it after DialogResult.OK.
 */
using static NORDEREN.Perseo2.libMM.Media;
using NORDEREN.Perseo2.libperseo;
using NORDEREN.Perseo2.PerseoGui.Properties;
using NORDEREN.Perseo2.PerseoGui.src.gui;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NORDEREN.Perseo2.PerseoGui
{
    /// <summary>
    /// Edits one lighting action: loads the mode, screen and device from the inherited accion on
    /// Load, and on OK replaces accion with a new one built from the controls.
    /// </summary>
    public class FormEditAccionDMX : FormEditAccion
    {
        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Every control field is created in InitializeComponent, which the constructor calls, so
		/// the null-forgiving ! used on these fields holds once construction has finished.
		/// </summary>
		private Button? buttonOK;
		private Button? buttonCancel;
		private System.Windows.Forms.Label? labelAccion;
		private TextBox? textBoxName;
		private GroupBox? groupBoxColor;
		private RadioButton? radioButtonAuto;
		private Label? labelManualSeg;
		private Label? labelManualTrans;
		private NumericUpDown? numericUpDownDuration;
		private ComboBox? comboBoxAudio;
		private RadioButton? radioButtonAudio;
		private Button? buttonColor2;
		private RadioButton? radioButtonImagen;
		private RadioButton? radioButtonManual;
		private CheckBox? checkBoxSmooth;
		private Button? buttonColor;
		private GroupBox? groupBox1;
		private Label? labelMyRoom;
		private ComboBox? cbDispositivo;
		private Label? labelCanal;
		private Label? labelTODOS;
		private ComboBox? cmbScreen;
		private Label? lblScreen;
		private RadioButton? radioButtonIntermittency;
		private Button? buttonColor3;
		private Button? buttonColor6;
		private Button? buttonColor5;

		/// <summary>
		/// Only builds the controls; accion is read later, in the Load handler, which throws if the
		/// caller has not set it by then.
		/// </summary>
		public FormEditAccionDMX() : base()
        {
            InitializeComponent();
        }

		/// <summary>
		/// First alternating color, held between Load and OK; it is written together with
		/// buttonColor3.BackColor so the button always shows the value that will be saved.
		/// </summary>
		private ColorEx TransColor1
        {
            get;
            set;
        }

        /// <summary>
        /// The two alternating colors and their four times live here until OK, so the two-color
        /// dialog and the color buttons can change them without touching accion.
        /// </summary>
        private ColorEx TransColor2
        {
            get;
            set;
        }

        /// <summary>
        /// Wait and transition times for the two colors, kept in the same units as accion's fields;
        /// they are copied unchanged into the new action on OK.
        /// </summary>
        private decimal TimeWaitColor1
        {
            get;
            set;
        }

        private decimal TimeWaitColor2
        {
            get;
            set;
        }

        private decimal TimeTransColor1
        {
            get;
            set;
        }

        private decimal TimeTransColor2
        {
            get;
            set;
        }

        /// <summary>
        /// Wired to Load in InitializeComponent, so it runs once, before the form is first shown.
        /// </summary>
        private void FormEditAccion_Load(object? sender, EventArgs e)
        {
            textBoxName!.Text = accion!.Name;
            llenarDMX();
        }

        /// <summary>
        /// Fills every control from accion and selects the mode. The radio Checked changes made
        /// here raise radioButtonsDMX_CheckedChanged, so control states depend on the order of
        /// these steps.
        /// </summary>
        private void llenarDMX()
        {
                // A stored color with zero alpha is rebuilt opaque, because the three-argument
                // Color.FromArgb sets alpha to 255; otherwise the color button could show it as
                // transparent.
                if (accion!.ColorRGB.Alpha == 0)
                {
                    accion.ColorRGB = Color.FromArgb(
                        accion.ColorRGB.Color.R,
                        accion.ColorRGB.Color.G,
                        accion.ColorRGB.Color.B);
                }
                
                // Loaded whatever the mode, but the handler enables the check box only in image
                // mode.
                checkBoxSmooth!.Checked = accion.DMXAutoSmooth;
                
                // Item order is the audio mode index: DMXAudioMode is applied and saved as
                // SelectedIndex, so it must stay in 0..3 or the SelectedIndex setter throws.
                comboBoxAudio!.Items.Clear();
                comboBoxAudio.Items.Add(Properties.Resources.DMXAudioModeWhite);
                comboBoxAudio.Items.Add(Properties.Resources.DMXAudioModeVUMeter);
                comboBoxAudio.Items.Add(Properties.Resources.DMXAudioModeRandom);
                comboBoxAudio.Items.Add(Properties.Resources.DMXAudioModePeaks);

				// Duration is kept in milliseconds and shown in whole seconds with integer
				// division, e.g. 2500 shows as 2; the control's Maximum of 180 bounds the values
				// it accepts.
				numericUpDownDuration!.Value = accion.Duration / 1000;

                //Modo de pantalla
                cmbScreen!.Items.Clear();
                cmbScreen.DisplayMember = "Text";
                cmbScreen.ValueMember = "Value";

                // Value is cast to int so each entry holds a plain number; OK casts SelectedValue
                // back to MultimediaScreen.
                var lstScreen = new[] {
                        new { Text = Resources.ScreenPrimary, Value = ( int )MultimediaScreen.primary},
                        new { Text = Resources.ScreenSecondary, Value = ( int )MultimediaScreen.secondary },
                        new { Text = Resources.ScreenLeft, Value = ( int )MultimediaScreen.left },
                        new { Text = Resources.ScreenRight, Value = ( int )MultimediaScreen.right },
                        new { Text = Resources.ScreenAll, Value = ( int )MultimediaScreen.all }
                    };

				// DisplayMember and ValueMember are set first, so SelectedValue matches the int
				// Value field of each entry.
				cmbScreen.DataSource = lstScreen;
				// Any screen value not listed, PRIMARY included, falls back to PRIMARY.
				switch (accion.MediaScreen)
				{
					case MultimediaScreen.right:
						cmbScreen.SelectedValue = ( int )MultimediaScreen.right;
						break;
					case MultimediaScreen.secondary:
						cmbScreen.SelectedValue = ( int )MultimediaScreen.secondary;
						break;
					case MultimediaScreen.left:
						cmbScreen.SelectedValue = ( int )MultimediaScreen.left;
						break;
					case MultimediaScreen.all:
						cmbScreen.SelectedValue = ( int )MultimediaScreen.all;
						break;
					default:
						cmbScreen.SelectedValue = ( int )MultimediaScreen.primary;
						break;
				}

				// Flags are checked in a fixed order: image, audio, rotate, two colors, then
				// manual. OK sets only one of them on a new action.
				if (accion.DMXAuto)
                {
                    // Each Checked change raises radioButtonsDMX_CheckedChanged, which resets the
                    // enabled states and button colors before the lines below run.
                    radioButtonManual!.Checked = false;
                    // Clearing manual first raises the handler with no mode checked; checking
                    // image then raises it again with image checked.
                    radioButtonImagen!.Checked = true;
                    radioButtonAudio!.Checked = false;
                    radioButtonAuto!.Checked = false;
                    radioButtonIntermittency!.Checked = false;
                    buttonColor!.Enabled = buttonColor2!.Enabled = false;
                    labelManualSeg!.Enabled = labelManualTrans!.Enabled = numericUpDownDuration.Enabled = false;
                    // Matches what the handler already set for any non-manual mode.
                    buttonColor.BackColor = Color.LightGray;
                    checkBoxSmooth.Enabled = true;
                }
                else if (accion.DMXAudio)
                {
                    radioButtonManual!.Checked = false;
                    radioButtonImagen!.Checked = false;
                    radioButtonAudio!.Checked = true;
                    radioButtonAuto!.Checked = false;
                    radioButtonIntermittency!.Checked = false;
                    labelManualSeg!.Enabled = labelManualTrans!.Enabled = numericUpDownDuration.Enabled = false;
                    // Only this branch selects an audio entry, so after switching to audio from
                    // another mode nothing is selected and OK saves index 0.
                    comboBoxAudio.SelectedIndex = accion.DMXAudioMode;
                }                
                else if (accion.DMXRotate)
                {
                    radioButtonManual!.Checked = false;
                    radioButtonImagen!.Checked = false;
                    radioButtonAudio!.Checked = false;
                    radioButtonIntermittency!.Checked = false;
                    // Rotate has no controls of its own; OK saves it in its final else branch, the
                    // one left when the other four buttons are unchecked.
                    radioButtonAuto!.Checked = true;
                }
                else if (accion.DMXIntermittency)
                {
                    radioButtonManual!.Checked = false;
                    radioButtonImagen!.Checked = false;
                    radioButtonAudio!.Checked = false;
                    radioButtonAuto!.Checked = false;
                    // Checking this raises the handler, which may first fill accion with the
                    // default two colors and times.
                    radioButtonIntermittency!.Checked = true;
                    TimeWaitColor1 = accion.TimeWaitColor1;
                    TimeWaitColor2 = accion.TimeWaitColor2;
                    TimeTransColor1 = accion.TimeTransColor1;
                    TimeTransColor2 = accion.TimeTransColor2;
                    // The assignment's value is the Color just given to the button, so the button
                    // and the property hold the same color.
                    TransColor1 = buttonColor3!.BackColor = accion.TransColor1;
                    TransColor2 = buttonColor5!.BackColor = accion.TransColor2;
                }
                else
                {
                    // The designer already checks radioButtonManual and leaves the others
                    // unchecked, so these assignments change nothing and raise no CheckedChanged
                    // event. For that reason the lines below set the enabled states and the color
                    // themselves.
                    radioButtonManual!.Checked = true;
                    radioButtonImagen!.Checked = false;
                    radioButtonAudio!.Checked = false;
                    radioButtonAuto!.Checked = false;
                    radioButtonIntermittency!.Checked = false;
                    buttonColor!.Enabled = buttonColor2!.Enabled = true;
                    labelManualSeg!.Enabled = labelManualTrans!.Enabled = numericUpDownDuration.Enabled = true;
                    buttonColor.BackColor = accion.ColorRGB;
                    checkBoxSmooth.Enabled = false;
                }
                
                // Index 0 is reserved for the "all devices" entry; both OK and the selection below
                // depend on that position.
                cbDispositivo!.Items.Clear();
                cbDispositivo.Items.Add(Properties.Resources.DMXDeviceAll);
                
                // Names from both device lists share one combo after the "all" entry; unnamed
                // devices are left out, and selection by name takes the first item that matches.
                for (int i = 0; i < Perseo.Instance.User.DmxDevices.Count; i++)
                {
                    if (!string.IsNullOrEmpty(Perseo.Instance.User.DmxDevices[i].Name))
                    {
                        cbDispositivo.Items.Add(Perseo.Instance.User.DmxDevices[i].Name);
                    }
                }
                for (int i = 0; i < Perseo.Instance.User.LumineaDevices.Count; i++)
                {
                    if (!string.IsNullOrEmpty(Perseo.Instance.User.LumineaDevices[i].Name))
                    {
                        cbDispositivo.Items.Add(Perseo.Instance.User.LumineaDevices[i].Name);
                    }
                }

                labelTODOS!.Text = Properties.Resources.DMXDeviceAll;

                // DMXChannel 0 means all devices, 1 the device named by
                // DMX.getNameFromGeneralDevice, and -1 the stored device name; any other value
                // leaves no entry selected.
                if (accion.DMXChannel == DMX.TODOS)
                {
                    cbDispositivo.SelectedIndex = 0;
                }
                else if (accion.DMXChannel == 1)
                {
                    // A null name falls back to "all". A returned name that is not in the list
                    // leaves the combo without a selection.
                    string? dmxDevice = DMX.getNameFromGeneralDevice();
                    if (dmxDevice != null)
                    {
                        cbDispositivo.SelectedItem = dmxDevice;
                    }
                    else
                    {
                        cbDispositivo.SelectedIndex = 0;
                    }
                }
                else if (accion.DMXChannel == DMX.DEVICE)
                {
                    // If the stored name is null, or matches no listed device (for example an
                    // unnamed one), nothing is selected and OK takes its catch path.
                    cbDispositivo.SelectedItem = accion.DMXDevice;
                }

                // Without the license the device combo is hidden and the labels are shown instead;
                // whatever entry it holds is still saved on OK.
                if (!Perseo.Instance.License.hasDMXChannels())
                {
                    // The labels stand in for the hidden combo.
                    cbDispositivo.Visible = false;
                    labelCanal!.Visible = true;
                    labelMyRoom!.Visible = true;
                }
		}

        /// <summary>
        /// buttonColor and buttonColor2 both raise this handler, so both edit the manual color.
        /// </summary>
        private void buttonColor_Click(object? sender, EventArgs e)
        {
			// Starts from the button's current color. The manual color is kept only in
			// buttonColor.BackColor until OK copies it into ColorRGB.
			ColorDialog colorDialog = new ColorDialog();
			colorDialog.Color = buttonColor!.BackColor;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
				buttonColor!.BackColor = colorDialog.Color;
            }
        }

        private void buttonColor2_Click(object? sender, EventArgs e)
        {
			ColorDialog colorDialog = new ColorDialog();
			colorDialog.Color = buttonColor!.BackColor;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
				buttonColor3!.BackColor = colorDialog.Color;
            }
        }

		/// <summary>
		/// Edits the first alternating color. The chained assignment stores the dialog's Color in
		/// the ColorEx property through an implicit conversion and shows it on the button.
		/// </summary>
		private void buttonColor3_Click(object? sender, EventArgs e)
        {
			ColorDialog colorDialog = new ColorDialog();
			colorDialog.Color = buttonColor3!.BackColor;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                buttonColor3!.BackColor = TransColor1 = colorDialog.Color;
            }
        }

		/// <summary>
		/// Same as buttonColor3_Click, for the second alternating color and buttonColor5.
		/// </summary>
		private void buttonColor5_Click(object? sender, EventArgs e)
        {
			ColorDialog colorDialog = new ColorDialog();
			colorDialog.Color = buttonColor5!.BackColor;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                buttonColor5!.BackColor = TransColor2 = colorDialog.Color;
            }
        }

		/// <summary>
		/// On Cancel the two colors and four times stay as they were.
		/// </summary>
		private void buttonColor6_Click(object? sender, EventArgs e)
        {
			using FormEditAccionDMXTwoColors form = new FormEditAccionDMXTwoColors(TransColor1, TransColor2, TimeWaitColor1, TimeWaitColor2, TimeTransColor1, TimeTransColor2);
            // The dialog opens with the current working values and returns all six; on OK they
            // replace the properties, and the two color buttons are updated to match.
            if (form.ShowDialog() == DialogResult.OK)
            {
                TimeWaitColor1 = form.TimeWaitColor1;
                TimeWaitColor2 = form.TimeWaitColor2;
                TimeTransColor1 = form.TimeTransColor1;
                TimeTransColor2 = form.TimeTransColor2;
				TransColor1 = buttonColor3!.BackColor = form.TransColor1;
                TransColor2 = buttonColor5!.BackColor = form.TransColor2;
            }
        }

		/// <summary>
		/// Each user switch raises this twice, once for the button that is cleared and once for the
		/// one that is checked. Every run recomputes all states from the current Checked values, so
		/// the order of the two calls does not matter.
		/// </summary>
		private void radioButtonsDMX_CheckedChanged(object? sender, EventArgs e)
        {
            // Each group of controls is enabled only while its own mode is checked.
            buttonColor!.Enabled = buttonColor2!.Enabled = labelManualSeg!.Enabled = labelManualTrans!.Enabled = numericUpDownDuration!.Enabled = radioButtonManual!.Checked;
            // The screen combo and its label apply only to image mode.
            checkBoxSmooth!.Enabled = cmbScreen!.Enabled = lblScreen!.Enabled = radioButtonImagen!.Checked;
            comboBoxAudio!.Enabled = radioButtonAudio!.Checked;
            buttonColor3!.Enabled = buttonColor5!.Enabled = buttonColor6!.Enabled = radioButtonIntermittency!.Checked;

            if (radioButtonManual!.Checked)
            {
                // Manual mode always shows the stored action color, so a color picked before
                // switching modes is not kept.
                buttonColor!.BackColor = accion!.ColorRGB;
            }
            else
            {
                buttonColor!.BackColor = Color.LightGray;
            }
            // This reloads from accion each time the mode is checked. Color or time edits made
            // earlier in the session are therefore lost if the user leaves intermittency mode and
            // comes back.
            if (radioButtonIntermittency!.Checked)
            {
                // An empty ColorHtml means no two-color setup is stored; defaults are written into
                // accion itself, so they stay on the loaded action even if the dialog is
                // cancelled.
                if (accion!.TransColor1.ColorHtml == "")
                {
                    // Defaults: black then white, each held for 1000 with no transition time.
                    accion.TransColor1 = Color.Black;
                    accion.TransColor2 = Color.White;
                    accion.TimeWaitColor1 = 1000;
                    accion.TimeWaitColor2 = 1000;
                    accion.TimeTransColor1 = 0;
                    accion.TimeTransColor2 = 0;
                }
                // These overwrite any values picked since Load with the ones stored on accion.
                TimeWaitColor1 = accion.TimeWaitColor1;
                TimeWaitColor2 = accion.TimeWaitColor2;
                TimeTransColor1 = accion.TimeTransColor1;
                TimeTransColor2 = accion.TimeTransColor2;
                TransColor1 = buttonColor3!.BackColor = accion.TransColor1;
                TransColor2 = buttonColor5!.BackColor = accion.TransColor2;
            }
            else
            {
                // Outside intermittency mode the buttons only show gray; the working properties
                // keep their values.
                buttonColor3!.BackColor = Color.LightGray;
				buttonColor5!.BackColor = Color.LightGray;
            }
		}

        /// <summary>
        /// Wired to buttonOK.Click. The button has no DialogResult of its own, so this handler
        /// alone closes the form with OK.
        /// </summary>
        private void buttonOK_Click(object? sender, EventArgs e)
        {
			// A new action is built, so only the chosen mode's fields are set, and settings of the
			// other modes are not carried over from the loaded action.
			Accion accion = new Accion();
			// Marks the new action as a lighting action; the name is taken from the text box as
			// typed, including an empty one.
			accion.Code = Accion.CODE_DMX;
			accion.Name = textBoxName!.Text;

            if (radioButtonManual!.Checked)
            {
                accion.DMXAuto = false;
				// The button color becomes a ColorEx through an implicit conversion; the duration
				// below is the only other manual setting saved.
				accion.ColorRGB = buttonColor!.BackColor;
                // Seconds go back to milliseconds, e.g. 3 becomes 3000.
                accion.Duration = ( int )(numericUpDownDuration!.Value * 1000);
            }
            else if (radioButtonImagen!.Checked)
            {
                accion.DMXAuto = true;
				// Image mode always saves saturation on; only the smoothing flag and the screen
				// come from controls.
				accion.DMXAutoSaturate = true;
                accion.DMXAutoSmooth = checkBoxSmooth!.Checked;
				// The unboxed int from the screen entry is cast back to the enum, which works
				// because the data source holds ints.
				accion.MediaScreen = (MultimediaScreen)cmbScreen!.SelectedValue;
            }
            else if (radioButtonAudio!.Checked)
            {
                accion.DMXAudio = true;
                // With nothing selected the first audio mode, index 0, is saved.
                accion.DMXAudioMode = comboBoxAudio!.SelectedIndex != -1 ? comboBoxAudio.SelectedIndex : 0;
            }
			else if (radioButtonIntermittency!.Checked)
			{
				// Values come from the working properties, not from accion, so edits made with the
				// color buttons and the two-color dialog are kept.
				accion.DMXIntermittency = true;
				accion.TimeWaitColor1 = TimeWaitColor1;
				accion.TimeWaitColor2 = TimeWaitColor2;
                accion.TimeTransColor1 = TimeTransColor1;
                accion.TimeTransColor2 = TimeTransColor2;
                accion.TransColor1 = TransColor1;
                accion.TransColor2 = TransColor2;
            }
            else
            {
                // Reached only when radioButtonAuto is checked, because the other four buttons
                // were tested above.
                accion.DMXRotate = true;
            }
            
            // Index 0 is always the "all devices" entry added first in llenarDMX.
            if (cbDispositivo!.SelectedIndex == 0)
            {
                // The device name is cleared because "all" targets no single device.
                accion.DMXChannel = DMX.TODOS;                    
                accion.DMXDevice = null;
            }
            else
            {
                // If no entry is selected, SelectedIndex is -1 and SelectedItem is null, so
                // ToString throws and the catch saves channel 1 with no device name.
                try
                {
					// The channel is set before the line that may throw, and the catch then
					// overwrites it.
					accion.DMXChannel = DMX.DEVICE;
					accion.DMXDevice = cbDispositivo.SelectedItem!.ToString();
				}
                catch
                {
					accion.DMXChannel = 1;
					accion.DMXDevice = null;
				}                
            }
            
			// The caller reads the new action from accion after DialogResult OK, and setting
			// DialogResult closes the modal form.
			this.accion = accion;
            DialogResult = DialogResult.OK;
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The standard designer dispose pattern: components is disposed only on an explicit
            // Dispose, never from a finalizer.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
		}
        
		/// <summary>
		/// Creates the controls, applies their localized text and layout from the form's resources,
		/// and wires the events. buttonColor2 shares buttonColor_Click, and all five mode radios
		/// share radioButtonsDMX_CheckedChanged. The designer defaults that Load relies on are set
		/// here: manual mode checked, gray two-color buttons, and a duration maximum of 180.
		/// CancelButton maps Escape to buttonCancel, which closes with DialogResult.Cancel and
		/// leaves accion as it was.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEditAccionDMX));
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelAccion = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.groupBoxColor = new System.Windows.Forms.GroupBox();
            this.buttonColor6 = new System.Windows.Forms.Button();
            this.buttonColor5 = new System.Windows.Forms.Button();
            this.radioButtonIntermittency = new System.Windows.Forms.RadioButton();
            this.buttonColor3 = new System.Windows.Forms.Button();
            this.cmbScreen = new System.Windows.Forms.ComboBox();
            this.lblScreen = new System.Windows.Forms.Label();
            this.radioButtonAuto = new System.Windows.Forms.RadioButton();
            this.labelManualSeg = new System.Windows.Forms.Label();
            this.labelManualTrans = new System.Windows.Forms.Label();
            this.numericUpDownDuration = new System.Windows.Forms.NumericUpDown();
            this.comboBoxAudio = new System.Windows.Forms.ComboBox();
            this.radioButtonAudio = new System.Windows.Forms.RadioButton();
            this.buttonColor2 = new System.Windows.Forms.Button();
            this.radioButtonImagen = new System.Windows.Forms.RadioButton();
            this.radioButtonManual = new System.Windows.Forms.RadioButton();
            this.checkBoxSmooth = new System.Windows.Forms.CheckBox();
            this.buttonColor = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelMyRoom = new System.Windows.Forms.Label();
            this.cbDispositivo = new System.Windows.Forms.ComboBox();
            this.labelCanal = new System.Windows.Forms.Label();
            this.labelTODOS = new System.Windows.Forms.Label();
            this.groupBoxColor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDuration)).BeginInit();
            this.groupBox1.SuspendLayout();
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
            // groupBoxColor
            //
            resources.ApplyResources(this.groupBoxColor, "groupBoxColor");
            this.groupBoxColor.Controls.Add(this.buttonColor6);
            this.groupBoxColor.Controls.Add(this.buttonColor5);
            this.groupBoxColor.Controls.Add(this.radioButtonIntermittency);
            this.groupBoxColor.Controls.Add(this.buttonColor3);
            this.groupBoxColor.Controls.Add(this.cmbScreen);
            this.groupBoxColor.Controls.Add(this.lblScreen);
            this.groupBoxColor.Controls.Add(this.radioButtonAuto);
            this.groupBoxColor.Controls.Add(this.labelManualSeg);
            this.groupBoxColor.Controls.Add(this.labelManualTrans);
            this.groupBoxColor.Controls.Add(this.numericUpDownDuration);
            this.groupBoxColor.Controls.Add(this.comboBoxAudio);
            this.groupBoxColor.Controls.Add(this.radioButtonAudio);
            this.groupBoxColor.Controls.Add(this.buttonColor2);
            this.groupBoxColor.Controls.Add(this.radioButtonImagen);
            this.groupBoxColor.Controls.Add(this.radioButtonManual);
            this.groupBoxColor.Controls.Add(this.checkBoxSmooth);
            this.groupBoxColor.Controls.Add(this.buttonColor);
            this.groupBoxColor.Name = "groupBoxColor";
            this.groupBoxColor.TabStop = false;

            //
            // buttonColor6
            //
            resources.ApplyResources(this.buttonColor6, "buttonColor6");
            this.buttonColor6.Name = "buttonColor6";
            this.buttonColor6.UseVisualStyleBackColor = true;
            this.buttonColor6.Click += new System.EventHandler(this.buttonColor6_Click);

            //
            // buttonColor5
            //
            resources.ApplyResources(this.buttonColor5, "buttonColor5");
            this.buttonColor5.BackColor = System.Drawing.Color.LightGray;
            this.buttonColor5.Name = "buttonColor5";
            this.buttonColor5.UseVisualStyleBackColor = false;
            this.buttonColor5.Click += new System.EventHandler(this.buttonColor5_Click);

            //
            // radioButtonIntermittency
            //
            resources.ApplyResources(this.radioButtonIntermittency, "radioButtonIntermittency");
            this.radioButtonIntermittency.Name = "radioButtonIntermittency";
            this.radioButtonIntermittency.UseVisualStyleBackColor = true;
            this.radioButtonIntermittency.CheckedChanged += new System.EventHandler(this.radioButtonsDMX_CheckedChanged);

            //
            // buttonColor3
            //
            resources.ApplyResources(this.buttonColor3, "buttonColor3");
            this.buttonColor3.BackColor = System.Drawing.Color.LightGray;
            this.buttonColor3.Name = "buttonColor3";
            this.buttonColor3.UseVisualStyleBackColor = false;
            this.buttonColor3.Click += new System.EventHandler(this.buttonColor3_Click);

            //
            // cmbScreen
            //
            resources.ApplyResources(this.cmbScreen, "cmbScreen");
            this.cmbScreen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbScreen.FormattingEnabled = true;
            this.cmbScreen.Name = "cmbScreen";

            //
            // lblScreen
            //
            resources.ApplyResources(this.lblScreen, "lblScreen");
            this.lblScreen.Name = "lblScreen";

            //
            // radioButtonAuto
            //
            resources.ApplyResources(this.radioButtonAuto, "radioButtonAuto");
            this.radioButtonAuto.Name = "radioButtonAuto";
            this.radioButtonAuto.UseVisualStyleBackColor = true;
            this.radioButtonAuto.CheckedChanged += new System.EventHandler(this.radioButtonsDMX_CheckedChanged);

            //
            // labelManualSeg
            //
            resources.ApplyResources(this.labelManualSeg, "labelManualSeg");
            this.labelManualSeg.Name = "labelManualSeg";

            //
            // labelManualTrans
            //
            resources.ApplyResources(this.labelManualTrans, "labelManualTrans");
            this.labelManualTrans.Name = "labelManualTrans";

            //
            // numericUpDownDuration
            //
            resources.ApplyResources(this.numericUpDownDuration, "numericUpDownDuration");
            this.numericUpDownDuration.Maximum = new decimal(new int[] {
            180, 0, 0, 0});
            this.numericUpDownDuration.Name = "numericUpDownDuration";

            //
            // comboBoxAudio
            //
            resources.ApplyResources(this.comboBoxAudio, "comboBoxAudio");
            this.comboBoxAudio.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAudio.FormattingEnabled = true;
            this.comboBoxAudio.Name = "comboBoxAudio";

            //
            // radioButtonAudio
            //
            resources.ApplyResources(this.radioButtonAudio, "radioButtonAudio");
            this.radioButtonAudio.Name = "radioButtonAudio";
            this.radioButtonAudio.UseVisualStyleBackColor = true;
            this.radioButtonAudio.CheckedChanged += new System.EventHandler(this.radioButtonsDMX_CheckedChanged);

            //
            // buttonColor2
            //
            resources.ApplyResources(this.buttonColor2, "buttonColor2");
            this.buttonColor2.Name = "buttonColor2";
            this.buttonColor2.UseVisualStyleBackColor = true;
            this.buttonColor2.Click += new System.EventHandler(this.buttonColor_Click);

            //
            // radioButtonImagen
            //
            resources.ApplyResources(this.radioButtonImagen, "radioButtonImagen");
            this.radioButtonImagen.Name = "radioButtonImagen";
            this.radioButtonImagen.UseVisualStyleBackColor = true;
            this.radioButtonImagen.CheckedChanged += new System.EventHandler(this.radioButtonsDMX_CheckedChanged);

            //
            // radioButtonManual
            //
            resources.ApplyResources(this.radioButtonManual, "radioButtonManual");
            this.radioButtonManual.Checked = true;
            this.radioButtonManual.Name = "radioButtonManual";
            this.radioButtonManual.TabStop = true;
            this.radioButtonManual.UseVisualStyleBackColor = true;
            this.radioButtonManual.CheckedChanged += new System.EventHandler(this.radioButtonsDMX_CheckedChanged);

            //
            // checkBoxSmooth
            //
            resources.ApplyResources(this.checkBoxSmooth, "checkBoxSmooth");
            this.checkBoxSmooth.Name = "checkBoxSmooth";
            this.checkBoxSmooth.UseVisualStyleBackColor = true;

            //
            // buttonColor
            //
            resources.ApplyResources(this.buttonColor, "buttonColor");
            this.buttonColor.BackColor = System.Drawing.Color.White;
            this.buttonColor.Name = "buttonColor";
            this.buttonColor.UseVisualStyleBackColor = false;
            this.buttonColor.Click += new System.EventHandler(this.buttonColor_Click);

            //
            // groupBox1
            //
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.labelMyRoom);
            this.groupBox1.Controls.Add(this.cbDispositivo);
            this.groupBox1.Controls.Add(this.labelCanal);
            this.groupBox1.Controls.Add(this.labelTODOS);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;

            //
            // labelMyRoom
            //
            resources.ApplyResources(this.labelMyRoom, "labelMyRoom");
            this.labelMyRoom.Name = "labelMyRoom";

            //
            // cbDispositivo
            //
            this.cbDispositivo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDispositivo.FormattingEnabled = true;
            resources.ApplyResources(this.cbDispositivo, "cbDispositivo");
            this.cbDispositivo.Name = "cbDispositivo";

            //
            // labelCanal
            //
            resources.ApplyResources(this.labelCanal, "labelCanal");
            this.labelCanal.Name = "labelCanal";

            //
            // labelTODOS
            //
            resources.ApplyResources(this.labelTODOS, "labelTODOS");
            this.labelTODOS.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelTODOS.Name = "labelTODOS";

            //
            // FormEditAccionDMX
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.groupBoxColor);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelAccion);
            this.Controls.Add(this.textBoxName);
            this.Name = "FormEditAccionDMX";
            this.Load += new System.EventHandler(this.FormEditAccion_Load);
            this.groupBoxColor.ResumeLayout(false);
            this.groupBoxColor.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDuration)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
