/*
 * Dialog that adds or edits a Luminea device. When adding, each type chosen in the combo runs its
 * factory and shows the default fields it produces. When editing, the given device is shown and
 * its type and name are locked. The mode combo enables only the fields that mode uses. OK
 * validates the input, writes the fields into the device, rebuilds its family devices and hands it
 * back in newLuminea.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using NORDEREN.Perseo2.libperseo;

namespace NORDEREN.Perseo2.PerseoGui.src.gui
{
    /// <summary>
    /// Adds (newLuminea null) or edits a Luminea device: its type (a new device takes the type's
    /// defaults), name (only while new, because actions name their device), mode, base DMX
    /// address, IP addresses and RF range. OK rebuilds its family devices for the mode.
    /// </summary>
    public class FormEditLumineaDevice : Form
    {
        /// <summary>
        /// The caller sets this to the device to edit, or leaves it null to add one. After OK it
        /// holds the saved device.
        /// </summary>
        public LumineaDevice newLuminea;

        // One factory per LumineaType, in the enum's order.
        private static readonly Func<LumineaDevice>[] factories = {
            LumineaDevice.newTube, LumineaDevice.newFibreOptics, LumineaDevice.newLamp, LumineaDevice.newPlanet,
            LumineaDevice.newCarpet, LumineaDevice.newFountain, LumineaDevice.newCourtain, LumineaDevice.newSky,
            LumineaDevice.newPool, LumineaDevice.newLedLine, () => new LumineaDevice() };
        /// <summary>
        /// Holds a fresh factory result while adding. While editing it is the same object as
        /// newLuminea, so OK changes the caller's device in place.
        /// </summary>
        private LumineaDevice device;
        // The slots of the light entry that createFamilyDevices lays from the base address in DMX modes.
        private const int LightSlots = 8;

        private ComboBox comboBoxType;
        private TextBox textBoxName;
        private ComboBox comboBoxMode;
        private NumericUpDown nupBaseDmx;
        private TextBox textBoxIps;
        private ComboBox comboBoxRango;
        private CheckBox checkBoxGeneral;
        private CheckBox checkBoxNoTodos;
        private Button buttonOK;
        private Button buttonCancelar;

        public FormEditLumineaDevice()
        {
            InitializeComponent();
        }

        private void FormEditLumineaDevice_Load(object sender, EventArgs e)
        {
            if (newLuminea == null)
            {
                // Each index change raises the combo's handler, so these lines build and show the
                // first type's device and set the fields for DMX mode.
                comboBoxType.SelectedIndex = 0;
                comboBoxMode.SelectedIndex = (int)LumineaDevice.ConfigMode.DMX;
                return;
            }
            device = newLuminea;
            comboBoxType.SelectedIndex = (int)device.tipo;
            comboBoxType.Enabled = textBoxName.Enabled = false;
            comboBoxMode.SelectedIndex = (int)device.configMode;
            ShowDevice();
        }

        private void comboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // While editing, Load's own index change lands here, and returning keeps the given
            // device.
            if (newLuminea != null) return;
            // The combo lists the LumineaType names in enum order, so the index picks the matching
            // factory.
            device = factories[comboBoxType.SelectedIndex]();
            ShowDevice();
        }

        private void ShowDevice()
        {
            textBoxName.Text = device.Name;
            // Clamps the value into the control's range of 1 to DMX_SIZE, because Value throws
            // outside it. For example, a base of 0 shows as 1.
            nupBaseDmx.Value = Math.Max(nupBaseDmx.Minimum, Math.Min(nupBaseDmx.Maximum, device.BaseDmx));
            textBoxIps.Text = device.Ips != null ? String.Join(", ", device.Ips) : "";
            comboBoxRango.SelectedIndex = (int)device.Rango;
            checkBoxGeneral.Checked = device.isGeneral;
            checkBoxNoTodos.Checked = device.noTodos;
        }

        private void comboBoxMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            LumineaDevice.ConfigMode mode = (LumineaDevice.ConfigMode)comboBoxMode.SelectedIndex;
            // Wi-Fi uses only the IP list. Both DMX modes use the base address, and only DMX_RF
            // uses the RF range.
            nupBaseDmx.Enabled = mode != LumineaDevice.ConfigMode.WIFI;
            comboBoxRango.Enabled = mode == LumineaDevice.ConfigMode.DMX_RF;
            textBoxIps.Enabled = mode == LumineaDevice.ConfigMode.WIFI;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            LumineaDevice.ConfigMode mode = (LumineaDevice.ConfigMode)comboBoxMode.SelectedIndex;
            List<string> ips = textBoxIps.Text.Split(new char[] { ',', ' ', ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            IPAddress ip;
            // Every entry must parse as an IP address in any mode, even while the box is disabled.
            // Only Wi-Fi needs at least one entry.
            if (textBoxName.Text.Trim().Length == 0 || !ips.All(s => IPAddress.TryParse(s, out ip)) || (mode == LumineaDevice.ConfigMode.WIFI && ips.Count == 0))
            {
                MessageBox.Show("Enter a name, and the IP addresses for Wi-Fi.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // A base b uses channels b to b+7, so the highest base accepted is DMX_SIZE - 7.
            if (mode != LumineaDevice.ConfigMode.WIFI && (int)nupBaseDmx.Value + LightSlots - 1 > DMX.DMX_SIZE)
            {
                MessageBox.Show("The light's " + LightSlots + " slots run past channel " + DMX.DMX_SIZE + ": lower the base DMX address.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            device.Name = textBoxName.Text.Trim();
            device.BaseDmx = (int)nupBaseDmx.Value;
            // The list is stored in every mode, so a non-Wi-Fi device keeps any valid addresses
            // that were typed.
            device.Ips = ips;
            device.Rango = (LumineaDevice.RangoRF)comboBoxRango.SelectedIndex;
            device.isGeneral = checkBoxGeneral.Checked;
            device.noTodos = checkBoxNoTodos.Checked;
            // Runs after every field is set, so the family devices are built from the new values.
            device.createFamilyDevices(mode);
            newLuminea = device;
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.comboBoxType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(130, 12), Size = new Size(240, 23) };
            this.comboBoxType.Items.AddRange(Enum.GetNames(typeof(LumineaDevice.LumineaType)));
            this.comboBoxType.SelectedIndexChanged += new EventHandler(this.comboBoxType_SelectedIndexChanged);
            this.textBoxName = new TextBox { Location = new Point(130, 42), Size = new Size(240, 23) };
            this.comboBoxMode = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(130, 72), Size = new Size(240, 23) };
            this.comboBoxMode.Items.AddRange(new object[] { "RF + DMX", "DMX", "Wi-Fi" });
            this.comboBoxMode.SelectedIndexChanged += new EventHandler(this.comboBoxMode_SelectedIndexChanged);
            this.nupBaseDmx = new NumericUpDown { Minimum = 1, Maximum = DMX.DMX_SIZE, Location = new Point(130, 102), Size = new Size(80, 23) };
            this.textBoxIps = new TextBox { Location = new Point(130, 132), Size = new Size(240, 23) };
            this.comboBoxRango = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(130, 162), Size = new Size(80, 23) };
            this.comboBoxRango.Items.AddRange(Enum.GetNames(typeof(LumineaDevice.RangoRF)));
            this.checkBoxGeneral = new CheckBox { Text = "General device", Location = new Point(12, 194), Size = new Size(170, 24) };
            this.checkBoxNoTodos = new CheckBox { Text = "Leave out of \"All\"", Location = new Point(190, 194), Size = new Size(180, 24) };
            this.buttonOK = new Button { Text = "OK", Location = new Point(214, 230), Size = new Size(75, 27) };
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancelar = new Button { Text = "Cancel", Location = new Point(295, 230), Size = new Size(75, 27), DialogResult = DialogResult.Cancel };
            this.SuspendLayout();
            string[] labels = { "Type:", "Name:", "Mode:", "Base DMX address:", "IP addresses:", "RF range:" };
            for (int i = 0; i < labels.Length; i++)
            {
                this.Controls.Add(new Label { Text = labels[i], Location = new Point(12, 15 + i * 30), AutoSize = true });
            }
            this.Controls.AddRange(new Control[] { this.comboBoxType, this.textBoxName, this.comboBoxMode, this.nupBaseDmx, this.textBoxIps, this.comboBoxRango, this.checkBoxGeneral, this.checkBoxNoTodos, this.buttonOK, this.buttonCancelar });
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancelar;
            this.ClientSize = new Size(382, 269);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "FormEditLumineaDevice";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Luminea device";
            this.Load += new EventHandler(this.FormEditLumineaDevice_Load);
            this.ResumeLayout(false);
        }
    }
}
