/*
 * Drives the options dialog and its device sub-dialogs, the remote-configuration QR form and the
 * scene import dialog through their real controls, then checks what was persisted. Each test runs
 * on the shared UI thread through Sandbox.OnUi. Handlers for dialogs that a button will open are
 * registered with When before the Press that opens them. Results are read back after the dialog
 * closes: settings through Settings.Reload and user data through Usuario.Load of the user file, so
 * the tests check what was saved and not only what is in memory.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Xml.Serialization;
using NORDEREN.Perseo2.libperseo;
using NORDEREN.Perseo2.PerseoGui;
using NORDEREN.Perseo2.PerseoGui.src.gui;
using Xunit;
using static Perseo.Tests.Dialogs;

namespace Perseo.Tests
{
    /// <summary>
    /// File > Options and File > Add from file, driven as a user drives them: each dialog is shown
    /// modally, its controls are set and its buttons pressed from inside its own message loop.
    /// </summary>
    public class OptionsTests
    {
        /// <summary>
        /// The settings object is taken by reflection from the GUI assembly's Settings.Default
        /// property, so the tests read and write the same instance the forms use.
        /// </summary>
        private static readonly ApplicationSettingsBase Settings = (ApplicationSettingsBase)typeof(FormOpciones).Assembly
            .GetType("NORDEREN.Perseo2.PerseoGui.Properties.Settings").GetProperty("Default").GetValue(null);
        private static Usuario User => NORDEREN.Perseo2.libperseo.Perseo.Instance.User;

        /// <summary>
        /// Calling the empty Init touches Sandbox, so its static constructor runs before the first
        /// test: temporary HOME and XDG folders, the output folder as working directory, and the UI
        /// thread.
        /// </summary>
        public OptionsTests() => Sandbox.Init();

        /// <summary>
        /// This registers the closing of the next message box, so it must be called before the
        /// action that raises one.
        /// </summary>
        private static void CloseMessageBox() => When(f => f.GetType().Name == "MessageBoxForm", f => f.Close());

        private static void Select(ComboBox combo, object item)
        {
            combo.SelectedItem = item;
            // The assert fails here if the combo does not hold the item or refuses it, instead of
            // later with the old selection still in place.
            Assert.Equal(item, combo.SelectedItem);
        }

        [Fact]
        public void UsageLogLanguageAndTheDefaultVoiceAreSavedOnOK() => Sandbox.OnUi(() =>
        {
            // Both settings are first set to values the dialog would not save, so the asserts
            // after Reload can only pass if OK wrote them.
            Settings["registroDeUso"] = -1;
            Settings["TTSVoice"] = "";
            string firstVoice = null;
            Assert.Equal(DialogResult.OK, Run(new FormOpciones(), f =>
            {
                // With TTSVoice emptied, the test expects OK to store the first listed voice as
                // the default.
                firstVoice = (string)Get<ComboBox>(f, "comboBoxVoices").Items[0];
                Get<CheckBox>(f, "checkBoxRegistro").Checked = true;
                // Checking the usage-log box raises a message box, so its closer is registered
                // just before.
                CloseMessageBox();
                Select(Get<ComboBox>(f, "comboBoxIdioma"), "English");
                Press(f, "buttonOK");
            }));
            Settings.Reload();
            Assert.Equal(1, Settings["registroDeUso"]);
            Assert.Equal("en", Lang.Current);
            Assert.Equal(firstVoice, Settings["TTSVoice"]);
        });

        [Fact]
        public void RemoteConfigurationShowsEachIPv4AddressAsAQRCode() => Sandbox.OnUi(() =>
        {
            // The expected list is built with the same filter the form is expected to use:
            // Ethernet or Wi-Fi interfaces that are up, and only their IPv4 addresses, each
            // written as "address - interface name".
            var expected = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => (n.NetworkInterfaceType == NetworkInterfaceType.Ethernet || n.NetworkInterfaceType == NetworkInterfaceType.Wireless80211) && n.OperationalStatus == OperationalStatus.Up)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses.Where(a => a.Address.AddressFamily == AddressFamily.InterNetwork).Select(a => a.Address + " - " + n.Name))
                .ToList();
            // The test needs at least one such address on the machine running it.
            Assert.NotEmpty(expected);
            using (var form = new FormIP())
            {
                var combo = Get<ComboBox>(form, "comboIP");
                // With a single address the form shows it in a label; with several, it lists them
                // in the combo. The test reads whichever one applies.
                var shown = expected.Count == 1 ? new List<string> { Get<Label>(form, "labelIp").Text } : combo.Items.Cast<string>().ToList();
                // Both lists are sorted before comparing, so the order of interfaces does not
                // matter.
                Assert.Equal(expected.OrderBy(s => s), shown.OrderBy(s => s));
                for (int i = 0; i < shown.Count; i++)
                {
                    // Selecting each combo entry in turn is expected to redraw the QR image. With
                    // one address there is nothing to select.
                    if (expected.Count > 1) combo.SelectedIndex = i;
                    var qr = new ZXing.BarcodeReader().Decode((Bitmap)Get<PictureBox>(form, "pictureBoxQR").Image);
                    // The QR code holds only the address: the text before the first '-', trimmed.
                    Assert.Equal(shown[i].Split('-')[0].Trim(), qr.Text);
                }
            }
        });

        [Fact]
        public void ScreensVoiceSpeechAndScanningAreSavedOnOK() => Sandbox.OnUi(() =>
        {
            string voice = null;
            Run(new FormOpciones(), f =>
            {
                // The screen count is chosen by its text, "2", through Select, so the value must
                // be offered by the current licence.
                Select(Get<ComboBox>(f, "comboBoxAvailable"), "2");
                // Primary index 1 is expected to save PrimaryOnTheLeft as false.
                Get<ComboBox>(f, "comboBoxPrimary").SelectedIndex = 1;
                var voices = Get<ComboBox>(f, "comboBoxVoices");
                voices.SelectedIndex = voices.Items.Count - 1;
                voice = (string)voices.SelectedItem;
                Get<ComboBox>(f, "cmbBoxSRState").SelectedIndex = 2;
                Get<NumericUpDown>(f, "numericThreshold").Value = 55;
                Get<CheckBox>(f, "cbScanningEnabled").Checked = true;
                // The interval is entered in seconds and saved in milliseconds: 2.5 becomes the
                // 2500 asserted below.
                Get<NumericUpDown>(f, "nupInterval").Value = 2.5m;
                Press(f, "buttonOK");
            });
            Settings.Reload();
            Assert.Equal(2, Settings["MaxScreens"]);
            Assert.Equal(false, Settings["PrimaryOnTheLeft"]);
            Assert.Equal(voice, Settings["TTSVoice"]);
            Assert.Equal(2, Settings["SpeechRecognizerState"]);
            Assert.Equal(55, Settings["SpeechRecognizerThreshold"]);
            Assert.Equal(true, Settings["ScanningEnabled"]);
            // The interval belongs to the user, not to the settings, so it is read from the saved
            // user file.
            Assert.Equal(2500, Usuario.Load(NORDEREN.Perseo2.libperseo.Perseo.FILE_USER).Interval);
        });

        /// <summary>A controller whose serial matches no product: an unknown licence, one screen.</summary>
        private class UnknownController : NORDEREN.CentralDeviceV2.CDv0
        {
            public override int GetVersion() => 2;
            public override string GetSerial() => "ZZ0001";
        }

        [Fact]
        public void ASecondScreenBeyondTheLicenceIsRefused() => Sandbox.OnUi(() =>
        {
            var perseo = NORDEREN.Perseo2.libperseo.Perseo.Instance;
            // The real licence is kept and put back in the finally block, so the tests that follow
            // keep it even if this one fails.
            License licence = perseo.License;
            perseo.License = new License(new UnknownController());
            try
            {
                Run(new FormOpciones(), f =>
                {
                    var screens = Get<ComboBox>(f, "comboBoxAvailable");
                    CloseMessageBox();
                    // SelectedItem is set directly, not through Select, because the refusal is the
                    // expected result: a message box is shown, and the selection falls back to
                    // "1".
                    screens.SelectedItem = "2";
                    Assert.Equal("1", screens.SelectedItem);
                    Press(f, "buttonOK");
                });
            }
            finally { perseo.License = licence; }
            Settings.Reload();
            Assert.Equal(1, Settings["MaxScreens"]);
        });

        [Fact]
        public void GeneralVoiceCommandsAreSavedOnOK() => Sandbox.OnUi(() =>
        {
            Run(new FormOpciones(), f =>
            {
                // The text boxes are taken by index. The asserts show that index 0 is the "Subir"
                // command and index 4 the "Duerme" command.
                When<FormEditSettingsCommand>(c =>
                {
                    // The surrounding spaces are expected to be trimmed, and an empty command is
                    // expected to be saved as empty.
                    Get<TextBox[]>(c, "textBoxes")[0].Text = " louder ";
                    Get<TextBox[]>(c, "textBoxes")[4].Text = "";
                    Press(c, "buttonOK");
                });
                Press(f, "buttonGeneralCommands");
                // The options dialog is cancelled on purpose: the commands must already have been
                // saved by the sub-dialog's own OK.
                Press(f, "buttonCancelar");
            });
            Settings.Reload();
            Assert.Equal("louder", Settings["SpeechCommandSubir"]);
            Assert.Equal("", Settings["SpeechCommandDuerme"]);
        });

        [Fact]
        public void CancelKeepsTheOldValues() => Sandbox.OnUi(() =>
        {
            int interval = User.Interval;
            // The false value is saved first, so after the Reload that follows Cancel, a true
            // value could only have come from the dialog.
            Settings["ScanningEnabled"] = false;
            Settings.Save();
            Assert.Equal(DialogResult.Cancel, Run(new FormOpciones(), f =>
            {
                Get<NumericUpDown>(f, "nupInterval").Value = 7;
                Get<CheckBox>(f, "cbScanningEnabled").Checked = true;
                Press(f, "buttonCancelar");
            }));
            Settings.Reload();
            Assert.Equal(interval, User.Interval);
            Assert.Equal(false, Settings["ScanningEnabled"]);
        });

        [Fact]
        public void DmxDevicesAreAddedEditedAndRemovedThenSavedWithTheUser() => Sandbox.OnUi(() =>
        {
            // The DMX list starts with one known device, so the add, edit and remove steps have
            // known positions to work with.
            User.DmxDevices = new List<Device> { new Device { Name = "Old", Code = 20, Extra = new List<string> { "R", "G", "B" } } };
            Run(new FormOpciones(), f =>
            {
                When<FormDMX>(d =>
                {
                    var list = Get<ListBox>(d, "lbDMX");
                    When<FormEditDMX>(e =>
                    {
                        Get<TextBox>(e, "textBoxName").Text = "Spot";
                        // The test expects channel 509 with the five slots below to be refused,
                        // and 508 to be accepted.
                        Get<NumericUpDown>(e, "nupChannel").Value = 509;
                        Get<TextBox>(e, "textBoxSlots").Text = "r, g, b, 255, -1";
                        CloseMessageBox();
                        Press(e, "buttonOK");
                        // After the refusal the dialog result stays None, so the same edit dialog
                        // is still open for the second try.
                        Assert.Equal(DialogResult.None, e.DialogResult);
                        Get<NumericUpDown>(e, "nupChannel").Value = 508;
                        Press(e, "buttonOK");
                    });
                    Press(d, "bAdd");
                    // The list's entry 0 is not a device here: Old is at index 1 and the added
                    // Spot comes after it.
                    list.SelectedIndex = 1;
                    When<FormEditDMX>(e =>
                    {
                        // When an existing device is edited, its name cannot be changed.
                        Assert.False(Get<TextBox>(e, "textBoxName").Enabled);
                        // Type index 1 turns the device into an IP device, and the slots box then
                        // holds its address, as the list text below shows.
                        Get<ComboBox>(e, "comboBoxType").SelectedIndex = 1;
                        Get<TextBox>(e, "textBoxSlots").Text = "127.0.0.1";
                        Press(e, "buttonOK");
                    });
                    Press(d, "bEdit");
                    Assert.Equal("IP (127.0.0.1) - Old", list.Items[1]);
                    list.SelectedIndex = 1;
                    Press(d, "bRemove");
                    // Only the entries after the first one are compared, so the fixed entry 0 is
                    // left out of the check.
                    Assert.Equal(new[] { "DMX (508) - Spot" }, list.Items.Cast<string>().Skip(1));
                    Press(d, "buttonOK");
                });
                Press(f, "buttonDMX");
                Press(f, "buttonOK");
            });
            Device spot = Usuario.Load(NORDEREN.Perseo2.libperseo.Perseo.FILE_USER).DmxDevices.Single();
            Assert.Equal("Spot", spot.Name);
            Assert.Equal(508, spot.Code);
            // Letters in the slots are expected to be upper-cased and numbers kept as text, so "r,
            // g, b, 255, -1" is saved as five trimmed strings.
            Assert.Equal(new[] { "R", "G", "B", "255", "-1" }, (List<string>)spot.Extra);
        });

        [Fact]
        public void RfDevicesRefuseADuplicateAndAreSavedWithTheUser() => Sandbox.OnUi(() =>
        {
            User.RfDevices = new List<Device> { new Device { Name = "TV", Extra = "OFF", Code = 20 } };
            Run(new FormOpciones(), f =>
            {
                When<FormRF>(r =>
                {
                    // The first entry repeats the existing TV/OFF pair with a new code, 30, and is
                    // expected to be refused with a message box. The second entry, Fan, is
                    // accepted.
                    foreach (var entry in new[] { ("TV", "OFF", 30), ("Fan", "ON", 140) })
                    {
                        // A new handler is registered on each pass, because every press of bAdd
                        // opens its own edit dialog.
                        When<FormEditRF>(e =>
                        {
                            Get<ComboBox>(e, "comboBoxName").Text = entry.Item1;
                            Get<ComboBox>(e, "comboBoxAction").Text = entry.Item2;
                            Get<NumericUpDown>(e, "nupCode").Value = entry.Item3;
                            if (entry.Item3 == 30) CloseMessageBox();
                            Press(e, "buttonOK");
                        });
                        Press(r, "bAdd");
                    }
                    Press(r, "buttonOK");
                });
                Press(f, "buttonRF");
                Press(f, "buttonOK");
            });
            var saved = Usuario.Load(NORDEREN.Perseo2.libperseo.Perseo.FILE_USER).RfDevices;
            // The existing TV keeps code 20, and the saved list is expected in the order Fan, then
            // TV.
            Assert.Equal(new[] { "Fan ON 140", "TV OFF 20" }, saved.Select(d => d.Name + " " + d.Extra + " " + d.Code));
        });

        [Fact]
        public void LumineaDeviceIsAddedWithItsFamilyDevicesAndSaved() => Sandbox.OnUi(() =>
        {
            User.LumineaDevices = new List<LumineaDevice>();
            Run(new FormOpciones(), f =>
            {
                When<FormLuminea>(l =>
                {
                    When<FormEditLumineaDevice>(e =>
                    {
                        // The enum values are cast to int for use as combo indexes, so this relies
                        // on the combo items being in enum order.
                        Get<ComboBox>(e, "comboBoxType").SelectedIndex = (int)LumineaDevice.LumineaType.Tube;
                        Get<ComboBox>(e, "comboBoxMode").SelectedIndex = (int)LumineaDevice.ConfigMode.WIFI;
                        Get<TextBox>(e, "textBoxIps").Text = "127.0.0.1";
                        Press(e, "buttonOK");
                    });
                    Press(l, "bAdd");
                    Press(l, "buttonOK");
                });
                Press(f, "btnLuminea");
                Press(f, "buttonOK");
            });
            LumineaDevice tube = Usuario.Load(NORDEREN.Perseo2.libperseo.Perseo.FILE_USER).LumineaDevices.Single();
            Assert.Equal(LumineaDevice.ConfigMode.WIFI, tube.configMode);
            Assert.Equal(new[] { "127.0.0.1" }, (List<string>)tube.getLightingDevice().Extra);
            // Adding a tube is expected to also create five family-effect devices, besides the
            // lighting device that holds the address.
            Assert.Equal(5, tube.getFamilyEffectsDevices().Count);
        });

        /// <summary>A .bjx package whose user holds the given scenes, all in one category "Pack".</summary>
        private static string Package(string name, params string[] scenes)
        {
            // Each scene is linked both ways: the scene lists the pack's id and the pack lists the
            // scene's id, which is the shape the import reads.
            var pack = new Categoria("Pack");
            var user = new Usuario { Categorias = { Categoria.Default(), pack }, DmxDevices = new List<Device>(), RfDevices = new List<Device>() };
            foreach (string scene in scenes)
            {
                var escena = Escena.Default();
                escena.Name = scene;
                escena.Categorias.Add(pack.Id);
                pack.Escenas.Add(escena.Id);
                user.Escenas.Add(escena);
            }
            // A fresh GUID folder holds only this package's CFG_FILE, so packages built by
            // different tests never mix their files.
            string folder = Path.Combine(Sandbox.Root, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            using (var writer = new StreamWriter(Path.Combine(folder, NORDEREN.Perseo2.libperseo.Perseo.CFG_FILE)))
                new XmlSerializer(typeof(Usuario)).Serialize(writer, user);
            string file = Path.Combine(Sandbox.Root, name + ".bjx");
            using (var zip = new Ionic.Zip.ZipFile(file))
            {
                // The folder's contents are zipped into the .bjx file, which is named after the
                // package.
                zip.AddDirectory(folder);
                zip.Save();
            }
            return file;
        }

        [Fact]
        public void ImportAddsTheChosenScenesToARenamedNewCategoryAndAnExistingOne() => Sandbox.OnUi(() =>
        {
            var existing = new Categoria("Existing");
            var old = Escena.Default();
            // The existing category and its scene are linked both ways, like the package's own
            // scenes, so the import has a real membership to extend.
            old.Categorias.Add(existing.Id);
            existing.Escenas.Add(old.Id);
            User.Escenas = new List<Escena> { old };
            User.Categorias = new List<Categoria> { Categoria.Default(), existing };
            // The id is kept so the test can check later that importing into the category does not
            // replace it.
            string existingId = existing.Id;

            var import = new FormImportar(User.Categorias) { FileName = Package("Show", "One", "Two", "Three") };
            Assert.Equal(DialogResult.OK, Run(import, f =>
            {
                var escenas = Get<CheckedListBox>(f, "clbEscenas");
                Assert.Equal(3, escenas.CheckedItems.Count);
                // All scenes start checked. Unchecking index 1 leaves out "Two".
                escenas.SetItemChecked(1, false);
                // The category box stays disabled until the first OK moves the same dialog from
                // the scenes step to the categories step.
                Assert.False(Get<GroupBox>(f, "groupBoxCat").Enabled);
                Press(f, "buttonOK");
                var categorias = Get<CheckedListBox>(f, "clbCategorias");
                // The new category takes the package's name with a suffix in brackets.
                Assert.StartsWith("Show (", categorias.Items[0].ToString());
                categorias.SelectedIndex = 0;
                When<FormEditCategoriaDeEscena>(e =>
                {
                    Get<TextBox>(e, "textBoxNombre").Text = "Imported";
                    Press(e, "buttonOK");
                });
                Press(f, "btnEdit");
                // As the asserts below show, index 1 is the existing category, so the chosen
                // scenes are added to it as well.
                categorias.SetItemChecked(1, true);
                Press(f, "buttonOK");
            }));

            Usuario saved = Usuario.Load(NORDEREN.Perseo2.libperseo.Perseo.FILE_USER);
            // The empty name is the scene that was already there.
            Assert.Equal(new[] { "", "One", "Three" }, saved.Escenas.Select(e => e.Name));
            Categoria imported = saved.Categorias.Single(c => c.Name == "Imported");
            Categoria kept = saved.Categorias.Single(c => c.Name == "Existing");
            Assert.Equal(existingId, kept.Id);
            Assert.Equal(new[] { existingId }, saved.Escenas[0].Categorias);
            var newIds = saved.Escenas.Skip(1).Select(e => e.Id).ToList();
            Assert.Equal(newIds, imported.Escenas);
            // The existing category keeps its own scene first and then gets the new ones in import
            // order.
            Assert.Equal(new[] { old.Id }.Concat(newIds), kept.Escenas);
            // Each imported scene belongs to the renamed new category first and then to the
            // existing one.
            Assert.All(saved.Escenas.Skip(1), e => Assert.Equal(new[] { imported.Id, existingId }, e.Categorias));
        });

        [Fact]
        public void ImportKeepsTheNewSuffixWhenTheNameIsTaken() => Sandbox.OnUi(() =>
        {
            User.Escenas = new List<Escena> { Escena.Default() };
            // A category named like the package already exists, so it cannot take the new
            // category's name.
            User.Categorias = new List<Categoria> { Categoria.Default(), new Categoria("Pack2") };
            var import = new FormImportar(User.Categorias) { FileName = Package("Pack2", "One") };
            Run(import, f =>
            {
                // The first OK accepts the scenes and the second accepts the categories with their
                // defaults.
                Press(f, "buttonOK");
                Press(f, "buttonOK");
            });
            // The test checks the in-memory user: the new category keeps its bracketed suffix and
            // holds the single imported scene.
            Assert.Contains(User.Categorias, c => c.Name.StartsWith("Pack2 (") && c.Escenas.Count == 1);
        });
    }
}
