/*
 * Manages the RF device list shown in lvRF. Devices is not created here, so the caller must assign
 * it before the form loads, because Load sorts it and builds the rows. Add opens FormEditRF with a
 * fresh device, rejects one whose name and Extra match an existing entry, and re-sorts. Edit
 * copies back only the code and updates that row's third column. Remove deletes the same index
 * from both the list and the view. Because Devices is kept in row order, each handler uses the
 * selected row index directly as a list index.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;
using NORDEREN.Perseo2.libperseo;

namespace NORDEREN.Perseo2.PerseoGui
{
    public class FormRF : Form
    {
        private IContainer components;
        private Button bAdd;
        private Button bEdit;
        private Button bRemove;
        private Button buttonOK;
        private Button buttonCancelar;
        private ListView lvRF;
        private ColumnHeader chDevice;
        private ColumnHeader chAction;
        private ColumnHeader chCode;

        public List<Device> Devices { get; set; }

        public FormRF()
        {
            InitializeComponent();
        }

        private void FormRF_Load(object sender, EventArgs e)
        {
            RefreshDeviceList();
        }

        private void RefreshDeviceList()
        {
            Devices.Sort(delegate(Device d1, Device d2) { return String.Compare(d1.Name, d2.Name); });
            lvRF.Items.Clear();
            foreach (Device d in Devices)
            {
                lvRF.Items.Add(new ListViewItem(new String[] { d.Name, (String) d.Extra, d.Code.ToString()}));
            }
            // Each column gets a third of the control width by integer division; for example, a
            // width of 301 px gives 100 px per column with 1 px left over.
            lvRF.Columns[0].Width = lvRF.Width / 3;
            lvRF.Columns[1].Width = lvRF.Width / 3;
            lvRF.Columns[2].Width = lvRF.Width / 3;
        }

        private void bRemove_Click(object sender, EventArgs e)
        {
            if (lvRF.SelectedIndices.Count < 1) return; // I don't trust of Enabled att :)
            // Devices and the rows share one order, so removing the same index from both keeps
            // them aligned without a full refresh.
            Devices.RemoveAt(lvRF.SelectedIndices[0]);
            lvRF.Items.RemoveAt(lvRF.SelectedIndices[0]);
        }

        private void bAdd_Click(object sender, EventArgs e)
        {
            FormEditRF dlg = new FormEditRF();
            dlg.IsNew = true;
            dlg.RFDevicesList = Devices;
            // The dialog starts from a blank device whose code is preset to 1, and it also
            // receives the whole list through RFDevicesList.
            dlg.RfDevice = new Device();
            dlg.RfDevice.Code = 1;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // A duplicate is a device with the same Name and the same Extra text; on a match a
                // warning is shown and nothing is added.
                if (Devices.FindIndex(delegate(Device dev) { 
                    return (dev.Name == dlg.RfDevice.Name) && ((String)dev.Extra == (String)dlg.RfDevice.Extra);
                }) != - 1)
                {
                    MessageBox.Show(NORDEREN.Perseo2.PerseoGui.Properties.Resources.MsgBoxExistingRFDevice, NORDEREN.Perseo2.PerseoGui.Properties.Resources.AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                Devices.Add(dlg.RfDevice);
                RefreshDeviceList();
            }
        }

        private void bEdit_Click(object sender, EventArgs e)
        {
            if (lvRF.SelectedIndices.Count < 1) return; // I don't trust of Enabled att :)
            FormEditRF dlg = new FormEditRF();
            dlg.IsNew = false;
            dlg.RFDevicesList = Devices;
            dlg.RfDevice = Devices[lvRF.SelectedIndices[0]];
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Only Code is copied back. Name and Extra, which are the sort and duplicate keys,
                // stay as they were, so the row can be patched in place without re-sorting.
                Devices[lvRF.SelectedIndices[0]].Code = dlg.RfDevice.Code;
                lvRF.Items[lvRF.SelectedIndices[0]].SubItems[2].Text = dlg.RfDevice.Code.ToString();
            }
        }

        private void lvRF_SelectedIndexChanged(object sender, EventArgs e)
        {
            bEdit.Enabled = bRemove.Enabled = (lvRF.SelectedIndices.Count > 0);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void buttonCancelar_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormRF));
            this.bAdd = new Button();
            this.bEdit = new Button();
            this.bRemove = new Button();
            this.buttonOK = new Button();
            this.buttonCancelar = new Button();
            this.lvRF = new ListView();
            this.chDevice = new ColumnHeader();
            this.chAction = new ColumnHeader();
            this.chCode = new ColumnHeader();
            this.SuspendLayout();
            // 
            // bAdd
            // 
            resources.ApplyResources(this.bAdd, "bAdd");
            this.bAdd.Name = "bAdd";
            this.bAdd.UseVisualStyleBackColor = true;
            this.bAdd.Click += new EventHandler(this.bAdd_Click);
            // 
            // bEdit
            // 
            resources.ApplyResources(this.bEdit, "bEdit");
            this.bEdit.Name = "bEdit";
            this.bEdit.UseVisualStyleBackColor = true;
            this.bEdit.Click += new EventHandler(this.bEdit_Click);
            // 
            // bRemove
            // 
            resources.ApplyResources(this.bRemove, "bRemove");
            this.bRemove.Name = "bRemove";
            this.bRemove.UseVisualStyleBackColor = true;
            this.bRemove.Click += new EventHandler(this.bRemove_Click);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancelar
            // 
            resources.ApplyResources(this.buttonCancelar, "buttonCancelar");
            this.buttonCancelar.Name = "buttonCancelar";
            this.buttonCancelar.UseVisualStyleBackColor = true;
            this.buttonCancelar.Click += new EventHandler(this.buttonCancelar_Click);
            // 
            // lvRF
            // 
            resources.ApplyResources(this.lvRF, "lvRF");
            this.lvRF.Columns.AddRange(new ColumnHeader[] { this.chDevice, this.chAction, this.chCode });
            this.lvRF.FullRowSelect = true;
            this.lvRF.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.lvRF.HideSelection = false;
            this.lvRF.MultiSelect = false;
            this.lvRF.Name = "lvRF";
            this.lvRF.UseCompatibleStateImageBehavior = false;
            this.lvRF.View = View.Details;
            this.lvRF.SelectedIndexChanged += new EventHandler(this.lvRF_SelectedIndexChanged);
            // 
            // chDevice
            // 
            resources.ApplyResources(this.chDevice, "chDevice");
            // 
            // chAction
            // 
            resources.ApplyResources(this.chAction, "chAction");
            // 
            // chCode
            // 
            resources.ApplyResources(this.chCode, "chCode");
            // 
            // FormRF
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.lvRF);
            this.Controls.Add(this.bAdd);
            this.Controls.Add(this.bEdit);
            this.Controls.Add(this.bRemove);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancelar);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "FormRF";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.FormRF_Load);
            this.ResumeLayout(false);
        }

    }
}
