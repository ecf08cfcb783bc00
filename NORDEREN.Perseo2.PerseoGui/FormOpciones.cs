/*
 * Runs the options dialog. The constructor fills the combo boxes with fixed choices, installed
 * voices and capture devices. Load then selects the stored values from Properties.Settings, Lang
 * and Perseo.Instance.User, and copies the user's device lists so the device sub-dialogs edit only
 * these copies. ButtonOK_Click writes every control back into the settings, the current language
 * and the user, then saves both. The change handlers for the screen and language combos are
 * attached only after Load sets their starting selections, so loading values does not fire them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NORDEREN.Perseo2.libperseo;

namespace NORDEREN.Perseo2.PerseoGui
{
	public partial class FormOpciones : Form
    {
        #region Dispositivos
        // teclas DMX o RF temporales -> al guardar actualizaremos la configuración del usuario
        private List<Device> DmxDevices;
        /// <summary>
        /// Load fills this as a new list holding the same Device objects as the user's list, unlike
        /// DmxDevices, whose elements are copied with Device.CopyFrom.
        /// </summary>
        private List<Device> RfDevices;
		//Comandos desde el panel gestual:
		//lista temporal
		private List<LumineaDevice> lumineaDevices;
		#endregion Dispositivos

        /// <summary>
        /// Runs in parallel with comboBoxSpeechRecognizeLanguages. Index 0 is null and pairs with
        /// the combo's first item, which comes from the resources. For example, recognizers for
        /// en-US and es-ES give [null, "en-US", "es-ES"].
        /// </summary>
        private List<string> languagesCodes = new List<string>();

		public FormOpciones()
		{
            InitializeComponent();

            tabControl.DrawItem += tabControl_DrawItem;

            // This entry stays at index 0, and Load appends the Lang.Availaible values after it,
            // so in ButtonOK_Click a combo index i > 0 maps to key i - 1.
            comboBoxIdioma.Items.Add(Properties.Resources.DefaultLang);
            // These strings are matched against MaxScreens.ToString() in Load and parsed back with
            // Int32.Parse in ButtonOK_Click.
            comboBoxAvailable.Items.Add("1");
            comboBoxAvailable.Items.Add("2");
            comboBoxPrimary.Items.Add(Properties.Resources.ScreenLeft);
            comboBoxPrimary.Items.Add(Properties.Resources.ScreenRight);

            using (var speaker = new System.Speech.Synthesis.SpeechSynthesizer())
            {
                foreach (var voice in speaker.GetInstalledVoices())
                {
                    comboBoxVoices.Items.Add(voice.VoiceInfo.Name);
                }
                // Preselects the first installed voice; Load replaces it with the stored TTSVoice
                // when that name is in the list.
                comboBoxVoices.SelectedIndex = 0;
            }

            foreach (var deviceName in AudioDMX.WaveInDevices())
            {
                comboBoxMicro.Items.Add(deviceName);
            }

            // The chained assignment enables both screen combos and their labels only when more
            // than one screen is attached.
            bool multimonitorAvalaible = comboBoxAvailable.Enabled = comboBoxPrimary.Enabled = Screen.AllScreens.Length > 1;
            labelPrimary.Enabled = multimonitorAvalaible;
            labelAvalScreens.Enabled = multimonitorAvalaible;

            // With a license that lacks two screens, the guard handler reverts any choice of a
            // second screen.
            if (!Perseo.Instance.License.hasTwoScreens())
            {
                comboBoxAvailable.SelectedIndexChanged += ComboBoxAvailable_SelectedIndexChanged;
            }
        }

        /// <summary>
        /// DrawMode is OwnerDrawFixed, so the control paints no tab captions itself. The selected
        /// tab gets an RGB(0,152,195) fill with white text; other tabs get the default background
        /// and ForeColor. Text is centred in the tab rectangle using tabPage1's font.
        /// </summary>
        private void tabControl_DrawItem(object sender, DrawItemEventArgs e)
        {
            Graphics g = e.Graphics;
            Brush _textBrush;

            TabPage _tabPage = tabControl.TabPages[e.Index];
            Rectangle _tabBounds = tabControl.GetTabRect(e.Index);

            if (e.State == DrawItemState.Selected)
            {
                _textBrush = new SolidBrush(Color.White);
                g.FillRectangle(new SolidBrush(Color.FromArgb(0, 152, 195)), e.Bounds);
            }
            else
            {
                _textBrush = new SolidBrush(e.ForeColor);
                e.DrawBackground();
            }
         

            Font tabFont = tabPage1.Font;
            StringFormat stringFlags = new StringFormat();
            stringFlags.Alignment = StringAlignment.Center;
            stringFlags.LineAlignment = StringAlignment.Center;
            g.DrawString(_tabPage.Text, tabFont, _textBrush, _tabBounds, new StringFormat(stringFlags));
        }

        /// <summary>
        /// Any selection past the first item is forced back to index 0, and a message with the
        /// license text is shown. The handler detaches itself first so that resetting SelectedIndex
        /// does not re-enter it.
        /// </summary>
        private void ComboBoxAvailable_SelectedIndexChanged(object sender, EventArgs e)
        {
            comboBoxAvailable.SelectedIndexChanged -= ComboBoxAvailable_SelectedIndexChanged;
            if (comboBoxAvailable.SelectedIndex > 0)
            {
                comboBoxAvailable.SelectedIndex = 0;
                String body = string.Format(Properties.Resources.LicRestrictBody, Perseo.Instance.License.ToString());
                MessageBox.Show(body, Properties.Resources.LicRestrictTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            comboBoxAvailable.SelectedIndexChanged += ComboBoxAvailable_SelectedIndexChanged;
        }

        private void FormOpciones_Load(object sender, EventArgs e)
		{
            if (Perseo.Instance.License.hasTwoScreens())
            {
                // segunda pantalla permitida (Pro)
                comboBoxAvailable.SelectedItem = Properties.Settings.Default.MaxScreens.ToString();
            }
            else
            {
                // sólo primera pantalla (Lite)
                comboBoxAvailable.SelectedItem = "1";
            }

            // The side is stored as a bool and shown as one of the two resource strings added in
            // the constructor.
            comboBoxPrimary.SelectedItem = Properties.Settings.Default.PrimaryOnTheLeft ?  Properties.Resources.ScreenLeft : Properties.Resources.ScreenRight;
            
            foreach (var item in Lang.Availaible) {
                comboBoxIdioma.Items.Add(item.Value);
            }
            // Falls back to index 0, the default-language entry, when no current language is set
            // or it is not available.
            if (!String.IsNullOrEmpty(Lang.Current) && Lang.Availaible.ContainsKey(Lang.Current))
            {
                comboBoxIdioma.SelectedItem = Lang.Availaible[Lang.Current];
            }
            else
            {
                comboBoxIdioma.SelectedIndex = 0;
            }
           
            
			// sólo habilitamos el botón de OK cuando se modifica algo para grabar cambios
            comboBoxAvailable.SelectedIndexChanged += ComboBoxPantalla_SelectedIndexChanged;
			comboBoxPrimary.SelectedIndexChanged += ComboBoxPantalla_SelectedIndexChanged;

			comboBoxIdioma.SelectedIndexChanged += ComboBoxIdioma_SelectedIndexChanged;

            // The interval is held in milliseconds and shown in seconds with one decimal, so 2500
            // ms shows as 2.5.
            nupInterval.Value = Perseo.Instance.User.Interval / 1000m;

            if (comboBoxVoices.Items.Contains(Properties.Settings.Default.TTSVoice))
                comboBoxVoices.SelectedItem = Properties.Settings.Default.TTSVoice;

            languagesCodes.Add(null); // SAPI system language
            foreach (var recoInfo in System.Speech.Recognition.SpeechRecognitionEngine.InstalledRecognizers())
            {
                languagesCodes.Add(recoInfo.Culture.Name);
                comboBoxSpeechRecognizeLanguages.Items.Add(recoInfo.Culture.DisplayName);
            }
            // The three designer items line up with the integer values of the recognizer mode.
            cmbBoxSRState.SelectedIndex = (int)src.CustomSpeechRecognizer.getMode();
            // IndexOf finds index 0 when the stored language is null. An unknown code gives -1,
            // which also falls back to 0, the system language.
            comboBoxSpeechRecognizeLanguages.SelectedIndex = languagesCodes.IndexOf(Properties.Settings.Default.SpeechRecognizerLanguage) == -1
                ? 0 : languagesCodes.IndexOf(Properties.Settings.Default.SpeechRecognizerLanguage);
            numericThreshold.Value = Properties.Settings.Default.SpeechRecognizerThreshold;

            // clonar la lista de dispositivos del usuario para manipularlos
            DmxDevices = new List<Device>(Perseo.Instance.User.DmxDevices.Count);
			// Each device is copied so that changes made in FormDMX reach the user only when OK is
			// pressed here.
			foreach (var device in Perseo.Instance.User.DmxDevices)
			{
                DmxDevices.Add(Device.CopyFrom(device));
			}
            RfDevices = new List<Device>(Perseo.Instance.User.RfDevices);
			//Comandos desde el panel gestual:
			lumineaDevices = new List<LumineaDevice>(Perseo.Instance.User.LumineaDevices);

            // The stored microphone is selected only if it is still listed; otherwise nothing is
            // selected and OK stores null.
            if (Properties.Settings.Default.WaveInDeviceName != null)
            {
                if (comboBoxMicro.Items.Contains(Properties.Settings.Default.WaveInDeviceName))
                {
                    comboBoxMicro.SelectedItem = Properties.Settings.Default.WaveInDeviceName;
                }
            }

            // ajustes iniciales de la pestaña Dispositivos -> Escaneo
            label1.Enabled = nupInterval.Enabled = cbScanningEnabled.Checked = Properties.Settings.Default.ScanningEnabled;

            // ajustes iniciales de la pestaña Usuario -> Registro de uso
            checkBoxRegistro.Checked = Properties.Settings.Default.registroDeUso == 1;

            // With SizeMode Fixed, every tab takes this size: width is the page height / 8 and
            // height is the page width / 4. For example, a 600×400 page gives 50×150.
            tabControl.ItemSize = new System.Drawing.Size(this.tabPage1.Height / 8, this.tabPage1.Width / 4);
        }

		/// <summary>
		/// Closing without OK discards the working device copies and leaves the settings unchanged.
		/// </summary>
		private void ButtonCancelar_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void ButtonOK_Click(object sender, EventArgs e)
		{
            Properties.Settings.Default.MaxScreens = Int32.Parse(comboBoxAvailable.SelectedItem.ToString());
            // The side is saved by comparing the selected text with the left-screen resource
            // string.
            Properties.Settings.Default.PrimaryOnTheLeft = comboBoxPrimary.SelectedItem.ToString() == Properties.Resources.ScreenLeft ;
            Properties.Settings.Default.WaveInDeviceName = comboBoxMicro.SelectedIndex != -1 ? comboBoxMicro.SelectedItem.ToString() : null;
            Properties.Settings.Default.ScanningEnabled = cbScanningEnabled.Checked;
            Properties.Settings.Default.TTSVoice = (string)comboBoxVoices.SelectedItem;
            Properties.Settings.Default.SpeechRecognizerState = cmbBoxSRState.SelectedIndex;
            // Maps the combo index to its culture code through languagesCodes, so index 0 stores
            // null.
            Properties.Settings.Default.SpeechRecognizerLanguage = comboBoxSpeechRecognizeLanguages.SelectedIndex != -1 ?
                languagesCodes[comboBoxSpeechRecognizeLanguages.SelectedIndex] : null;
            // decimal.ToInt32 truncates toward zero, so any fraction is dropped.
            Properties.Settings.Default.SpeechRecognizerThreshold = decimal.ToInt32(numericThreshold.Value);
            if (checkBoxRegistro.Checked)
            {
                Properties.Settings.Default.registroDeUso = 1;
            }else
            {
                Properties.Settings.Default.registroDeUso = 0;
            }

            // Application settings are saved here; the user data is saved separately to
            // Perseo.FILE_USER below.
            Properties.Settings.Default.Save();

            // Cambio de idioma:
            if (comboBoxIdioma.SelectedIndex > 0)
            {
                // Subtracts 1 to skip the default entry, and relies on Keys listing in the same
                // order as the entries Load enumerated. Index 2 selects the second key.
                Lang.Current =  new List<string>(Lang.Availaible.Keys)[comboBoxIdioma.SelectedIndex -1];
            } else
            {
                // Null selects the default language.
                Lang.Current = null;
            }
            // cambio en el intervalo de escaneo
            Perseo.Instance.User.Interval = (int)(nupInterval.Value * 1000);

            // cambios en los dispositivos que pueden controlarse con teclados DMX o RF
            Perseo.Instance.User.DmxDevices = DmxDevices;
            // The user now holds the working lists themselves, not copies of them.
            Perseo.Instance.User.RfDevices = RfDevices;
			//Comandos desde el panel gestual:
			Perseo.Instance.User.LumineaDevices = lumineaDevices;

            Perseo.Instance.User.Save(Perseo.FILE_USER);

            // nos piramos
            DialogResult = DialogResult.OK;
		}

        /// <summary>
        /// Any language change enables OK and tells the user about changes.
        /// </summary>
        private void ComboBoxIdioma_SelectedIndexChanged(object sender, EventArgs e)
        {
            buttonOK.Enabled = true;
            MessageBox.Show(Properties.Resources.MsgBoxCambios, Properties.Resources.AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void ComboBoxPantalla_SelectedIndexChanged(object sender, EventArgs e)
        {
            buttonOK.Enabled = true;
        }

        private void NupInterval_ValueChanged(object sender, EventArgs e)
        {
            buttonOK.Enabled = true;
        }

        /// <summary>
        /// Gives FormDMX a second copy, so that cancelling it leaves DmxDevices untouched. On OK,
        /// the list's contents are replaced in place.
        /// </summary>
        private void ButtonDMX_Click(object sender, EventArgs e)
        {
            // clonar la lista de dispositivos DMX para manipularlos
            List<Device> tempDevices = new List<Device>(DmxDevices.Count);
            foreach (var device in DmxDevices)
            {
                tempDevices.Add(Device.CopyFrom(device));
            }

            FormDMX form = new FormDMX
            {
                Devices = tempDevices
            };
            if (form.ShowDialog() == DialogResult.OK)
            {
                DmxDevices.Clear();
                DmxDevices.AddRange(form.Devices);
            }
            else
            {
                tempDevices.Clear();
            }
        }

        /// <summary>
        /// FormRF gets a new list holding the same Device objects. On OK, the field takes the
        /// form's list reference.
        /// </summary>
        private void ButtonRF_Click(object sender, EventArgs e)
        {
            FormRF form = new FormRF
            {
                Devices = new List<Device>(RfDevices)
            };
            if (form.ShowDialog() == DialogResult.OK)
            {
                RfDevices = form.Devices;
            }
        }
        /// <summary>
        /// Opens FormIP modally; its result is ignored and is not tied to this dialog's OK.
        /// </summary>
        private void ButtonServerIP_Click(object sender, EventArgs e)
        {
            FormIP formIP = new FormIP();
            formIP.ShowDialog();
        }

        private void llDisplaySettings_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the Windows display settings page through the ms-settings URI scheme.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("explorer.exe", "ms-settings:display"));
        }

        private void buttonGeneralCommands_Click(object sender, EventArgs e)
        {
            var form = new NORDEREN.Perseo2.PerseoGui.src.gui.FormEditSettingsCommand();
            form.ShowDialog();
        }

        private void cbScanningEnabled_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the interval control and its label enabled only while scanning is checked.
            label1.Enabled = nupInterval.Enabled = cbScanningEnabled.Checked;
        }
		
		private void linkPoliticaDePrivacidad_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Opens the privacy policy page with the shell's default handler for the address.
			System.Diagnostics.Process.Start("https://vendor.example/content/33-politica-de-privacidad");
		}

		/// <summary>
		/// Abrir diálogo de configuración de los comandos para Luminea
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnLuminea_Click(object sender, EventArgs e)
		{
			// FormLuminea receives the working list. On OK, the list's contents are replaced with
			// form.Devices.
			FormLuminea form = new FormLuminea(lumineaDevices);
			if (form.ShowDialog() == DialogResult.OK)
			{
				lumineaDevices.Clear();
				lumineaDevices.AddRange(form.Devices);
			}
		}
	}



}
