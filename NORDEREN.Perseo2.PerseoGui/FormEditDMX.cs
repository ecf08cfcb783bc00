/*
 * The caller sets DmxDevice and IsNew before the form is shown. Load copies the device into the
 * controls, and the type is chosen from the sign of Code. OK parses and checks the slot text, then
 * writes every field back into the same Device object. Cancel writes nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using NORDEREN.Perseo2.libperseo;

namespace NORDEREN.Perseo2.PerseoGui
{
    /// <summary>
    /// Edits one DMX device in place: its name (only while new, because actions name their device),
    /// its start channel (Code) and its slot layout (Extra, the list DMX.RGB reads: "R", "G", "B",
    /// "L", a fixed value or "-1" for an unused slot), or a network lamp (Code below 0, Extra its
    /// IP addresses).
    /// </summary>
    public class FormEditDMX : Form
    {
        public Device DmxDevice { get; set; }
        public bool IsNew { get; set; }

        private TextBox textBoxName;
        private ComboBox comboBoxType;
        private NumericUpDown nupChannel;
        private Label labelSlots;
        private TextBox textBoxSlots;
        private CheckBox checkBoxNoTodos;
        private Button buttonOK;
        private Button buttonCancelar;

        public FormEditDMX()
        {
            InitializeComponent();
        }

        private void FormEditDMX_Load(object sender, EventArgs e)
        {
            textBoxName.Text = DmxDevice.Name;
            textBoxName.Enabled = IsNew;
            // Index 0 is DMX and index 1 is a network lamp. Setting it raises
            // SelectedIndexChanged, which updates the channel box and the slot label.
            comboBoxType.SelectedIndex = DmxDevice.Code < 0 ? 1 : 0;
            // Clamped because a network lamp's negative Code would be out of range. For example, a
            // Code below 1 shows as 1.
            nupChannel.Value = Math.Max(nupChannel.Minimum, Math.Min(nupChannel.Maximum, DmxDevice.Code));
            List<string> extra = DmxDevice.Extra as List<string>;
            // A DMX device with no layout starts with "R, G, B". A network lamp with no addresses
            // starts empty.
            textBoxSlots.Text = extra != null ? String.Join(", ", extra) : DmxDevice.Code < 0 ? "" : "R, G, B";
            checkBoxNoTodos.Checked = DmxDevice.noTodos;
        }

        private void comboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            nupChannel.Enabled = comboBoxType.SelectedIndex == 0;
            labelSlots.Text = comboBoxType.SelectedIndex == 0 ? "Slots (R, G, B, L, a value 0-255, -1 unused):" : "IP addresses:";
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            bool network = comboBoxType.SelectedIndex == 1;
            // Commas, spaces and semicolons all separate entries, and empty entries are dropped.
            // DMX slots are upper-cased, so "r, g;b" becomes R, G, B. Addresses stay as typed.
            List<string> slots = textBoxSlots.Text.Split(new char[] { ',', ' ', ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => network ? s : s.ToUpperInvariant()).ToList();
            IPAddress ip;
            // A non-blank name is always required. A network lamp also needs at least one address,
            // and every entry must parse as an IP address.
            if (textBoxName.Text.Trim().Length == 0 || (network && (slots.Count == 0 || !slots.All(s => IPAddress.TryParse(s, out ip)))))
            {
                MessageBox.Show(network ? "Enter a name and the lamp's IP addresses." : "Enter a name.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // A start channel c with n slots uses channels c to c+n-1. For example, start 10 with
            // 4 slots uses 10 to 13, and the last channel must not pass DMX_SIZE.
            if (!network && (int)nupChannel.Value + slots.Count - 1 > DMX.DMX_SIZE)
            {
                MessageBox.Show("The slots run past channel " + DMX.DMX_SIZE + ": lower the start channel or remove slots.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DmxDevice.Name = textBoxName.Text.Trim();
            // A network lamp gets UDPCODE, and the channel box is ignored.
            DmxDevice.Code = network ? DMX.UDPCODE : (int)nupChannel.Value;
            // An empty layout is stored as null, which Load later shows as the "R, G, B" default.
            DmxDevice.Extra = slots.Count > 0 ? slots : null;
            // Comes from the "Leave out of All" box.
            DmxDevice.noTodos = checkBoxNoTodos.Checked;
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.textBoxName = new TextBox { Location = new Point(130, 12), Size = new Size(240, 23) };
            this.comboBoxType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(130, 42), Size = new Size(240, 23) };
            this.comboBoxType.Items.AddRange(new object[] { "DMX", "Network lamp (IP)" });
            this.comboBoxType.SelectedIndexChanged += new EventHandler(this.comboBoxType_SelectedIndexChanged);
            this.nupChannel = new NumericUpDown { Minimum = 1, Maximum = DMX.DMX_SIZE, Location = new Point(130, 72), Size = new Size(80, 23) };
            this.labelSlots = new Label { Location = new Point(12, 104), Size = new Size(358, 20) };
            this.textBoxSlots = new TextBox { Location = new Point(12, 126), Size = new Size(358, 23) };
            this.checkBoxNoTodos = new CheckBox { Text = "Leave out of \"All\"", Location = new Point(12, 158), Size = new Size(358, 24) };
            this.buttonOK = new Button { Text = "OK", Location = new Point(214, 194), Size = new Size(75, 27) };
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancelar = new Button { Text = "Cancel", Location = new Point(295, 194), Size = new Size(75, 27), DialogResult = DialogResult.Cancel };
            this.SuspendLayout();
            this.Controls.Add(new Label { Text = "Name:", Location = new Point(12, 15), AutoSize = true });
            this.Controls.Add(new Label { Text = "Type:", Location = new Point(12, 45), AutoSize = true });
            this.Controls.Add(new Label { Text = "Start channel:", Location = new Point(12, 75), AutoSize = true });
            this.Controls.AddRange(new Control[] { this.textBoxName, this.comboBoxType, this.nupChannel, this.labelSlots, this.textBoxSlots, this.checkBoxNoTodos, this.buttonOK, this.buttonCancelar });
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancelar;
            this.ClientSize = new Size(382, 233);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "FormEditDMX";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "DMX device";
            this.Load += new EventHandler(this.FormEditDMX_Load);
            this.ResumeLayout(false);
        }
    }
}
