using System;
using System.Drawing;
using System.Windows.Forms;

namespace NORDEREN.Perseo2.libMM
{
    public partial class FormScreen
    {
        private System.ComponentModel.IContainer components = null;
        private Button buttonClose;
        private LinkLabel linkLabelBJ;
        private Label labelNoDevice;
        private Vlc.DotNet.Forms.VlcControl vlcPlayerControl;
        private Gecko.GeckoWebBrowser webBrowser;
        private PictureBox pictureBox;
        private Label labelMaxScreens;
        private Label labelBanner;
        private CardPanel cardPanel;
        private PictureBox pictureBoxCard;
        private Label labelCard;
        private Panel labelPanel;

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
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormScreen));
            this.linkLabelBJ = new System.Windows.Forms.LinkLabel();
            this.vlcPlayerControl = new Vlc.DotNet.Forms.VlcControl();
            this.webBrowser = new Gecko.GeckoWebBrowser();
            this.labelBanner = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelMaxScreens = new System.Windows.Forms.Label();
            this.labelNoDevice = new System.Windows.Forms.Label();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.labelPanel = new System.Windows.Forms.Panel();
            this.cardPanel = new CardPanel();
            this.pictureBoxCard = new System.Windows.Forms.PictureBox();
            this.labelCard = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.vlcPlayerControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.labelPanel.SuspendLayout();
            this.cardPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCard)).BeginInit();
            this.SuspendLayout();
            // 
            // linkLabelBJ
            // 
            resources.ApplyResources(this.linkLabelBJ, "linkLabelBJ");
            this.linkLabelBJ.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(152)))), ((int)(((byte)(195)))));
            this.linkLabelBJ.ForeColor = System.Drawing.Color.White;
            this.linkLabelBJ.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabelBJ.LinkColor = System.Drawing.Color.White;
            this.linkLabelBJ.Name = "linkLabelBJ";
            this.linkLabelBJ.TabStop = true;
            this.linkLabelBJ.VisitedLinkColor = System.Drawing.Color.Silver;
            // 
            // vlcPlayerControl
            // 
            this.vlcPlayerControl.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.vlcPlayerControl, "vlcPlayerControl");
            this.vlcPlayerControl.Name = "vlcPlayerControl";
            this.vlcPlayerControl.Spu = -1;
            this.vlcPlayerControl.VlcLibDirectory = null;
            this.vlcPlayerControl.VlcMediaplayerOptions = null;
            this.vlcPlayerControl.VlcLibDirectoryNeeded += this.OnVlcControlNeedLibDirectory;
            // 
            // webBrowser
            // 
            resources.ApplyResources(this.webBrowser, "webBrowser");
            this.webBrowser.FrameEventsPropagateToMainWindow = false;
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.NoDefaultContextMenu = true;
            this.webBrowser.UseHttpActivityObserver = false;
            this.webBrowser.DomClick += this.webBrowser_DomClick;
            // 
            // labelBanner
            // 
            resources.ApplyResources(this.labelBanner, "labelBanner");
            this.labelBanner.ForeColor = System.Drawing.Color.White;
            this.labelBanner.Name = "labelBanner";
            this.labelBanner.TextChanged += LabelCard_TextChanged;
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.BackColor = System.Drawing.Color.Transparent;
            this.buttonClose.FlatAppearance.BorderColor = Color.Black;
            this.buttonClose.FlatAppearance.MouseDownBackColor = Color.FromArgb(224, 224, 224);
            this.buttonClose.FlatAppearance.MouseOverBackColor = Color.Gray;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = false;
            this.buttonClose.Click += this.buttonClose_Click;
            // 
            // labelMaxScreens
            // 
            resources.ApplyResources(this.labelMaxScreens, "labelMaxScreens");
            this.labelMaxScreens.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(152)))), ((int)(((byte)(195)))));
            this.labelMaxScreens.ForeColor = System.Drawing.Color.White;
            this.labelMaxScreens.Name = "labelMaxScreens";
            // 
            // labelNoDevice
            // 
            resources.ApplyResources(this.labelNoDevice, "labelNoDevice");
            this.labelNoDevice.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(152)))), ((int)(((byte)(195)))));
            this.labelNoDevice.ForeColor = System.Drawing.Color.White;
            this.labelNoDevice.Name = "labelNoDevice";
            // 
            // pictureBox
            // 
            resources.ApplyResources(this.pictureBox, "pictureBox");
            this.pictureBox.BackColor = Color.Black;
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.TabStop = false;
            // 
            // labelPanel
            // 
            resources.ApplyResources(this.labelPanel, "labelPanel");
            this.labelPanel.BackColor = Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(152)))), ((int)(((byte)(195)))));
            this.labelPanel.Controls.Add(this.linkLabelBJ);
            this.labelPanel.Controls.Add(this.labelNoDevice);
            this.labelPanel.Controls.Add(this.labelMaxScreens);
            this.labelPanel.Name = "labelPanel";
            // 
            // cardPanel
            // 
            resources.ApplyResources(this.cardPanel, "cardPanel");
            this.cardPanel.BackColor = Color.White;
            this.cardPanel.Controls.Add(this.pictureBoxCard);
            this.cardPanel.Controls.Add(this.labelCard);
            this.cardPanel.Edge = 32;
            this.cardPanel.ForeColor = Color.Black;
            this.cardPanel.Name = "cardPanel";
            // 
            // pictureBoxCard
            // 
            resources.ApplyResources(this.pictureBoxCard, "pictureBoxCard");
            this.pictureBoxCard.Name = "pictureBoxCard";
            this.pictureBoxCard.TabStop = false;
            // 
            // labelCard
            // 
            resources.ApplyResources(this.labelCard, "labelCard");
            this.labelCard.Name = "labelCard";
            this.labelCard.TextChanged += LabelCard_TextChanged;
            // 
            // FormScreen
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Black;
            Controls.Add(cardPanel);
            Controls.Add(labelPanel);
            Controls.Add(labelBanner);
            Controls.Add(buttonClose);
            Controls.Add(pictureBox);
            Controls.Add(vlcPlayerControl);
            Controls.Add(webBrowser);
            FormBorderStyle = FormBorderStyle.None;
            Name = "FormScreen";
            this.FormClosing += FormScreen_FormClosing;
            this.Shown += new System.EventHandler(this.FormScreen_Shown);
            this.Resize += new System.EventHandler(this.FormScreen_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.vlcPlayerControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.labelPanel.ResumeLayout(false);
            this.cardPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCard)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
