/*
 * Shows one RF entry for editing. Load fills the combo boxes from RFDevicesList and RfDevice, and
 * OK checks the text, writes name, action and code back into RfDevice, then closes with
 * DialogResult.OK. The caller must set IsNew, RFDevicesList and RfDevice before showing the form,
 * because Load reads all three.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NORDEREN.Perseo2.libperseo;

namespace NORDEREN.Perseo2.PerseoGui
{
    /// <summary>
    /// Edits one RF device entry: a device name, one of its actions (Extra, such as "OFF", which
    /// Usuario.Stop sends) and the RF code of that action. Name and action are fixed once the entry
    /// exists, because Device actions find their code by them; the names and actions already in
    /// RFDevicesList are offered.
    /// </summary>
    public class FormEditRF : Form
    {
        public bool IsNew { get; set; }
        public List<Device> RFDevicesList { get; set; }
        public Device RfDevice { get; set; }

        private ComboBox comboBoxName;
        private ComboBox comboBoxAction;
        private NumericUpDown nupCode;
        private Button buttonOK;
        private Button buttonCancelar;

        public FormEditRF()
        {
            InitializeComponent();
        }

        private void FormEditRF_Load(object sender, EventArgs e)
        {
            comboBoxName.Items.AddRange(RFDevicesList.Select(d => d.Name).Distinct().ToArray());
            // Offers ON and OFF plus every string action already in the list. Union drops
            // duplicates, so an existing "OFF" appears once, and entries whose Extra is not a
            // string are skipped.
            comboBoxAction.Items.AddRange(new string[] { "ON", "OFF" }.Union(RFDevicesList.Select(d => d.Extra as string).Where(a => a != null)).ToArray());
            comboBoxName.Text = RfDevice.Name;
            comboBoxAction.Text = RfDevice.Extra as string;
            // Name and action can be typed or picked only while the entry is new.
            comboBoxName.Enabled = comboBoxAction.Enabled = IsNew;
            // Clamps the stored code into the spinner's range of 1 to 255, so setting Value cannot
            // throw: a code of 0 shows as 1, and 300 shows as 255.
            nupCode.Value = Math.Max(nupCode.Minimum, Math.Min(nupCode.Maximum, RfDevice.Code));
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Whitespace-only text counts as empty, and returning without setting DialogResult
            // keeps the dialog open.
            if (comboBoxName.Text.Trim().Length == 0 || comboBoxAction.Text.Trim().Length == 0)
            {
                MessageBox.Show("Enter the device and its action.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            RfDevice.Name = comboBoxName.Text.Trim();
            RfDevice.Extra = comboBoxAction.Text.Trim();
            RfDevice.Code = (int)nupCode.Value;
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.comboBoxName = new ComboBox { Location = new Point(100, 12), Size = new Size(220, 23) };
            this.comboBoxAction = new ComboBox { Location = new Point(100, 42), Size = new Size(220, 23) };
            this.nupCode = new NumericUpDown { Minimum = 1, Maximum = 255, Location = new Point(100, 72), Size = new Size(80, 23) };
            this.buttonOK = new Button { Text = "OK", Location = new Point(164, 110), Size = new Size(75, 27) };
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancelar = new Button { Text = "Cancel", Location = new Point(245, 110), Size = new Size(75, 27), DialogResult = DialogResult.Cancel };
            this.SuspendLayout();
            this.Controls.Add(new Label { Text = "Device:", Location = new Point(12, 15), AutoSize = true });
            this.Controls.Add(new Label { Text = "Action:", Location = new Point(12, 45), AutoSize = true });
            this.Controls.Add(new Label { Text = "RF code:", Location = new Point(12, 75), AutoSize = true });
            this.Controls.Add(new Label { Text = "(128 and above: held)", Location = new Point(186, 75), AutoSize = true });
            this.Controls.AddRange(new Control[] { this.comboBoxName, this.comboBoxAction, this.nupCode, this.buttonOK, this.buttonCancelar });
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancelar;
            this.ClientSize = new Size(332, 149);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "FormEditRF";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "RF device";
            this.Load += new EventHandler(this.FormEditRF_Load);
            this.ResumeLayout(false);
        }
    }
}
