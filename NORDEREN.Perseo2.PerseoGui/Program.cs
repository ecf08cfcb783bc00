/*
 * Starts the single-instance desktop application and takes control commands over UDP. Main takes a
 * named mutex, routes both kinds of unhandled exception to ShowError, restores user settings and
 * fills the shared error report with version, license, channel and installation id. It then picks
 * the UI culture, shows the splash screen and blocks in the main form's message loop. The mutex is
 * released and the process exited when that loop ends or fails. ShowError logs the exception, may
 * tell the user, closes every screen and saves the report, while UdpInput, once started, hands
 * each JSON datagram to the jumper of Perseo.Instance on its own background thread.
 */
using NORDEREN.libUtil;
using NORDEREN.Perseo2.libperseo;
using NORDEREN.Perseo2.libMM;
using NORDEREN.Perseo2.PerseoGui.Properties;
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;


namespace NORDEREN.Perseo2.PerseoGui
{
    static class Program
    {
        // user32 is Windows' own: elsewhere (Mono) the message stays unregistered.
        public static readonly int WM_SHOWME = Environment.OSVersion.Platform == PlatformID.Win32NT ? RegisterWindowMessage("WM_SHOWME") : 0;
        /// <summary>
        /// Error report shared by Main, which fills its identity fields, and ShowError, which adds
        /// the message text and saves it.
        /// </summary>
        private static libbjerror.SaveError saveError = new libbjerror.SaveError();

        /// <summary>
        /// Name of the system-wide mutex; a second process opening the same name finds it held by
        /// the first.
        /// </summary>
        private const string GUID = "{B8C5F689-EB4D-440d-9FEC-C500C2EDEBB8}";
        /// <summary>
        /// Prefix of the Version string; the build date is appended to it.
        /// </summary>
        private const string VERSION = "1.7.";
        /// <summary>
        /// Created when the type is initialised and asks for initial ownership; in a second process
        /// the name already exists, so ownership is not granted and the wait in Main fails at once.
        /// </summary>
        private static Mutex mutex = new Mutex(true, GUID);

        /// <summary>
        /// Kept in a public static field, so it can still be reached once Main has moved on to the
        /// message loop.
        /// </summary>
        public static FormSplashScreen fss;

        [DllImport("user32.dll")]
        private static extern bool SetProcessDPIAware();

        /// <summary>
        /// Handle value that makes PostMessage deliver to every top-level window.
        /// </summary>
        public const int HWND_BROADCAST = 0xffff;
        [DllImport("user32")]
        public static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);
        /// <summary>
        /// Every process registering the same string gets the same message number, which is how
        /// separate processes agree on WM_SHOWME.
        /// </summary>
        [DllImport("user32")]
        public static extern int RegisterWindowMessage(string message);

        /// <summary>
        /// Build counts days from the base date in the code and Revision counts two-second steps
        /// after midnight. For example, Revision 43200 adds 86400 seconds, a full day, so the date
        /// moves one day past Build. The result is the prefix followed by the year, a two-digit
        /// month and a two-digit day.
        /// </summary>
        public static string Version
        {
            get
            {
                Version version = Assembly.GetExecutingAssembly().GetName().Version;
                DateTime dtAfter2000 = new DateTime(2000, 1, 1);
                dtAfter2000 = dtAfter2000.AddDays(version.Build);
                DateTime dtBuild = dtAfter2000.AddSeconds(version.Revision * 2);
                return string.Format("{0}{1}{2:D2}{3:D2}",
                    VERSION, dtBuild.Year, dtBuild.Month, dtBuild.Day);
            }
        }

        /// <summary>
        /// HandleProcessCorruptedStateExceptions lets the catch below also receive corrupted-state
        /// exceptions such as access violations. Only the process that wins the mutex runs the
        /// application; any other shows a notice and returns.
        /// </summary>
        [STAThreadAttribute]
        [HandleProcessCorruptedStateExceptions]
        static void Main()
        {
            // DPI awareness must be set before any window exists; the call is made only from NT
            // major version 6 on.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6) SetProcessDPIAware();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.AppStarting;

            // A zero timeout returns at once: true in the process that already owns the mutex,
            // false in any other.
            if (mutex.WaitOne(TimeSpan.Zero, true))
            {
                try
                {
                    //Crear control de excepciones
                    Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
                    // CatchException sends UI-thread exceptions to the ThreadException handler
                    // instead of the default dialog; this must be set before any window is
                    // created.
                    Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

                    //This handles exceptions thrown by any other thread other than the UI thread.  
                    AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

                    Logger.GetInstance().AppVersion = Version;

                    Application.EnableVisualStyles();
                    // Both calls must come before the first window, which is why they precede the
                    // splash screen.
                    Application.SetCompatibleTextRenderingDefault(false);

                    #region account settings
                    try
                    {
                        // A corrupt user settings file throws ConfigurationException here, which
                        // the catch below handles.
                        Properties.Settings.Default.Reload();
                        if (Properties.Settings.Default.CallUpgrade) { //if settings file exists, import user settings from the following older version
                            // Upgrade copies values from a previous version's settings; the
                            // cleared flag stays in memory until the settings are saved.
                            Properties.Settings.Default.Upgrade();
                            Properties.Settings.Default.CallUpgrade = false;
                        }
                    }
                    catch (ConfigurationException cex) //Settings file is corrupt.
                    {
                        // The user is told first, because the process is killed at the end of this
                        // block.
                        MessageBox.Show("VELDAREX Server has detected that your user settings file has become corrupted. This may be due to a crash or improper exiting of the program.\n\nVELDAREX Server will reset your user settings and close itself (Don't be afraid, no information will be lost.)\n\nPlease, press OK and restart VELDAREX Server afterwards.", "VELDAREX Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        string filename = null;
                        // The path may sit on the exception itself or on an inner
                        // ConfigurationException; with neither, nothing is deleted and a second
                        // message is shown.
                        if (cex.Filename != null)
                        {
                            filename = cex.Filename;
                        }
                        else if (cex.InnerException is ConfigurationException)
                        {
                            filename = ((ConfigurationException)cex.InnerException).Filename;
                        }
                        if (filename != null)
                        {
                            // With the file gone, the next start falls back to default settings.
                            File.Delete(filename);
                        }
                        else
                        {
                            MessageBox.Show("Oops. Unable to reset user settings.\n\nPlease, contact Contoso!", "VELDAREX Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        // Kill ends the process at once, so the finally block below does not run
                        // and ReleaseMutex is never called.
                        Process.GetCurrentProcess().Kill();
                    }
                    #endregion


                    //Si hago referencia al objeto Saverror, ya se inicializan todos los datos necesarios
                    saveError.CurrentVersion = Version;
                    // getCustomVersionName returns null when CustomName.dat is absent, and string
                    // concatenation treats null as empty, so the id is then the fixed prefix
                    // alone.
                    saveError.Id = "VELDAREX" + getCustomVersionName();

                    string customNameFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CustomName.dat");
                    // Read from the base directory: slashes become spaces, then the text is
                    // trimmed and upper-cased, so " ab/cd " becomes "AB CD"; a missing file gives
                    // an empty channel.
                    string customName = File.Exists(customNameFilePath) ? File.ReadAllText(customNameFilePath).Replace('/', ' ').Trim().ToUpper() : "";
                    saveError.licence = Perseo.Instance.License.ToString();
                    saveError.channel = customName;
                    // An empty id means none exists yet; one is generated and saved, so later
                    // starts reuse it.
                    string installationID = NORDEREN.Perseo2.PerseoGui.Properties.Settings.Default.InstallationID;
                    saveError.AppName = Resources.AppName;
                    //set random installation id
                    if (String.IsNullOrEmpty(installationID))
                    {
                        installationID = getRandomInstallationID();
                        NORDEREN.Perseo2.PerseoGui.Properties.Settings.Default.InstallationID = installationID;
                        NORDEREN.Perseo2.PerseoGui.Properties.Settings.Default.Save();
                    }
                    saveError.installationId = installationID;

                    //YouTube
                    NORDEREN.Perseo2.libMM.Media.IsYEBanned = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "ru" ||
                                                        (!String.IsNullOrEmpty(Lang.Current) && Lang.Current == "ru");

                    // The flag above reads the system UI culture, since it is computed before the
                    // culture is replaced here. With no chosen language, the system culture is
                    // kept when the first two characters of its name ("fr" from "fr-FR") are an
                    // available key; otherwise English is used.
                    if (String.IsNullOrEmpty(Lang.Current))
                    {
                        if (!Lang.Availaible.ContainsKey(Thread.CurrentThread.CurrentUICulture.Name.Substring(0, 2)))
                        {
                            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
                        }
                    }
                    else
                    {
                        // A chosen language wins; if it is not a valid culture name, CultureInfo
                        // throws and the outer catch handles it.
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo(Lang.Current);
                    }

                    // The splash screen appears before the main form is constructed.
                    fss = new FormSplashScreen();
                    fss.Show();
                    
                    try
                    {
                        // Runs a hidden shell command that adds a loopback exemption for an app
                        // package. It is started and not waited on, and a failure is only logged,
                        // so start-up goes on.
                        Process p = new Process();
                        ProcessStartInfo info = new ProcessStartInfo();
                        info.WindowStyle = ProcessWindowStyle.Hidden;  
                        info.FileName = "cmd.exe";
                        info.Arguments = "/C checknetisolation loopbackexempt -a -n=BJLive.VELDAREX_gkvh0w9kg5any";
                        p.StartInfo = info;
                        p.OutputDataReceived += new DataReceivedEventHandler(Process_OutputDataReceived);
                        p.Start();
                    }
                    catch (Exception err)
                    {
                        Logger.GetInstance().Error(err.ToString());
                    }

                    // Lets the splash screen paint before the main form's constructor keeps the
                    // thread busy.
                    Application.DoEvents();
                    // Blocks until the main form closes; everything after it is shutdown.
                    Application.Run(new FormPpal()); //<<<INICIALIZAMOS PPAL>>>     

                }
                catch (Exception ex)
                {
                    // Start-up failures get the same handling as later unhandled ones.
                    ShowError(ex);
                }
                finally
                {
                    // Reached on a normal exit and after a caught error alike; Environment.Exit
                    // then ends the process even if other foreground threads are still running.
                    mutex.ReleaseMutex();
                    Environment.Exit(Environment.ExitCode);
                }
            }
            else
            {
                MessageBox.Show("VELDAREX Server is already running", "VELDAREX Server", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Writes each output line of the shell command to the console with a "&gt;" prefix.
        /// </summary>
        private static void Process_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            Console.WriteLine(">" + e.Data);
        }

        /// <summary>
        /// UI-thread exceptions arrive here because of CatchException mode, and the message loop
        /// keeps running afterwards.
        /// </summary>
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Program.ShowError(e.Exception);
        }

        /// <summary>
        /// Exceptions from other threads; when e.IsTerminating is true, the runtime still ends the
        /// process once this handler returns.
        /// </summary>
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            ShowError((Exception)e.ExceptionObject);
        }



        /// <summary>
        /// Every exception is logged, then the case is chosen by message text. Each of the two
        /// texts checked below gets its own resource dialog and leaves msgError unset, while any
        /// other exception is stored in the report with no dialog. Screens are stopped before they
        /// are closed, and the report is saved last in every case.
        /// </summary>
        public static void ShowError(Exception ex)
        {
            Logger.GetInstance().Error(ex.ToString());

            if (ex.Message.Contains("Unable to connect to NORDEREN-254"))
            {
                MessageBox.Show(Resources.MsgBoxMandoNoConectado, Resources.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (ex.Message.Contains("FTDI Driver"))
            {
                MessageBox.Show(Resources.MsgBoxErrorNoDriver, Resources.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                Program.saveError.msgError = ex.ToString();
            }

            FormScreen.StopAll();
            FormScreen.CloseAll();
            Program.saveError.Save();
        }

        /// <summary>
        /// Appends one line to a fixed path and creates the file when it is missing; the folder
        /// must already exist, or File.AppendText throws.
        /// </summary>
        public static void Log(string txt)
        {
            using (StreamWriter w = File.AppendText("C:\\BJCSHX\\log.txt"))
            {
                w.WriteLine(txt);
            }
        }

        /// <summary>
        /// Reads CustomName.dat beside the executing assembly, trimmed but otherwise unchanged, and
        /// returns null when it is absent, unlike the upper-cased channel read in Main.
        /// </summary>
        private static string getCustomVersionName()
        {
            string file = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "CustomName.dat");
            string customName = null;
            if (File.Exists(file))
            {
                customName = File.ReadAllText(file).Trim();
            }
            return customName;
        }

        private static string getRandomInstallationID()
        {
            // Fourteen digits of local time; hh is the 12-hour clock, so a morning and an evening
            // time give the same digits.
            string installationID = DateTime.Now.ToString("yyyyMMddhhmmss");

            Random rnd = new Random();
            // Four letters follow: Next(0, 26) yields 0 to 25, so 'a' + 0 is 'a' and 'a' + 25 is
            // 'z', and the id is 18 characters long.
            foreach (int i in Enumerable.Range(0, 4))
            {
                int randomAlp = rnd.Next(0, 26);
                char randomLetter = (char)('a' + randomAlp);
                installationID += randomLetter.ToString();
            }

            return installationID;
        }

    }

    /// <summary>
    /// Payload classes for ParseJson; Json.NET fills each public field from the JSON property of
    /// the same name and leaves it at its default, 0 or null, when that property is absent.
    /// </summary>
    class VeldarexMsg
    {
        public int scene;
        public int button;
    }

    class VeldarexJump
    {
        public int jump;
    }

    class VeldarexJumpID
    {
        public string jumpID;
    }

    class VeldarexJumpCategory
    {
        public string jumpCategory;
    }

    class VeldarexText
    {
        public string text;
    }

    /// <summary>
    /// Takes commands as UDP datagrams on port 55555 on every local address. Start launches one
    /// background thread, and Stop closes the socket to break its blocking receive.
    /// </summary>
    class UdpInput
    {
        private const int PORT = 55555;

        /// <summary>
        /// Volatile, so the receive thread sees the value Stop writes instead of a cached one.
        /// </summary>
        private volatile bool listening;
        private Thread listeningThread;
        private UdpClient listener;

        public void Start()
        {
            // listening is set before the thread starts, so a second Start right after this one
            // does not launch another thread.
            if (!listening)
            {
                listeningThread = new Thread(ListenForUdpPackages);
                listeningThread.IsBackground = true;
                listening = true;
                listeningThread.Start();
            }
        }

        /// <summary>
        /// Closing the client makes the pending Receive throw, which ends the loop; the half-second
        /// sleep gives the thread time to finish.
        /// </summary>
        public void Stop()
        {
            if (listener != null)
            {
                listener.Close();
            }
            listener = null;
            listening = false;
            Thread.Sleep(500);
        }

        private void ListenForUdpPackages()
        {
            try
            {
                // Binding happens on the listener thread, so a busy port shows up here and not in
                // Start.
                listener = new UdpClient(PORT);
            }
            catch (SocketException)
            {
                // The port is taken: not listening, so a later Start tries again.
                listening = false;
            }

            if (listener != null)
            {
                // Receive overwrites this with the sender's endpoint for each datagram.
                IPEndPoint groupEP = new IPEndPoint(IPAddress.Any, PORT);

                try
                {
                    while (listening)
                    {
                        byte[] data = listener.Receive(ref groupEP);
                        // Bytes outside the ASCII range decode as '?'.
                        string recv = Encoding.ASCII.GetString(data, 0, data.Length);
                        Logger.GetInstance().Info(string.Format("UdpServer> {0}", recv));

                        ParseMessage(recv);
                    }
                }
                catch (Exception)
                {
                    // Any receive failure, including the one Stop causes, ends the thread once the
                    // finally block has closed the socket.
                    return;
                }
                finally
                {
                    // Read once, as Stop may clear the field meanwhile.
                    listener?.Close();
                }
            }
        }

        private void ParseMessage(string msg)
        {
            // Only text containing '{' is treated as JSON; anything else is dropped after being
            // logged above.
            if (msg.Contains("{"))
            {
                ParseJson(msg);
            }
        }

        /// <summary>
        /// The branch is chosen by substring tests on the raw text, in order. "jumpCategory" and
        /// "jumpID" both contain "jump", so they must be tested before it; for example,
        /// {"jumpID":"a"} fails "scene" and "jumpCategory", matches "jumpID" and calls Jump with a
        /// string. Commands run on the UDP thread. Bad JSON and jumper errors are swallowed, and a
        /// null Jumper drops the command.
        /// </summary>
        private void ParseJson(string msg)
        {
            try
            {
                if (msg.Contains("scene"))
                {
                    VeldarexMsg command = Newtonsoft.Json.JsonConvert.DeserializeObject<VeldarexMsg>(msg);
                    if (Perseo.Instance.Jumper != null)
                    {
                        Perseo.Instance.Jumper.Run(command.scene, command.button);
                    }
                }
                else if (msg.Contains("jumpCategory"))
                {
                    VeldarexJumpCategory command = Newtonsoft.Json.JsonConvert.DeserializeObject<VeldarexJumpCategory>(msg);
                    if (Perseo.Instance.Jumper != null)
                    {
                        Perseo.Instance.Jumper.JumpCategory(command.jumpCategory);
                    }
                }
                else if (msg.Contains("jumpID"))
                {
                    VeldarexJumpID command = Newtonsoft.Json.JsonConvert.DeserializeObject<VeldarexJumpID>(msg);
                    if (Perseo.Instance.Jumper != null)
                    {
                        Perseo.Instance.Jumper.Jump(command.jumpID);
                    }
                }
                else if (msg.Contains("jump"))
                {
                    VeldarexJump command = Newtonsoft.Json.JsonConvert.DeserializeObject<VeldarexJump>(msg);
                    if (Perseo.Instance.Jumper != null)
                    {
                        Perseo.Instance.Jumper.Jump(command.jump);
                    }
                }
                else if (msg.Contains("text"))
                {
                    VeldarexText command = Newtonsoft.Json.JsonConvert.DeserializeObject<VeldarexText>(msg);
                    if (Perseo.Instance.Jumper != null)
                    {
                        Perseo.Instance.Jumper.RunText(command.text);
                    }
                }
            }
            catch (Exception)
            {
            }

        }
    }
}
