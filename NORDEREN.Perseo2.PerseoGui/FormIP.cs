/*
 * Lists the IPv4 addresses of active Ethernet and wireless adapters and shows the chosen one as a
 * QR code. getAvailableNetworks builds "address - interface name" entries in preference order and
 * stores them in Ip. loadNetworkInformation then shows an error, a single label, or a combo box,
 * depending on how many entries exist. The combo's selection handler and the single-entry path
 * both take the text before the dash and render it with GetQRImage. Retry rebuilds Ip and repeats
 * the layout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

namespace NORDEREN.Perseo2.PerseoGui
{
	public class FormIP : Form
	{
		/// <summary>
		/// Shared between loading and the selection handler; index 0 is the preferred address after
		/// the sorts in getAvailableNetworks.
		/// </summary>
		private List<string> Ip;

		private IContainer components;

		private ComboBox comboIP;

		private Label labelIp;

		private PictureBox pictureBoxQR;

		private Label labelNetworkError;

		private Button buttonRetry;

		private Button buttonClose;

		private TextBox textBox1;

		private PictureBox picBox;

		public FormIP()
		{
			this.InitializeComponent();
			this.Ip = FormIP.getAvailableNetworks();
			this.loadNetworkInformation();
		}

		private void comboIP_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Entries are "address - interface name". IPv4 addresses contain no '-', so the first
			// piece is the bare address.
			string address = this.Ip[this.comboIP.SelectedIndex].Split(new char[]
			{
				'-'
			})[0].Trim();
			// Releases the previous QR bitmap before replacing it, since each selection creates a
			// new one.
			this.pictureBoxQR.Image?.Dispose();
			this.pictureBoxQR.Image = FormIP.GetQRImage(address);
		}

		private void buttonRetry_Click(object sender, EventArgs e)
		{
			// Re-reads the adapters, so a connection made while the form is open can appear
			// without reopening it.
			this.Ip = FormIP.getAvailableNetworks();
			this.loadNetworkInformation();
		}

		public static Bitmap GetQRImage(string IP)
		{
			QRCodeWriter qrcodeWriter = new QRCodeWriter();
			int size = 300;
			// For a short IPv4 string, the matrix comes back at the requested 300×300, so the
			// loops fill the whole bitmap.
			BitMatrix bitMatrix = qrcodeWriter.encode(IP, BarcodeFormat.QR_CODE, size, size, null);
			Bitmap bitmap = new Bitmap(size, size);
			// Loops use the matrix's own dimensions rather than size, so the indexes stay inside
			// the matrix.
			for (int i = 0; i < bitMatrix.Height; i++)
			{
				for (int j = 0; j < bitMatrix.Width; j++)
				{
					// The matrix indexer takes column first, then row, so j is x and i is y.
					if (bitMatrix[j, i])
					{
						bitmap.SetPixel(j, i, Color.Black);
					}
					else
					{
						bitmap.SetPixel(j, i, Color.White);
					}
				}
			}
			return bitmap;
		}

		private static List<string> getAvailableNetworks()
		{
			List<string> addresses = new List<string>();
			List<NetworkInterface> interfaces = new List<NetworkInterface>();
			foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
			{
				// Keeps only Ethernet and Wi-Fi adapters that are up; loopback, tunnel and
				// inactive adapters are skipped.
				if ((networkInterface.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 || networkInterface.NetworkInterfaceType == NetworkInterfaceType.Ethernet) && networkInterface.OperationalStatus == OperationalStatus.Up)
				{
					interfaces.Add(networkInterface);
				}
			}
			// Ethernet sorts before Wireless80211 because ordering uses the enum's numeric value.
			interfaces = (from c in interfaces
			orderby c.NetworkInterfaceType
			select c).ToList<NetworkInterface>();
			// Stable sort: interfaces without DHCP move ahead of DHCP ones, keeping the
			// Ethernet-before-wireless order from the previous sort within each group.
			interfaces = (from c in interfaces
			orderby c.GetIPProperties().GetIPv4Properties().IsDhcpEnabled ? 0 : 1 descending
			select c).ToList<NetworkInterface>();
			foreach (NetworkInterface networkInterface in interfaces)
			{
				foreach (UnicastIPAddressInformation unicastIPAddressInformation in networkInterface.GetIPProperties().UnicastAddresses)
				{
					// Only InterNetwork (IPv4) addresses are kept, which is why splitting on '-'
					// later yields the bare address.
					if (unicastIPAddressInformation.Address.AddressFamily == AddressFamily.InterNetwork)
					{
						addresses.Add(((unicastIPAddressInformation.Address != null) ? unicastIPAddressInformation.Address.ToString() : null) + " - " + networkInterface.Name);
					}
				}
			}
			// A stable descending sort on a bool puts every entry containing that address text
			// first and keeps the earlier order among the rest.
			addresses = (from c in addresses
			orderby c.Contains("192.168.137.1") descending
			select c).ToList<string>();
			return addresses;
		}

		private void loadNetworkInformation()
		{
			// With no usable address, only the error and retry remain visible.
			if (this.Ip.Count == 0)
			{
				this.labelNetworkError.Visible = true;
				this.comboIP.Visible = (this.labelIp.Visible = (this.pictureBoxQR.Visible = false));
				return;
			}
			this.labelNetworkError.Visible = false;
			this.pictureBoxQR.Visible = true;
			// With one address, a plain label replaces the combo box and the QR code is drawn
			// directly, because no selection event will fire.
			if (this.Ip.Count == 1)
			{
				this.labelIp.Visible = true;
				this.comboIP.Visible = false;
				this.labelIp.Text = this.Ip[0];
				string address = this.Ip[0].Split(new char[]
				{
					'-'
				})[0].Trim();
				this.pictureBoxQR.Image = FormIP.GetQRImage(address);
				return;
			}
			this.labelIp.Visible = false;
			this.comboIP.Visible = true;
			// Ip is the data source, so combo indexes match Ip indexes in the selection handler.
			// Setting SelectedIndex to 0 draws the QR code for the preferred address.
			this.comboIP.DataSource = this.Ip;
			this.comboIP.SelectedIndex = 0;
		}

		private void FormIP_Load(object sender, EventArgs e)
		{
			// The warning icon is set at load time from the system icons, not from the form's
			// resources.
			this.picBox.Image = SystemIcons.Warning.ToBitmap();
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
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(FormIP));
			this.comboIP = new ComboBox();
			this.labelIp = new Label();
			this.pictureBoxQR = new PictureBox();
			this.labelNetworkError = new Label();
			this.buttonRetry = new Button();
			this.buttonClose = new Button();
			this.textBox1 = new TextBox();
			this.picBox = new PictureBox();
			((ISupportInitialize)this.pictureBoxQR).BeginInit();
			((ISupportInitialize)this.picBox).BeginInit();
			base.SuspendLayout();
			componentResourceManager.ApplyResources(this.comboIP, "comboIP");
			this.comboIP.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboIP.FormattingEnabled = true;
			this.comboIP.Name = "comboIP";
			this.comboIP.SelectedIndexChanged += this.comboIP_SelectedIndexChanged;
			componentResourceManager.ApplyResources(this.labelIp, "labelIp");
			this.labelIp.Name = "labelIp";
			componentResourceManager.ApplyResources(this.pictureBoxQR, "pictureBoxQR");
			this.pictureBoxQR.Name = "pictureBoxQR";
			this.pictureBoxQR.TabStop = false;
			componentResourceManager.ApplyResources(this.labelNetworkError, "labelNetworkError");
			this.labelNetworkError.Name = "labelNetworkError";
			componentResourceManager.ApplyResources(this.buttonRetry, "buttonRetry");
			this.buttonRetry.Name = "buttonRetry";
			this.buttonRetry.UseVisualStyleBackColor = true;
			this.buttonRetry.Click += this.buttonRetry_Click;
			componentResourceManager.ApplyResources(this.buttonClose, "buttonClose");
			this.buttonClose.DialogResult = DialogResult.Cancel;
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(this.textBox1, "textBox1");
			this.textBox1.BorderStyle = BorderStyle.None;
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			componentResourceManager.ApplyResources(this.picBox, "picBox");
			this.picBox.Name = "picBox";
			this.picBox.TabStop = false;
			componentResourceManager.ApplyResources(this, "$this");
			base.AutoScaleMode = AutoScaleMode.Dpi;
			base.CancelButton = this.buttonClose;
			base.Controls.Add(this.buttonRetry);
			base.Controls.Add(this.buttonClose);
			base.Controls.Add(this.picBox);
			base.Controls.Add(this.textBox1);
			base.Controls.Add(this.labelNetworkError);
			base.Controls.Add(this.comboIP);
			base.Controls.Add(this.labelIp);
			base.Controls.Add(this.pictureBoxQR);
			base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "FormIP";
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.TopMost = true;
			base.Load += this.FormIP_Load;
			((ISupportInitialize)this.pictureBoxQR).EndInit();
			((ISupportInitialize)this.picBox).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
