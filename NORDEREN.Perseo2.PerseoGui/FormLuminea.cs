/*
 * Edits a list of Luminea devices in a modal dialog. The constructor copies the caller's list into
 * Devices. Add and Edit open FormEditLumineaDevice, and Remove deletes the selected entry.
 * RefreshDeviceList sorts Devices by name and rebuilds every row from it, so a row's index is also
 * its index in Devices; each handler relies on that to map the selection back to a device. OK and
 * Cancel only set DialogResult, and the caller reads Devices back afterwards.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NORDEREN.Perseo2.libperseo;
using NORDEREN.Perseo2.PerseoGui.src.gui;

namespace NORDEREN.Perseo2.PerseoGui
{
    public class FormLuminea : Form
    {
        private IContainer components;
        private Button bAdd;
        private Button bEdit;
        private Button bRemove;
        private Button buttonOK;
        private Button buttonCancelar;
        private ListView lvLuminea;
        private ColumnHeader chDevice;
        private ColumnHeader chUseMode;

        public List<LumineaDevice> Devices { get; set; }
        
        public FormLuminea(List<LumineaDevice> devices)
        {
            // A new list is filled so that adding or removing entries here does not change the
            // caller's list; the caller sees the result only by reading Devices.
            Devices = new List<LumineaDevice>();
            Devices.AddRange(devices);
            InitializeComponent();
        }

        private void FormLuminea_Load(object sender, EventArgs e)
        {
            RefreshDeviceList();
        }

        private void RefreshDeviceList()
        {
            // Sorting in place keeps Devices in the same order as the rows built below, which is
            // what lets a selected row index be used directly as a list index.
            Devices.Sort(delegate(LumineaDevice d1, LumineaDevice d2) { return String.Compare(d1.Name, d2.Name); });
            lvLuminea.Items.Clear();
            foreach (LumineaDevice d in Devices)
            {
                lvLuminea.Items.Add(new ListViewItem(new String[] { d.Name, d.getMode()}));
            }
            // Items.Clear drops the selection, so Edit and Remove stay disabled until a row is
            // chosen again.
            bRemove.Enabled = bEdit.Enabled = false;
        }

        private void bRemove_Click(object sender, EventArgs e)
        {
            Devices.RemoveAt(lvLuminea.SelectedIndices[0]);
            RefreshDeviceList();
        }

        private void bAdd_Click(object sender, EventArgs e)
        {
            using FormEditLumineaDevice dlg = new FormEditLumineaDevice();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Devices.Add(dlg.newLuminea);
                RefreshDeviceList();
            }
        }

        private void bEdit_Click(object sender, EventArgs e)
        {
            using FormEditLumineaDevice dlg = new FormEditLumineaDevice();
            // The dialog receives the device at the selected row's index, which matches its
            // position in Devices because of the sort in RefreshDeviceList.
            dlg.newLuminea = Devices[lvLuminea.SelectedIndices[0]];
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Devices[lvLuminea.SelectedIndices[0]] = dlg.newLuminea; // Not usefull cause send by ref but I keep this security
                RefreshDeviceList();
            }
        }

        private void lvLuminea_SelectedIndexChanged(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one row is selected and index 0 is the only one Edit
            // and Remove use.
            bEdit.Enabled = bRemove.Enabled = (lvLuminea.SelectedIndices.Count > 0);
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormLuminea));
            this.bAdd = new Button();
            this.bEdit = new Button();
            this.bRemove = new Button();
            this.buttonOK = new Button();
            this.buttonCancelar = new Button();
            this.lvLuminea = new ListView();
            this.chDevice = new ColumnHeader();
            this.chUseMode = new ColumnHeader();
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
            // lvLuminea
            // 
            resources.ApplyResources(this.lvLuminea, "lvLuminea");
            this.lvLuminea.Columns.AddRange(new ColumnHeader[] { this.chDevice, this.chUseMode });
            this.lvLuminea.FullRowSelect = true;
            this.lvLuminea.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.lvLuminea.HideSelection = false;
            this.lvLuminea.MultiSelect = false;
            this.lvLuminea.Name = "lvLuminea";
            this.lvLuminea.UseCompatibleStateImageBehavior = false;
            this.lvLuminea.View = View.Details;
            this.lvLuminea.SelectedIndexChanged += new EventHandler(this.lvLuminea_SelectedIndexChanged);
            // 
            // chDevice
            // 
            resources.ApplyResources(this.chDevice, "chDevice");
            // 
            // chUseMode
            // 
            resources.ApplyResources(this.chUseMode, "chUseMode");
            // 
            // FormLuminea
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lvLuminea);
            this.Controls.Add(this.bAdd);
            this.Controls.Add(this.bEdit);
            this.Controls.Add(this.bRemove);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancelar);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "FormLuminea";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.FormLuminea_Load);
            this.ResumeLayout(false);
        }

    }
}
