/*
 * Fills the device list on Load and selects the stored device, which through SelectedIndexChanged
 * rebuilds the action list before the stored action is selected. Changing the device lists the
 * string Extras of RF entries with that name. Only when there are none does it list the effects of
 * the Luminea device with that name. OK replaces accion, which the FormEditAccion base must supply
 * before Load, with a new device action.
 */
using System;
using System.Windows.Forms;
using NORDEREN.Perseo2.libperseo;

namespace NORDEREN.Perseo2.PerseoGui
{
    /// <summary>
    /// Edits a device action: a device of the user's RF or Luminea devices (RFDevice) and one of
    /// its actions (RFAction), the RF device entries' Extra or the Luminea device's effects.
    /// </summary>
    public class FormEditAccionDevice : FormEditAccion
    {
        private Button buttonOK;
        private Button buttonCancel;
        private Label labelAccion;
        private TextBox textBoxName;
        private Label labelDevice;
        private ComboBox cbDevice;
        private Label labelAction;
        private ComboBox cbAction;

        public FormEditAccionDevice()
        {
            InitializeComponent();
        }

        private void FormEditAccion_Load(object sender, EventArgs e)
        {
            textBoxName.Text = accion.Name;
            foreach (Device dev in Perseo.Instance.User.RfDevices)
            {
                // Several RF entries can share one name, one per action, so each name is added
                // once.
                if (!cbDevice.Items.Contains(dev.Name)) cbDevice.Items.Add(dev.Name);
            }
            foreach (LumineaDevice lum in Perseo.Instance.User.LumineaDevices)
            {
                if (!cbDevice.Items.Contains(lum.Name)) cbDevice.Items.Add(lum.Name);
            }
            // This order matters: the device selection fills cbAction before the action is
            // selected. A stored value not in the list leaves no selection.
            cbDevice.SelectedItem = accion.RFDevice;
            cbAction.SelectedItem = accion.RFAction;
        }

        private void cbDevice_SelectedIndexChanged(object sender, EventArgs e)
        {
            string name = (string)cbDevice.SelectedItem;
            cbAction.Items.Clear();
            foreach (Device dev in Perseo.Instance.User.RfDevices)
            {
                // Extra is an object, and only string values, never null, become actions.
                if (dev.Name == name && dev.Extra is string) cbAction.Items.Add(dev.Extra);
            }
            // RF entries win over a Luminea device of the same name.
            if (cbAction.Items.Count > 0) return;
            LumineaDevice lum = Perseo.Instance.User.LumineaDevices.Find(d => d.Name == name);
            if (lum == null) return;
            foreach (Device dev in lum.getFamilyEffectsDevices())
            {
                // Effects are de-duplicated by their Extra value.
                if (!cbAction.Items.Contains(dev.Extra)) cbAction.Items.Add(dev.Extra);
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // A fresh Accion, so any field not set here takes Accion's defaults. If nothing is
            // selected, the device or action is null.
            accion = new Accion
            {
                Name = textBoxName.Text,
                Code = Accion.CODE_DEVICE,
                RFDevice = (string)cbDevice.SelectedItem,
                RFAction = (string)cbAction.SelectedItem
            };
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.labelAccion = new Label();
            this.textBoxName = new TextBox();
            this.labelDevice = new Label();
            this.cbDevice = new ComboBox();
            this.labelAction = new Label();
            this.cbAction = new ComboBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.labelAccion.AutoSize = true;
            this.labelAccion.Location = new System.Drawing.Point(12, 15);
            this.labelAccion.Text = "Name:";
            this.textBoxName.Location = new System.Drawing.Point(110, 12);
            this.textBoxName.Size = new System.Drawing.Size(250, 20);
            this.labelDevice.AutoSize = true;
            this.labelDevice.Location = new System.Drawing.Point(12, 48);
            this.labelDevice.Text = "Device:";
            this.cbDevice.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbDevice.Location = new System.Drawing.Point(110, 45);
            this.cbDevice.Size = new System.Drawing.Size(250, 21);
            this.cbDevice.SelectedIndexChanged += new EventHandler(this.cbDevice_SelectedIndexChanged);
            this.labelAction.AutoSize = true;
            this.labelAction.Location = new System.Drawing.Point(12, 81);
            this.labelAction.Text = "Action:";
            this.cbAction.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbAction.Location = new System.Drawing.Point(110, 78);
            this.cbAction.Size = new System.Drawing.Size(250, 21);
            this.buttonOK.Location = new System.Drawing.Point(204, 115);
            this.buttonOK.Size = new System.Drawing.Size(75, 25);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(285, 115);
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.Text = "Cancel";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(375, 152);
            this.Controls.AddRange(new Control[] { this.labelAccion, this.textBoxName, this.labelDevice, this.cbDevice, this.labelAction, this.cbAction, this.buttonOK, this.buttonCancel });
            this.Name = "FormEditAccionDevice";
            this.Text = "Device";
            this.Load += new EventHandler(this.FormEditAccion_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
