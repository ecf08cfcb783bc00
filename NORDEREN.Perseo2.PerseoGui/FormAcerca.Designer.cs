using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using NORDEREN.Perseo2.PerseoGui.Properties;
using NORDEREN.Perseo2.libperseo;
using NORDEREN.libUtil;

namespace NORDEREN.Perseo2.PerseoGui
{
	public class FormAcerca : Form
	{
		public FormAcerca()
		{
			this.InitializeComponent();
			string text = Perseo.Instance.License.ToString();
			string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CustomName.dat");
			string customName = (File.Exists(path) ? File.ReadAllText(path).Replace('/', ' ').Trim().ToUpper() : "-");
			this.labelAppName.Text += (Util.Isx64() ? " (x64)" : " (x86)");
			this.labelVersion.Text = this.labelVersion.Text.Trim() + " " + Program.Version;
			Label label = this.labelLicense;
			label.Text = label.Text.Trim() + ": " + (string.IsNullOrWhiteSpace(text) ? "-" : text);
			this.labelBranch.Text = this.labelBranch.Text.Trim() + ": " + customName;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.OK;
		}

		private void linkLabelURL_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				new Process
				{
					EnableRaisingEvents = false,
					StartInfo = 
					{
						FileName = "http://www.product-site.example"
					}
				}.Start();
				Cursor.Current = Cursors.Default;
			}
			catch
			{
			}
		}

		private void llCheck_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.Collections.Generic.List<string> missingFiles = Perseo.Instance.User.CheckContents();
			if (missingFiles != null)
			{
				StringBuilder stringBuilder = new StringBuilder();
				foreach (string entry in missingFiles)
				{
					stringBuilder.Append(entry);
					stringBuilder.Append('\n');
				}
				MessageBox.Show(stringBuilder.ToString(), Resources.FilesMissing, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			MessageBox.Show(Resources.EverythingOK, Resources.NoFilesMissing, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		private void llLogs_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			string directoryName = Path.Combine(path, string.Concat(new string[]
			{
				"NORDEREN Adaptaciones",
				Path.DirectorySeparatorChar.ToString(),
				"NORDEREN Control VELDAREX",
				Path.DirectorySeparatorChar.ToString(),
				"Logs"
			}));
			Directory.CreateDirectory(directoryName);
			Process.Start(new ProcessStartInfo
			{
				FileName = directoryName,
				UseShellExecute = true,
				Verb = "open"
			});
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
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(FormAcerca));
			this.pictureBoxLogo = new PictureBox();
			this.buttonOK = new Button();
			this.labelAppName = new Label();
			this.labelVersion = new Label();
			this.linkLabelURL = new LinkLabel();
			this.labelCopy = new Label();
			this.llCheck = new LinkLabel();
			this.labelLicense = new Label();
			this.panelBack = new Panel();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.labelTools = new Label();
			this.llLogs = new LinkLabel();
			this.labelSep = new Label();
			this.labelBranch = new Label();
			((ISupportInitialize)this.pictureBoxLogo).BeginInit();
			this.panelBack.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			base.SuspendLayout();
			componentResourceManager.ApplyResources(this.pictureBoxLogo, "pictureBoxLogo");
			this.pictureBoxLogo.BackColor = Color.White;
			this.pictureBoxLogo.Image = Resources.logo;
			this.pictureBoxLogo.Name = "pictureBoxLogo";
			this.pictureBoxLogo.TabStop = false;
			componentResourceManager.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.BackColor = SystemColors.Control;
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			this.labelAppName.BackColor = Color.White;
			componentResourceManager.ApplyResources(this.labelAppName, "labelAppName");
			this.labelAppName.Name = "labelAppName";
			componentResourceManager.ApplyResources(this.labelVersion, "labelVersion");
			this.labelVersion.BackColor = Color.Transparent;
			this.labelVersion.Name = "labelVersion";
			componentResourceManager.ApplyResources(this.linkLabelURL, "linkLabelURL");
			this.linkLabelURL.BackColor = Color.Transparent;
			this.linkLabelURL.Cursor = Cursors.Default;
			this.linkLabelURL.LinkBehavior = LinkBehavior.NeverUnderline;
			this.linkLabelURL.Name = "linkLabelURL";
			this.linkLabelURL.TabStop = true;
			this.linkLabelURL.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelURL_LinkClicked);
			componentResourceManager.ApplyResources(this.labelCopy, "labelCopy");
			this.labelCopy.BackColor = Color.Transparent;
			this.labelCopy.FlatStyle = FlatStyle.Flat;
			this.labelCopy.Name = "labelCopy";
			componentResourceManager.ApplyResources(this.llCheck, "llCheck");
			this.llCheck.BackColor = Color.White;
			this.llCheck.LinkBehavior = LinkBehavior.NeverUnderline;
			this.llCheck.Name = "llCheck";
			this.llCheck.TabStop = true;
			this.llCheck.LinkClicked += new LinkLabelLinkClickedEventHandler(this.llCheck_LinkClicked);
			componentResourceManager.ApplyResources(this.labelLicense, "labelLicense");
			this.labelLicense.BackColor = Color.Transparent;
			this.labelLicense.Name = "labelLicense";
			componentResourceManager.ApplyResources(this.panelBack, "panelBack");
			this.panelBack.BackColor = Color.White;
			this.panelBack.Controls.Add(this.tableLayoutPanel1);
			this.panelBack.Controls.Add(this.labelLicense);
			this.panelBack.Controls.Add(this.labelCopy);
			this.panelBack.Controls.Add(this.labelVersion);
			this.panelBack.Controls.Add(this.buttonOK);
			this.panelBack.Controls.Add(this.linkLabelURL);
			this.panelBack.Controls.Add(this.labelBranch);
			this.panelBack.Controls.Add(this.labelAppName);
			this.panelBack.Controls.Add(this.pictureBoxLogo);
			this.panelBack.Name = "panelBack";
			componentResourceManager.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.llCheck, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.labelTools, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.llLogs, 3, 0);
			this.tableLayoutPanel1.Controls.Add(this.labelSep, 2, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			componentResourceManager.ApplyResources(this.labelTools, "labelTools");
			this.labelTools.BackColor = Color.White;
			this.labelTools.Name = "labelTools";
			componentResourceManager.ApplyResources(this.llLogs, "llLogs");
			this.llLogs.BackColor = Color.White;
			this.llLogs.LinkBehavior = LinkBehavior.NeverUnderline;
			this.llLogs.Name = "llLogs";
			this.llLogs.TabStop = true;
			this.llLogs.LinkClicked += new LinkLabelLinkClickedEventHandler(this.llLogs_LinkClicked);
			componentResourceManager.ApplyResources(this.labelSep, "labelSep");
			this.labelSep.BackColor = Color.White;
			this.labelSep.Name = "labelSep";
			componentResourceManager.ApplyResources(this.labelBranch, "labelBranch");
			this.labelBranch.BackColor = Color.Transparent;
			this.labelBranch.Name = "labelBranch";
			componentResourceManager.ApplyResources(this, "$this");
			base.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.FromArgb(0, 152, 195);
			base.ControlBox = false;
			base.Controls.Add(this.panelBack);
			base.FormBorderStyle = FormBorderStyle.None;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "FormAcerca";
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			((ISupportInitialize)this.pictureBoxLogo).EndInit();
			this.panelBack.ResumeLayout(false);
			this.panelBack.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			base.ResumeLayout(false);
		}

		private IContainer components;

		private PictureBox pictureBoxLogo;

		private Button buttonOK;

		private Label labelAppName;

		private Label labelVersion;

		private Label labelCopy;

		private LinkLabel linkLabelURL;

		private LinkLabel llCheck;

		private Label labelLicense;

		private Panel panelBack;

		private Label labelBranch;

		private Label labelTools;

		private TableLayoutPanel tableLayoutPanel1;

		private LinkLabel llLogs;

		private Label labelSep;
	}
}
