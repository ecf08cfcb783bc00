using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using NORDEREN.Perseo2.PerseoGui.Properties;
using NORDEREN.Perseo2.libperseo;

namespace NORDEREN.Perseo2.PerseoGui
{
	/// <summary>
	/// Entry 0 of lbDMX is the fixed "all devices" line, so list entry i shows Devices[i - 1].
	/// Devices must be set before the form loads.
	/// </summary>
	public class FormDMX : Form
	{
		public List<Device> Devices { get; set; }

		public FormDMX()
		{
			this.InitializeComponent();
		}

		private void FormDMX_Load(object sender, EventArgs e)
		{
			this.lbDMX.Items.Add(DMX.TODOS.ToString() + " - " + Resources.DMXDeviceAll);
			foreach (Device item in this.Devices)
			{
				this.lbDMX.Items.Add(item.ToString());
			}
			// Only the label reacts to the licence; the list can still be edited.
			if (!Perseo.Instance.License.hasDMXChannels())
			{
				this.labelNoDMXChannels.Visible = true;
			}
		}

		private void listBoxDMX_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Edit and Remove act only on a real device: not on entry 0, and not on -1 when
			// nothing is selected.
			this.bRemove.Enabled = (this.bEdit.Enabled = (this.lbDMX.SelectedIndex > 0));
		}

		private void bRemove_Click(object sender, EventArgs e)
		{
			if (this.lbDMX.SelectedIndex > 0)
			{
				// Devices is updated first, while SelectedIndex still points at the row that the
				// next line removes.
				this.Devices.RemoveAt(this.lbDMX.SelectedIndex - 1);
				this.lbDMX.Items.RemoveAt(this.lbDMX.SelectedIndex);
			}
		}

		private void bAdd_Click(object sender, EventArgs e)
		{
			Device device = new Device
			{
				Name = "",
				Code = 5
			};
			FormEditDMX formEditDMX = new FormEditDMX();
			formEditDMX.DmxDevice = device;
			formEditDMX.IsNew = true;
			if (formEditDMX.ShowDialog() == DialogResult.OK)
			{
				this.lbDMX.Items.Add(formEditDMX.DmxDevice.ToString());
				this.Devices.Add(formEditDMX.DmxDevice);
			}
		}

		private void bEdit_Click(object sender, EventArgs e)
		{
			if (this.lbDMX.SelectedIndex < 1)
			{
				return;
			}
			FormEditDMX formEditDMX = new FormEditDMX
			{
				IsNew = false,
				DmxDevice = this.Devices[this.lbDMX.SelectedIndex - 1]
			};
			if (formEditDMX.ShowDialog() == DialogResult.OK)
			{
				// Only Code is written back to the listed device. The row text is taken from
				// formEditDMX.DmxDevice.
				this.Devices[this.lbDMX.SelectedIndex - 1].Code = formEditDMX.DmxDevice.Code;
				this.lbDMX.Items[this.lbDMX.SelectedIndex] = formEditDMX.DmxDevice.ToString();
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.OK;
		}

		private void buttonCancelar_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(FormDMX));
			this.lbDMX = new ListBox();
			this.buttonOK = new Button();
			this.buttonCancelar = new Button();
			this.bRemove = new Button();
			this.bEdit = new Button();
			this.bAdd = new Button();
			this.labelNoDMXChannels = new Label();
			this.panelLista = new Panel();
			this.panelLista.SuspendLayout();
			base.SuspendLayout();
			componentResourceManager.ApplyResources(this.lbDMX, "lbDMX");
			this.lbDMX.FormattingEnabled = true;
			this.lbDMX.Name = "lbDMX";
			this.lbDMX.SelectedIndexChanged += new EventHandler(this.listBoxDMX_SelectedIndexChanged);
			componentResourceManager.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			componentResourceManager.ApplyResources(this.buttonCancelar, "buttonCancelar");
			this.buttonCancelar.Name = "buttonCancelar";
			this.buttonCancelar.UseVisualStyleBackColor = true;
			this.buttonCancelar.Click += new EventHandler(this.buttonCancelar_Click);
			componentResourceManager.ApplyResources(this.bRemove, "bRemove");
			this.bRemove.Name = "bRemove";
			this.bRemove.UseVisualStyleBackColor = true;
			this.bRemove.Click += new EventHandler(this.bRemove_Click);
			componentResourceManager.ApplyResources(this.bEdit, "bEdit");
			this.bEdit.Name = "bEdit";
			this.bEdit.UseVisualStyleBackColor = true;
			this.bEdit.Click += new EventHandler(this.bEdit_Click);
			componentResourceManager.ApplyResources(this.bAdd, "bAdd");
			this.bAdd.Name = "bAdd";
			this.bAdd.UseVisualStyleBackColor = true;
			this.bAdd.Click += new EventHandler(this.bAdd_Click);
			componentResourceManager.ApplyResources(this.labelNoDMXChannels, "labelNoDMXChannels");
			this.labelNoDMXChannels.Name = "labelNoDMXChannels";
			componentResourceManager.ApplyResources(this.panelLista, "panelLista");
			this.panelLista.Controls.Add(this.lbDMX);
			this.panelLista.Name = "panelLista";
			componentResourceManager.ApplyResources(this, "$this");
			base.AutoScaleMode = AutoScaleMode.Dpi;
			base.Controls.Add(this.panelLista);
			base.Controls.Add(this.labelNoDMXChannels);
			base.Controls.Add(this.bAdd);
			base.Controls.Add(this.bEdit);
			base.Controls.Add(this.bRemove);
			base.Controls.Add(this.buttonOK);
			base.Controls.Add(this.buttonCancelar);
			base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			base.Name = "FormDMX";
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.Load += new EventHandler(this.FormDMX_Load);
			this.panelLista.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		private IContainer components;

		private ListBox lbDMX;

		private Button buttonOK;

		private Button buttonCancelar;

		private Button bRemove;

		private Button bEdit;

		private Button bAdd;

		private Label labelNoDMXChannels;

		private Panel panelLista;
	}
}
