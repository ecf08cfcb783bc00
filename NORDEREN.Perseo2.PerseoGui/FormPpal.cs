/*
 * The main window shows one tab per scene of the current user and runs its cells from many inputs:
 * the navigation bar, voice phrases, card readers, the UDP and HTTP listeners, and other code that
 * calls the IJump methods. LoadUser builds a page for every scene in perseo.User.Escenas order
 * into allPanels. LoadCurrentCategory then puts onto tabControl only the pages of the chosen
 * category and mirrors them in currentEscenas, so LoadUser must run first after any change to the
 * scenes. Each modal dialog is wrapped the same way: StopCardInputUser halts cards, input,
 * playback, speech and screens, and afterwards input, speech and the card manager are started
 * again. Calls that can arrive off the UI thread are marshalled with Invoke before they touch the
 * tabs.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Diagnostics;
using NORDEREN.Perseo2.libMM;
using NORDEREN.libUtil;
using NORDEREN.Perseo2.libperseo;
using libbjerror;
using libbjregistrouso;
using NORDEREN.Perseo2.PerseoGui.src;
using NORDEREN.Perseo2.PerseoGui.src.gui;
using NORDEREN.Perseo2.PerseoGui.Properties;

namespace NORDEREN.Perseo2.PerseoGui
{
    public partial class FormPpal : Form, IJump
    {
        /// <summary>
        /// Update checker started in the constructor; when it reports an update, the status-bar
        /// button is shown and made to blink.
        /// </summary>
        private BJ.Utilidades.Update update;
        private Perseo perseo;
        /// <summary>
        /// Scenes of the selected category in tab order: entry k is the scene on tab k, which maps
        /// a tab index to a scene and back.
        /// </summary>
        private List<Escena> currentEscenas = new List<Escena>();
        /// <summary>
        /// One page per scene, indexed like perseo.User.Escenas; LoadCurrentCategory picks pages
        /// from here by that index.
        /// </summary>
        private List<TabPage> allPanels = new List<TabPage>();
        private Volume volume;
        private UdpInput udpInput;
        private SimpleHTTPServer server;
        private CustomSpeechRecognizer speechRecognizer;
        private CardManager cardManager;
        
        /// <summary>
        /// Captured in FormPpal_Load on the UI thread, so the blink worker can post its toggles
        /// back to it.
        /// </summary>
        private System.Threading.SynchronizationContext synchronizationContext;
        /// <summary>
        /// Filled by reloadGeneralCommands. A Command holds a scene index, a cell code and its
        /// phrases: scene -1 with cell 2, 1 or 0 is volume up, volume down or stop; cell -2 jumps
        /// to the scene; any other cell value is the cell index to run.
        /// </summary>
        private List<Command> allcommmands;
        /// <summary>
        /// Follows the tab selection through TabIndex_changed; Jump also sets it just before
        /// selecting a tab.
        /// </summary>
        private int selectedIndex;
        private RegistroUsoVELDAREX registro;
        /// <summary>
        /// Category whose scenes are shown; the constructor replaces the empty start value before
        /// any load.
        /// </summary>
        private string lastCategoryId = "";
        

        /// <summary>
        /// Created in the constructor once the tabs exist; paused while dialogs are open and
        /// refreshed after the tabs are rebuilt.
        /// </summary>
        public Input input { get; set; }
        
        
        /// <summary>
        /// Opens the scene editor on the current tab, then reloads the configuration and rebuilds
        /// every page, because the editor may change any scene.
        /// </summary>
        private void editarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StopCardInputUser();

            FormEdit fEdit = new FormEdit();
            fEdit.nTab = tabControl.SelectedIndex;
            if (fEdit.ShowDialog() == DialogResult.OK) {
                // After OK the category is read from the settings again, so the reload below shows
                // the category saved there.
                lastCategoryId = Settings.Default.lastCategory;
            }
            else {
                // Cancel drops the edits, yet the tabs are rebuilt from the reloaded scenes too, so
                // none holds a dropped scene; the tab shown before stays selected.
                fEdit.nTab = tabControl.SelectedIndex;
            }
            // The wait cursor covers the reload and rebuild below.
            Cursor.Current = Cursors.WaitCursor;

            //Reloading config
            perseo.Reload();

            //Reloading GUI
            LoadUser();
            // Must follow LoadUser: LoadCurrentCategory takes its pages from the allPanels just
            // rebuilt.
            LoadCurrentCategory();
            
            // The category may now have fewer tabs; for example nTab 5 with 3 tabs leaves the
            // selection that LoadCurrentCategory made.
            if (fEdit.nTab>=0 && fEdit.nTab<this.currentEscenas.Count) {
                this.tabControl.SelectedIndex = fEdit.nTab;
            }

            try {
                // Points the input at the rebuilt tabs; an exception is dropped so the restarts
                // below still run.
                input.Refresh(tabControl);
            }
            catch (Exception) { }

            Cursor.Current = Cursors.Default;

            // Input, speech and cards come back in the same order after every dialog.
            input.Resume();
            StartSpeechReco();
            cardManager.Start();
        }

        /// <summary>
        /// Returns the list itself, so the caller sees later reloads of the category.
        /// </summary>
        public List<Escena> getCurrentEscenas() {
            return currentEscenas;
        }

        /// <summary>
        /// Fills each of the five general voice phrases that is exactly empty with its resource
        /// default, then saves the settings in every case.
        /// </summary>
        private void setDefaultGeneralCommands()
        {
            if (Settings.Default.SpeechCommandSubir == "")
            {
                Settings.Default.SpeechCommandSubir = Resources.VolUpCommand;
            }
            if (Settings.Default.SpeechCommandBajar == "")
            {
                Settings.Default.SpeechCommandBajar = Resources.VolDownCommand;
            }
            if (Settings.Default.SpeechCommandParar == "")
            {
                Settings.Default.SpeechCommandParar = Resources.StopCommand;
            }
            if (Settings.Default.SpeechCommandDespierta == "")
            {
                Settings.Default.SpeechCommandDespierta = Resources.ListenCommand;
            }
            if (Settings.Default.SpeechCommandDuerme == "")
            {
                Settings.Default.SpeechCommandDuerme = Resources.SleepCommand;
            }

            Settings.Default.Save();
        }

        /// <summary>
        /// The command list is rebuilt from the settings and scenes before each start, so phrases
        /// changed in a dialog take effect; the sleep and wake phrases are passed on their own.
        /// </summary>
        private void StartSpeechReco()
        {
            this.reloadGeneralCommands();
            CustomSpeechRecognizer.Start(Settings.Default.SpeechRecognizerLanguage, Settings.Default.SpeechRecognizerState, Settings.Default.SpeechRecognizerThreshold,
                Settings.Default.SpeechCommandDuerme, Settings.Default.SpeechCommandDespierta, allcommmands);
        }

        /// <summary>
        /// Halts, in this order, the card manager, the input, the user's playback, all speech
        /// recognizers and the screen windows, before a dialog or a reload. Callers restart input,
        /// speech and cards themselves; the screens are not reopened here.
        /// </summary>
        private void StopCardInputUser()
        {
            Cursor.Current = Cursors.WaitCursor;
            cardManager.Stop();
            Cursor.Current = Cursors.WaitCursor;
            this.input.Pause();
            Cursor.Current = Cursors.WaitCursor;
            perseo.User.Stop(false);
            Cursor.Current = Cursors.WaitCursor;
            CustomSpeechRecognizer.StopAll();
            Cursor.Current = Cursors.WaitCursor;
            FormScreen.CloseAll();
        }

        /// <summary>
        /// Replaces the user's configuration with a .bjx file after the user confirms; the pages
        /// are rebuilt in every case, even after a cancel or a failed import.
        /// </summary>
        private void importarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StopCardInputUser();

            OpenFileDialog ofd = new OpenFileDialog
            {
                InitialDirectory = Settings.Default.LastDirExp,
                Filter = Resources.FiltroExportar + "|*.bjx",
            };
            // A saved folder that is missing, or no folder at all, falls back to the user's
            // documents folder.
            ofd.InitialDirectory = Directory.Exists(ofd.InitialDirectory) ? ofd.InitialDirectory : Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            if (ofd.ShowDialog() == DialogResult.OK) {
                Settings.Default.LastDirExp = Path.GetDirectoryName(ofd.FileName);
                // "No" keeps the configuration, and the inputs are resumed below as after "Yes".
                if (MessageBox.Show(Resources.MsgBoxImportar, Resources.AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes) {
                
                Cursor.Current = Cursors.WaitCursor;

                try
                {
                    // The import is written to Perseo.FILE_USER only after Import and Reload both
                    // succeed; a throw in either skips the save and is logged.
                    Perseo.Instance.User.Import(ofd.FileName);
                    Perseo.Instance.Reload();
                    Perseo.Instance.User.Save(Perseo.FILE_USER);
                }
                catch (Exception ex) {
                    Logger.GetInstance().Error(ex.ToString());
                    MessageBox.Show(Resources.MsgBoxErrorImportar, Resources.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                }
            }

            //load GUI
            LoadUser();
            // Runs on every path, so the tabs always match perseo.User after the dialog.
            LoadCurrentCategory();

            Cursor.Current = Cursors.Default;

            input.Resume();
            StartSpeechReco();
            cardManager.Start();
        }

        /// <summary>
        /// Writes the current configuration to a .bjx file; the scenes do not change, so the pages
        /// are not rebuilt.
        /// </summary>
        private void exportarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StopCardInputUser();

            SaveFileDialog sfd = new SaveFileDialog
            {
                InitialDirectory = Settings.Default.LastDirExp,
                Filter = Resources.FiltroExportar + "|*.bjx"
            };
            sfd.InitialDirectory = Directory.Exists(sfd.InitialDirectory) ? sfd.InitialDirectory : Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            if (sfd.ShowDialog() == DialogResult.OK) {
                Settings.Default.LastDirExp = Path.GetDirectoryName(sfd.FileName);
                try {
                    // An existing file of that name is deleted before Export writes the new one.
                    if (File.Exists(sfd.FileName)) {
                        File.Delete(sfd.FileName);
                    }
                    perseo.User.Export(sfd.FileName);
                }
                catch (Exception ex) {
                    Logger.GetInstance().Error(ex.ToString());
                    MessageBox.Show(Resources.MsgBoxErrorExportar, Resources.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            input.Resume();
            StartSpeechReco();
            cardManager.Start();
        }

        /// <summary>
        /// Also handles the usage-log banner's button. On OK the screens, audio input and TTS voice
        /// are set up again from the settings just saved.
        /// </summary>
        private void opcionesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StopCardInputUser();

            FormOpciones fo = new FormOpciones();
            // The screen count is Settings.MaxScreens only when the license allows two screens,
            // else 1.
            if (fo.ShowDialog() == DialogResult.OK) {
                //Create screens
                Media.CreateScreens(Settings.Default.PrimaryOnTheLeft, Perseo.Instance.License.hasTwoScreens()? Settings.Default.MaxScreens : 1);

                //Init Audio and TTS
                AudioDMX.Init(Settings.Default.WaveInDeviceName);
                TextToSpeech.SetVoice(Settings.Default.TTSVoice);
            }

            input.Resume();
            StartSpeechReco();
            cardManager.Start();
            // Runs after Cancel too, so the usage-log flag and its banner follow the setting on
            // every close of the dialog.
            checkRegistro();
        }

        private void salirToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Opens the help page in the default handler: a UI culture whose name starts with "es"
        /// gets the Spanish page, any other gets the English one.
        /// </summary>
        private void ayudaBJControlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string lang = Thread.CurrentThread.CurrentUICulture.Name.Substring(0, 2);
            string url;
            if (lang == "es") {
                url = "https://support.example/productos/veldarex-app-servidor-windows/";
            }
            else {
                url = "https://support.example/en/productos/software-veldarex-server/";
            }
            System.Diagnostics.Process.Start(url);
        }

        private void acercaDeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StopCardInputUser();
            new FormAcerca().ShowDialog();
            input.Resume();
            StartSpeechReco();
            cardManager.Start();
        }

        /// <summary>
        /// Fired by CheckOnClick and also when the constructor sets Checked to a saved value
        /// different from the current one; the choice is saved at once.
        /// </summary>
        private void barraDeNavegaciónToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.NavigationBar = barraDeNavegaciónToolStripMenuItem.Checked;
            Settings.Default.Save();
            UpdateNavBar();
        }

        /// <summary>
        /// Shuts the application down: hide, stop playback, finish the screens, stop both
        /// listeners, save the window state, then exit.
        /// </summary>
        private void FormPpal_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Application.Exit below raises this event again for this form (under Mono without
            // end): the closing is under way already.
            if (e.CloseReason == CloseReason.ApplicationExitCall) return;
            this.Hide();
            perseo.User.Stop(false);

            FormScreen.FinishAll();
            
            if (server != null) {
                server.Stop();
            }
            if (udpInput != null) {
                udpInput.Stop();
            }
            
            // On a Windows shutdown nothing is saved, so the next start uses the values stored in
            // the previous session.
            if (e.CloseReason != CloseReason.WindowsShutDown) {
                Settings.Default.WindowState = this.WindowState;
                // Size and location are kept only for a normal window, so a maximized window
                // leaves its last normal bounds saved.
                if (this.WindowState == FormWindowState.Normal) {
                    Settings.Default.Size = this.Size;
                    Settings.Default.Location = this.Location;
                }

                if (barraDeNavegaciónToolStripMenuItem.Checked) {
                    // The bar's width is what lies right of the splitter: a 1000-pixel container
                    // with the splitter at 900 saves 100.
                    Settings.Default.NavigationBarWidth = splitContainer.Width - splitContainer.SplitterDistance;
                }
                Settings.Default.LastTab = tabControl.SelectedIndex;

                Settings.Default.Save();
            }
            Application.Exit();
        }

        /// <summary>
        /// Creates the screens, then restores the window and tab from the settings, closes
        /// Program.fss, sets the banners and tooltips, and shows the what's-new dialog once.
        /// </summary>
        private void FormPpal_Load(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.AppStarting;

            Media.CreateScreens(Settings.Default.PrimaryOnTheLeft, Perseo.Instance.License.hasTwoScreens()? Settings.Default.MaxScreens : 1);

            Cursor.Current = Cursors.Default;

            synchronizationContext = SynchronizationContext.Current;

            // A saved minimized state is not restored, so the window never starts minimized.
            if (Settings.Default.WindowState != FormWindowState.Minimized) {
                WindowState = Settings.Default.WindowState;
            }
            
            if (!Settings.Default.Size.IsEmpty) {
                if (!Settings.Default.Location.IsEmpty) {
                    // The saved bounds are used only when one screen's working area holds the
                    // whole rectangle; for example a window saved on a monitor since removed keeps
                    // its current bounds.
                    Rectangle formRec = new Rectangle(Settings.Default.Location, Settings.Default.Size);
                    foreach (Screen s in Screen.AllScreens) {
                        if (s.WorkingArea.Contains(formRec)) {
                            this.Location = Settings.Default.Location;
                            this.Size = Settings.Default.Size;
                            break;
                        }
                    }
                }
            }

            // -1 means no tab saved; the count check covers a category that now has fewer tabs
            // than when the value was saved.
            if (Settings.Default.LastTab != -1 && Settings.Default.LastTab < this.tabControl.TabCount) {
                try {
                    this.tabControl.SelectedIndex = Settings.Default.LastTab;
                }
                catch {}
            }

            try {
                // Closed here, with any exception ignored.
                if (Program.fss != null) {
                    Program.fss.Close();
                }
            }
            catch { }

            
            //Panel no CD
            panelNoCD.Visible = !Perseo.Instance.License.hasLicense();
            // Shown only when the license banner is hidden and there are more than two screens:
            // licensed with 3 screens shows it, with 2 it does not.
            panelMaxScreens.Visible = !(panelNoCD.Visible || Screen.AllScreens.Length <= 2);
            

            AjustarBarraDeNavegacion();
            setDefaultGeneralCommands();

            toolTip1.SetToolTip(this.buttonHome, Resources.ToolTipHome);
            toolTip2.SetToolTip(this.buttonCategorias, Resources.ToolTipCat);
            toolTip3.SetToolTip(this.buttonNext, Resources.ToolTipNext);
            toolTip4.SetToolTip(this.buttonPrev, Resources.ToolTipPerv);
            toolTip5.SetToolTip(this.buttonOff, Resources.ToolTipStop);
            toolTip6.SetToolTip(this.buttonVolUp, Resources.ToolTipVolumeUp);
            toolTip7.SetToolTip(this.buttonVolDown, Resources.ToolTipVolumeDown);
            
            // The flag is cleared and saved right after the dialog, so it shows on one start only.
            if (Settings.Default.is1_7New) {
                FormNovedades fn = new FormNovedades();
                fn.ShowDialog();

                Settings.Default.is1_7New = false;
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Showing the bar restores the saved width when it fits inside the container and then
        /// calls AjustarBarraDeNavegacion; hiding collapses the bar and stores a width.
        /// </summary>
        private void UpdateNavBar() {
            if (barraDeNavegaciónToolStripMenuItem.Checked) {
                splitContainer.Panel2Collapsed = false;
                // The check keeps SplitterDistance from going to zero or below when the saved
                // width is at least the container's width.
                if (splitContainer.Width - Properties.Settings.Default.NavigationBarWidth > 0) {
                    splitContainer.SplitterDistance = splitContainer.Width - Settings.Default.NavigationBarWidth;
                }
                AjustarBarraDeNavegacion();
            }
            else {
                splitContainer.Panel2Collapsed = true;
                Settings.Default.NavigationBarWidth = splitContainer.Width - splitContainer.SplitterDistance;
            }
        }

        /// <summary>
        /// Sets the windowed layout: sizable border, normal state, both strips visible, and
        /// panelContent placed between the strips and anchored on all sides so it grows with the
        /// window.
        /// </summary>
        private void UpdateFullScreen() {
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.WindowState = System.Windows.Forms.FormWindowState.Normal;
            this.statusStrip.Visible = true;
            this.menuStrip.Visible = true;

            this.panelContent.Dock = System.Windows.Forms.DockStyle.None;
            // For example, a 24-pixel menu, a 22-pixel status bar and a 600-pixel panel give
            // content 554 pixels high placed at y 24.
            this.panelContent.Location = new System.Drawing.Point(0, this.menuStrip.Height);
            this.panelContent.Size = new System.Drawing.Size(this.panel.ClientSize.Width, this.panel.ClientSize.Height - this.menuStrip.Height - this.statusStrip.Height);
            this.panelContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
        }

        /// <summary>
        /// The order here matters: the tab control must exist before the pages are loaded, registro
        /// before LoadUser (which calls it), and input only after the tabs are filled.
        /// </summary>
        public FormPpal()
        {
            this.InitializeComponent();

            this.InitializeTabControl();

            string versionNameFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CustomName.dat");
            // The custom name has '/' turned into spaces, is trimmed and upper-cased, and is empty
            // when the file is missing.
            string customNameUser = File.Exists(versionNameFile)?File.ReadAllText(versionNameFile).Replace('/', ' ').Trim().ToUpper() : "";

            string saveInstallationID = Properties.Settings.Default.InstallationID;
            // The installation ID is made once and saved, so later starts reuse it.
            if (string.IsNullOrEmpty(saveInstallationID)) {
                saveInstallationID = getRandomInstallationID();
                Properties.Settings.Default.InstallationID = saveInstallationID;
                Properties.Settings.Default.Save();
            }

            registro = new RegistroUsoVELDAREX("VELDAREX" + getCustomVersionName(), saveInstallationID,
                                          Program.Version, Perseo.Instance.License.ToString(), customNameUser);
            // Needs only registro and the settings, so it can run before perseo is set.
            checkRegistro();

            this.perseo = Perseo.Instance;
            // Other components reach this form through Jumper to call Jump, JumpCategory, Run and
            // RunText.
            this.perseo.Jumper = this;

            lastCategoryId = Settings.Default.lastCategory;
            // With no saved category, the first category's ID is used.
            if (lastCategoryId == null || lastCategoryId == string.Empty) {
                lastCategoryId = perseo.User.Categorias[0].Id;
            }

            //load GUI
            LoadUser();
            // Must follow LoadUser, which fills allPanels from which this picks the tabs.
            LoadCurrentCategory();
            
            // Built only now, so the input starts with the filled tab control.
            input = new Input(tabControl);
            // A null license leaves just the leading space before " v" and the version.
            tsslVersion.Text = " " + Perseo.Instance.License?.ToString() + " v" + Program.Version;
            UpdateFullScreen();

            barraDeNavegaciónToolStripMenuItem.Checked = Settings.Default.NavigationBar;
            UpdateNavBar();

            // The check runs in the background; its completion handler reveals the update button.
            this.update = new BJ.Utilidades.Update("VELDAREX" + this.getCustomVersionName(), "VELDAREX", Program.Version);
            this.update.CheckUpdateAvailableAsyncCompleted += update_CheckUpdateAvailableAsyncCompleted;
            this.update.CheckUpdateAvailableAsync();
            
            registro.Save("Info", "VELDAREX Start");

            // Device-change notifications are sent to this form.
            Perseo.Instance.CDvx.SetDeviceChangeNotificationContainer(this);
            // Reading Handle creates the window handle if it does not exist yet, so Volume
            // receives a real handle during construction.
            volume = new Volume(this.Handle);


            udpInput = new UdpInput();
            udpInput.Start();

            // Serves the user folder Perseo.PATH_USER over HTTP on port 55555.
            server = new SimpleHTTPServer(Perseo.PATH_USER, 55555);
            server.Start();

            ScanningTCPController.StartListening();
            

            //Upgrade screen user configs
            if (!Settings.Default.ScreenSettingsUpgraded) {
                upgradeScreenToPrimary();
            }
            // Copies the audio input device from the user configuration into the settings once.
            if (!Settings.Default.WaveInDeviceNameUpgraded) {
                Settings.Default.WaveInDeviceName = Perseo.Instance.User.WaveInDeviceName;
                Settings.Default.WaveInDeviceNameUpgraded = true;
                Settings.Default.Save();
            }

            AudioDMX.Init(Settings.Default.WaveInDeviceName);

            TextToSpeech.SetVoice(Settings.Default.TTSVoice);

            // The card manager gets this form so it can drive it; it is started before the speech
            // recognizers.
            this.cardManager = new CardManager(this);
            this.cardManager.Start();

            // The general commands are taken from the settings here, so their defaults must be
            // in place already on the first start.
            setDefaultGeneralCommands();
            StartSpeechReco();

        }

        /// <summary>
        /// With two or more screens, User.Screen is parsed as a screen index. PrimaryOnTheLeft
        /// becomes true when that screen's left edge is the smaller of the first two; an index
        /// of a screen no longer there leaves it as it is. User.Screen is then cleared and saved,
        /// so the value is not read again.
        /// </summary>
        private void upgradeScreenToPrimary() {
            if (Screen.AllScreens.Length > 1) {
                int nScreenPrimary = 0;
                if (int.TryParse(perseo.User.Screen, out nScreenPrimary) && nScreenPrimary < Screen.AllScreens.Length) {
                    // For example, screens 0 and 1 with left edges 0 and -1920 give minLeft -1920;
                    // a saved index 1 then sets PrimaryOnTheLeft to true.
                    int minLeft = Math.Min(Screen.AllScreens[0].Bounds.Left, Screen.AllScreens[1].Bounds.Left);
                    Settings.Default.PrimaryOnTheLeft = Screen.AllScreens[nScreenPrimary].Bounds.Left == minLeft;
                }
            }


            Cursor.Current = Cursors.WaitCursor;
            Settings.Default.ScreenSettingsUpgraded = true;
            Settings.Default.Save();
            perseo.User.Screen = null;
            perseo.User.Save(Perseo.FILE_USER);
            Cursor.Current = Cursors.Default;
        }
        
        /// <summary>
        /// Builds the tab control in code and places it inside panelContent; adding it to
        /// panelContent makes that its parent in place of panel.
        /// </summary>
        private void InitializeTabControl()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPpal));
            this.tabControl = new System.Windows.Forms.TabControl();
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.TabIndex = 0;
            this.tabControl.Parent = panel;
            // The padding widens and heightens the tab headers, giving larger targets.
            this.tabControl.Padding = new System.Drawing.Point(18, 20);
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.TabIndex_changed);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.panelContent.Controls.Add(this.tabControl);
        }

        /// <summary>
        /// Keeps selectedIndex in step with every change of tab, whether by user or by code.
        /// </summary>
        private void TabIndex_changed(object sender, EventArgs e)
        {
            selectedIndex = this.tabControl.SelectedIndex;
        }

        /// <summary>
        /// Returns the trimmed file text, or null when the file is missing, and "VELDAREX" + null is
        /// "VELDAREX".
        /// </summary>
        private string getCustomVersionName() {
            // Looks for the file next to the executing assembly; the constructor reads it from the
            // application base folder.
            string versionNameFile = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "CustomName.dat");
            string customName = null;
            if (File.Exists(versionNameFile)) {
                customName = File.ReadAllText(versionNameFile).Trim();
            }
            return customName;
        }

        /// <summary>
        /// When an update is found, the button is shown and toggled 20 times, 650 ms apart, about
        /// 13 seconds; 20 toggles from visible end visible.
        /// </summary>
        private void update_CheckUpdateAvailableAsyncCompleted(bool updateAvailable)
        {
            if (updateAvailable) {
                this.tssbUpdate.Visible = true;
                ThreadPool.QueueUserWorkItem(new WaitCallback((o1) =>
                {
                    for (int i = 0; i < 20; i++)
                    {
                        Thread.Sleep(650);
                        // Post runs each toggle on the context captured in FormPpal_Load rather
                        // than on the pool thread.
                        this.synchronizationContext.Post(new SendOrPostCallback((o2) =>
                        {
                            tssbUpdate.Visible = !tssbUpdate.Visible;
                        }), null);
                    }
                }));
            }
        }

        /// <summary>
        /// Builds the voice command list: the three general phrases that are not empty, then each
        /// scene's jump phrases and each cell's phrases. Scenes are numbered by their position in
        /// perseo.User.Escenas, not by tab; for example, scene 2 with phrases gives Command(2, -2,
        /// ...) and its cell 4 gives Command(2, 4, ...).
        /// </summary>
        private List<Command> reloadGeneralCommands()
        {
            allcommmands = new List<Command>();

            if (!String.IsNullOrEmpty(Settings.Default.SpeechCommandSubir))
            {
                List<string> commandsSubir = new List<string>();
                commandsSubir.Add(Settings.Default.SpeechCommandSubir);
                Command cSubir = new Command(-1, 2, commandsSubir);
                allcommmands.Add(cSubir);
            }

            if (!String.IsNullOrEmpty(Settings.Default.SpeechCommandBajar))
            {
                List<string> commandsBajar = new List<string>();
                commandsBajar.Add(Settings.Default.SpeechCommandBajar);
                Command cBajar = new Command(-1, 1, commandsBajar);
                allcommmands.Add(cBajar);
            }

            if (!String.IsNullOrEmpty(Settings.Default.SpeechCommandParar))
            {
                List<string> commandsParar = new List<string>();
                commandsParar.Add(Settings.Default.SpeechCommandParar);
                Command cParar = new Command(-1, 0, commandsParar);
                allcommmands.Add(cParar);
            }
            
            for (int i = 0; i < Perseo.Instance.User.Escenas.Count; i++) {
                if (Perseo.Instance.User.Escenas[i].ComandosVoz.Count > 0) {
                    allcommmands.Add(new Command(i, -2, Perseo.Instance.User.Escenas[i].ComandosVoz));
                }
                for (int j = 0; j < Perseo.Instance.User.Escenas[i].Celdas.Count; j++) {
                    if (Perseo.Instance.User.Escenas[i].Celdas[j].ComandosVoz.Count > 0) {
                        allcommmands.Add(new Command(i, j, Perseo.Instance.User.Escenas[i].Celdas[j].ComandosVoz));
                    }
                }
            }

            return allcommmands;
        }
        
        /// <summary>
        /// Shows the pages of lastCategoryId: clears the tabs and currentEscenas, gathers the
        /// category's scenes, adds the matching pages from allPanels and updates the category label
        /// on the menu.
        /// </summary>
        private void LoadCurrentCategory() {
            Cursor.Current = Cursors.WaitCursor;
            this.SuspendLayout();
            this.tabControl.SuspendLayout();
            // Clearing also resets the selection; callers that need a particular tab set it
            // afterwards.
            this.tabControl.TabPages.Clear();

            currentEscenas.Clear();
            // The default category shows every scene. An ID that no longer exists falls back to
            // the first category and is saved. Otherwise the category's scene IDs are resolved in
            // order, and an ID with no matching scene becomes a null entry, which the loop below
            // reports and which is then dropped, so tab k stays currentEscenas[k].
            if (Categoria.isDefaultID(lastCategoryId)) {
                currentEscenas.AddRange(perseo.User.Escenas);
                toolStripMenuItemCategoria.Text = Resources.categoryDefaultValue;
            }
            else if (perseo.User.Categorias.Find(c => c.Id == lastCategoryId) == null) {
                lastCategoryId = perseo.User.Categorias[0].Id;
                Settings.Default.lastCategory = lastCategoryId;
                Settings.Default.Save();
                currentEscenas.AddRange(perseo.User.Escenas);
                toolStripMenuItemCategoria.Text = perseo.User.Categorias[0].Name;
            }
            else {
                perseo.User.Categorias.Find(cat=>cat.Id==lastCategoryId).Escenas.ForEach(es => {
                    currentEscenas.Add(perseo.User.Escenas.Find(e => e.Id == es));
                });
                toolStripMenuItemCategoria.Text = perseo.User.Categorias.Find(cat => cat.Id == lastCategoryId).Name;
            }
            Console.WriteLine("Escenas en cat.: " + currentEscenas.Count);
            foreach (Escena escena in currentEscenas) {
                if (escena == null) {
                    MessageBox.Show($"Error loading scene: Scene not found in user scenes list.",
                                     Resources.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    continue;
                }

                // A scene's index in perseo.User.Escenas is the index of its page in allPanels,
                // which holds only while LoadUser has run since the scenes last changed.
                int index = perseo.User.Escenas.IndexOf(escena);
                if (index > -1) {
                    this.tabControl.TabPages.Add(allPanels[index]);
                }
            }
            currentEscenas.RemoveAll(escena => escena == null);
            

            // An empty category switches to "DEF" and loads again; "DEF" itself, empty only with
            // no scenes at all, stays empty. This call resumes its own layout first, the nested
            // call finishes the layout and cursor work, and this call returns at once.
            if (tabControl.TabPages.Count == 0 && !Categoria.isDefaultID(lastCategoryId)) {
                MessageBox.Show("Empty category: No scenes assigned to this category.", Resources.AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.lastCategoryId = "DEF";
                this.ResumeLayout();
                this.tabControl.ResumeLayout();
                LoadCurrentCategory();
                return;
            }

            this.ResumeLayout();
            this.tabControl.ResumeLayout();

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Builds a new page for every scene, each with a grid of PerseoButtons, and records the
        /// current category with registro. Scene numbers start at 1; cells are read row by row, so
        /// Celdas must hold Filas times Columnas entries.
        /// </summary>
        private void LoadUser() {
            Cursor.Current = Cursors.WaitCursor;

            int nEscena = 0;
            allPanels.Clear();

            Categoria currentCat = perseo.User.Categorias.Find(cat => cat.Id == lastCategoryId);

            // An ID with no matching category is recorded under the default category's name.
            string strCategory = (currentCat==null)? Categoria.Default().Name : currentCat.Name;
            registro.setCategory(strCategory + " (" + lastCategoryId + ")");

            /** LOAD USER **/
            foreach (Escena escena in perseo.User.Escenas) {
                nEscena++;
                TabPage tp = new TabPage();
                tp.Text = escena.Name;
                tp.UseVisualStyleBackColor = true;
                tp.BackColor = Color.White;


                TableLayoutPanel tabelLayoutPanel = new TableLayoutPanel();
                tabelLayoutPanel.Dock = DockStyle.Fill;
                tabelLayoutPanel.Padding = new Padding(10);

                tabelLayoutPanel.ColumnCount = escena.Columnas;
                tabelLayoutPanel.RowCount = escena.Filas;

                for (int i = 0; i < escena.Columnas; ++i) {
                    // Equal percentages share the space evenly: 3 columns get 33.33 percent each.
                    tabelLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f / escena.Columnas));
                }
                for (int i = 0; i < escena.Filas; ++i) {
                    tabelLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f / escena.Filas));
                }

                for (int r = 0; r < escena.Filas; r++) {
                    for (int c = 0; c < escena.Columnas; c++) {
                        PerseoButton pb = new PerseoButton();
                        pb.Celda = escena.Celdas[(r * escena.Columnas) + c];
                        // Cell numbers start at 1: with 3 columns, row 1 column 2 reads Celdas[5]
                        // and gets nCelda 6.
                        pb.nCelda = (r * escena.Columnas) + c + 1;
                        pb.nEscena = nEscena;
                        pb.escenaName = escena.Name;
                        pb.idEscena = escena.Id;
                        pb.registro = this.registro;
                        tabelLayoutPanel.Controls.Add(pb, c, r);
                    }
                }

                // Buttons were added in the same order as Celdas, so Controls[IndexOf(celda)] is
                // the button for that cell. For a span, every covered position except the top-left
                // one is hidden, then the span is set. For example, a cell at row 0 column 1 with
                // Anchura 2 and Altura 2 hides the buttons at columns 2, 1 and 2 of rows 0, 1
                // and 1.
                foreach (Celda celda in escena.Celdas) {
                    if (celda.Anchura > 1 || celda.Altura > 1) {
                        int rowIndex = tabelLayoutPanel.GetCellPosition(tabelLayoutPanel.Controls[escena.Celdas.IndexOf(celda)]).Row;
                        int colIndex = tabelLayoutPanel.GetCellPosition(tabelLayoutPanel.Controls[escena.Celdas.IndexOf(celda)]).Column;
                        if (rowIndex >= 0 && colIndex >= 0) {
                            for (int i = rowIndex; i < rowIndex + celda.Altura; i++) {
                                for (int j = colIndex; j < celda.Anchura + colIndex; j++) {
                                    if (i != rowIndex || j != colIndex) {
                                        if (tabelLayoutPanel.GetControlFromPosition(j, i) != null) {
                                            tabelLayoutPanel.GetControlFromPosition(j, i).Visible = false;
                                        }
                                    }
                                }
                            }

                            tabelLayoutPanel.SetColumnSpan(tabelLayoutPanel.Controls[escena.Celdas.IndexOf(celda)], celda.Anchura);
                            tabelLayoutPanel.SetRowSpan(tabelLayoutPanel.Controls[escena.Celdas.IndexOf(celda)], celda.Altura);
                        }
                    }
                }

                tp.Controls.Add(tabelLayoutPanel);
                allPanels.Add(tp);
            }
        }

        /// <summary>
        /// The form is disabled while LaunchUpdater runs and enabled again when it returns.
        /// </summary>
        private void tssbUpdate_ButtonClick(object sender, EventArgs e)
        {
            this.Enabled = false;
            update.LaunchUpdater();
            this.Enabled = true;
        }

        
        #region IJump
        /// <summary>
        /// Selects the first tab, on the UI thread when needed, then the tab of esc in the current
        /// category, or -1 when that category lacks it.
        /// </summary>
        private void actualizarEnJump(Escena esc) {
            if (tabControl.InvokeRequired) {
                tabControl.Invoke(new Action(()=> {
                    tabControl.SelectedIndex = 0;
                }));
            }
            else {
                tabControl.SelectedIndex = 0;
            }
            
            int index = this.currentEscenas.IndexOf(esc);
            tabControl.SelectedIndex = index;
        }

        /// <summary>
        /// A scene index outside perseo.User.Escenas is ignored; a valid one is resolved to its
        /// scene and jumped to by ID.
        /// </summary>
        public void Jump(int escena)
        {
            if (perseo.User != null && escena > -1 && escena < perseo.User.Escenas.Count)
            {
                Escena e = perseo.GetEscenaByNEscena(escena);
                Jump(e.Id);
            }
        }

        /// <summary>
        /// Selects the tab of a scene. A scene outside the current category first switches to the
        /// default category, which holds every scene, saves that choice and reloads the tabs. Tab
        /// changes go through Invoke when called off the UI thread.
        /// </summary>
        public void Jump(string escenaID)
        {
            if (perseo.User != null) {
                Escena escena = perseo.GetEscenaById(escenaID);

                if (this.currentEscenas.Contains(escena)) {
                    this.selectedIndex = this.currentEscenas.IndexOf(escena);

                    if (tabControl.InvokeRequired) {
                        tabControl.Invoke(new Action(()=> {
                            this.tabControl.SelectedIndex = this.selectedIndex;
                        }));
                    }
                    else {
                        this.tabControl.SelectedIndex = this.selectedIndex;
                    }
                }
                else  {
                    lastCategoryId = Categoria.Default().Id;
                    Settings.Default.lastCategory = lastCategoryId;
                    Settings.Default.Save();
                    if (tabControl.InvokeRequired) {
                        tabControl.Invoke(new Action(()=> {
                            LoadCurrentCategory();
                        }));
                    }
                    else {
                        LoadCurrentCategory();
                    }

                    // Read after the reload, so the index counts tabs of the default category.
                    this.selectedIndex = this.currentEscenas.IndexOf(escena);

                    if (tabControl.InvokeRequired) {
                        tabControl.Invoke(new Action(()=> {
                            this.tabControl.SelectedIndex = this.selectedIndex;
                        }));
                    }
                    else {
                        this.tabControl.SelectedIndex = this.selectedIndex;
                    }
                }
            }
        }

        /// <summary>
        /// Switches to another category and saves it. Before switching, registro gets the name of
        /// the category still current; the tabs are reloaded only when the ID differs.
        /// </summary>
        public void JumpCategory(string catID) {
            Categoria lastCategory = perseo.User.Categorias.Find(c => c.Id == lastCategoryId);
            if (lastCategory != null) {
                registro.setCategory(lastCategory.Name + " (" + lastCategoryId + ")");
            }
            
            if (lastCategoryId != catID) {
                lastCategoryId = catID;
                if (tabControl.InvokeRequired) {
                    tabControl.Invoke(new Action(()=> {
                        LoadCurrentCategory();
                    }));
                }
                else {
                    LoadCurrentCategory();
                }
                
                Settings.Default.lastCategory = lastCategoryId;
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Marshals to the UI thread, since voice, card and network input can call this from other
        /// threads.
        /// </summary>
        public void Run(int scene, int button)
        {
            if(InvokeRequired) {
                Invoke(new Action(() => {
                    this.run(scene, button);
                }));
            }
            else {
                this.run(scene, button);
            }
        }


        /// <summary>
        /// Scene -1 is a general command: button 1 lowers the volume, 2 raises it, 0 stops
        /// everything. Otherwise scene and button index perseo.User.Escenas and its Celdas;
        /// out-of-range pairs and negative buttons do nothing.
        /// </summary>
        private void run(int scene, int button) {
            if (scene == -1) {
                if (button == 1) {
                    volume.Down();
                }
                else if (button == 2) {
                    volume.Up();
                }
                else if (button == 0) {
                    registro.Save("Info", "Stop");
                    perseo.User.Stop(true);
                }
            }
            else if (scene >= 0 && button >= 0) {
                if (perseo.User.Escenas != null && perseo.User.Escenas.Count > scene && perseo.User.Escenas[scene].Celdas != null && perseo.User.Escenas[scene].Celdas.Count > button)
                {
                    Escena escena = perseo.User.Escenas[scene];
                    // The log line puts ';' before and after each field: scene 0 named A with ID x
                    // and button 3 named B gives ";0;A;x;3;B;".
                    registro.Save("Scene and button", ";" +
                        scene + ";" +
                        escena.Name + ";" +
                        escena.Id + ";" +
                        button + ";" +
                        escena.Celdas[button].Name + ";");
                    
                    // The cell is played, then stopped after a 100 ms pause that runs on the UI
                    // thread.
                    perseo.User.Escenas[scene].Celdas[button].Play();
                    Thread.Sleep(100);
                    perseo.User.Escenas[scene].Celdas[button].Stop();
                }
            }
        }
        
        /// <summary>
        /// Resolves a recognized phrase in priority order, acting only on the first match: general
        /// commands, then commands of the scene on the selected tab, then jumps to scenes in the
        /// current category, then any cell command of a scene in the current category.
        /// </summary>
        public void RunText(string str)
        {
            List<Command> results = allcommmands.Where(c => c.escena == -1 && c.commands.Contains(str)).ToList();
            if (results.Count > 0)
            {
                Perseo.Instance.Jumper.Run(results.First().escena, results.First().celda);
                return;
            }

            // Maps the selected tab to its scene's index in perseo.User.Escenas, the numbering
            // that the commands use.
            int indexEnTodos = perseo.User.Escenas.IndexOf(currentEscenas[tabControl.SelectedIndex]);
            // A jump phrase of the scene already shown matches here with cell -2, which run
            // ignores, so the search stops with no action.
            results = allcommmands.Where(c => c.escena == indexEnTodos).Where(c => c.commands.Contains(str)).ToList();
            if (results.Count > 0)
            {
                Perseo.Instance.Jumper.Run(results.First().escena, results.First().celda);
                return;
            }

            results = allcommmands.Where(c => c.celda == -2).Where(c => c.commands.Contains(str)).Where(c => c.escena != -1 && this.currentEscenas.Contains(perseo.User.Escenas[c.escena])).ToList();
            if (results.Count > 0)
            {
                // The command's scene index goes through Jump(int), which also switches category
                // when needed.
                Perseo.Instance.Jumper.Jump(results.First().escena);
                return;
            }

            results = allcommmands.Where(c => c.escena != -1).Where(c => c.commands.Contains(str)).Where(c => this.currentEscenas.Contains(perseo.User.Escenas[c.escena])).ToList();
            if (results.Count > 0)
            {
                Perseo.Instance.Jumper.Run(results.First().escena, results.First().celda);
                return;
            }
        }
        #endregion
        
        #region Events

        public void changeScene(int index) {
            tabControl.SelectedIndex = index;
        }

        private void buttonHome_Click(object sender, EventArgs e)
        {
            tabControl.SelectedIndex = 0;
        }

        /// <summary>
        /// Wraps around: on the first of 4 tabs, Previous goes to tab 3.
        /// </summary>
        private void buttonPrev_Click(object sender, EventArgs e)
        {
            if (tabControl.SelectedIndex != 0) {
                tabControl.SelectedIndex--;
            }
            else {
                tabControl.SelectedIndex = tabControl.TabCount - 1;
            }
        }

        /// <summary>
        /// Wraps around: on the last tab, Next goes back to tab 0.
        /// </summary>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            if (tabControl.SelectedIndex != tabControl.TabCount-1) {
                tabControl.SelectedIndex++;
            }
            else {
                tabControl.SelectedIndex = 0;
            }
        }

        private void buttonVolUp_Click(object sender, EventArgs e)
        {
            volume.Up();
        }

        private void buttonVolDown_Click(object sender, EventArgs e)
        {
            volume.Down();
        }

        private void buttonOff_Click(object sender, EventArgs e)
        {
            perseo.User.Stop(true);
        }
        #endregion
        /// <summary>
        /// Starts a hidden command shell that waits 6 seconds and then launches this executable
        /// again, while this instance closes.
        /// </summary>
        private void buttonRestart_Click(object sender, EventArgs e)
        {
            string argument = "/c \"@ECHO OFF & timeout /t 6 > nul & start \"\" \"$[APPPATH]$\" & exit\"";
            argument = argument.Replace("$[APPPATH]$", Application.ExecutablePath);
            ProcessStartInfo Info = new ProcessStartInfo("cmd", argument);
            Info.WindowStyle = ProcessWindowStyle.Hidden;
            Process.Start(Info);
            Close(); 
        }

        /// <summary>
        /// Each resize sets the navigation bar back to a tenth of the window's width.
        /// </summary>
        private void FormPpal_Resize(object sender, EventArgs e)
        {
            AjustarBarraDeNavegacion();
        }

        /// <summary>
        /// Sets the bar's minimum width to a tenth of the container and gives it exactly that: 1200
        /// pixels wide gives a 120-pixel bar with the splitter at 1080. Values that SplitContainer
        /// rejects, as on a very small window, throw and are ignored.
        /// </summary>
        private void AjustarBarraDeNavegacion()
        {
            try {
                splitContainer.Panel2MinSize = splitContainer.Width / 10;
                splitContainer.SplitterDistance = splitContainer.ClientSize.Width - splitContainer.Panel2MinSize;
            }
            catch {}
        }

        /// <summary>
        /// Opens the Windows display settings page through explorer with the ms-settings URI.
        /// </summary>
        private void buttonMaxScreens_Click(object sender, EventArgs e)
        {
            Process.Start(new ProcessStartInfo("explorer.exe", "ms-settings:display"));
        }

        /// <summary>
        /// A 14-digit local timestamp, with the hour on the 12-hour clock, followed by 4 random
        /// lowercase letters, 18 characters in all.
        /// </summary>
        private static string getRandomInstallationID() {
            string id = DateTime.Now.ToString("yyyyMMddhhmmss");
            var random = new Random();

            foreach (int index in Enumerable.Range(0, 4)) {
                const string chars = "abcdefghijklmnopqrstuvwxyz";
                id += chars[random.Next(chars.Length)];
            }
            return id;
        }

        /// <summary>
        /// Setting 1 turns usage logging on; -1 shows the banner that asks the user; any other
        /// value, such as 0, does neither.
        /// </summary>
        private void checkRegistro() {
            int registroUsoConfig = Settings.Default.registroDeUso;

            registro.registrar = (registroUsoConfig == 1);
            registro.language = Lang.Current;
            panelRegistroDeUso.Visible = (registroUsoConfig == -1);
        }

        /// <summary>
        /// Only a confirmed, different category reloads the tabs; the scenes are unchanged, so
        /// LoadUser is not needed.
        /// </summary>
        private void buttonCategorias_Click(object sender, EventArgs e) {
            FormSelectCategory fsc = new FormSelectCategory();
            fsc.ShowDialog();
            if (fsc.DialogResult == DialogResult.OK && fsc.selectedCategory != this.lastCategoryId) {
                this.lastCategoryId = fsc.selectedCategory;
                Settings.Default.lastCategory = lastCategoryId;
                Settings.Default.Save();
                LoadCurrentCategory();
            }
        }

        /// <summary>
        /// Adds content from a .bjx file through FormImportar, which receives the categories and
        /// the file; after OK the pages are rebuilt from perseo.User as the dialog left it.
        /// </summary>
        private void addFromFileToolStripMenuItem_Click(object sender, EventArgs e) {
            StopCardInputUser();

            OpenFileDialog ofd = new OpenFileDialog {
                InitialDirectory = Settings.Default.LastDirExp,
                Filter = Resources.FiltroExportar + "|*.bjx",
            };
            ofd.InitialDirectory = Directory.Exists(ofd.InitialDirectory) ? ofd.InitialDirectory : Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            if (ofd.ShowDialog() == DialogResult.OK) {
                Settings.Default.LastDirExp = Path.GetDirectoryName(ofd.FileName);

                FormImportar formImportar = new FormImportar(perseo.User.Categorias) { FileName = ofd.FileName };
                if(formImportar.ShowDialog() == DialogResult.OK) {
                    Cursor.Current = Cursors.WaitCursor;

                    //Reloading GUI
                    this.tabControl.TabPages.Clear();
                    LoadUser();
                    LoadCurrentCategory();
                    
                    Cursor.Current = Cursors.Default;
                }
            }

            input.Resume();
            StartSpeechReco();
            cardManager.Start();
        }

        /// <summary>
        /// Shows the what's-new dialog on demand, without pausing the inputs the way other dialogs
        /// do.
        /// </summary>
        private void whatsNewInVELDAREX17ToolStripMenuItem1_Click(object sender, EventArgs e) {
            FormNovedades fn = new FormNovedades();
            fn.ShowDialog();
        }
    }
}
