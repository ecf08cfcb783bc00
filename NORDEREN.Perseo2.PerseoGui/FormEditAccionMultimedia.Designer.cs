using System.Windows.Forms;

namespace NORDEREN.Perseo2.PerseoGui
{
    partial class FormEditAccionMultimedia
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Button buttonOK;
        private Button buttonCancel;
        private Label labelAccion;
        private TextBox textBoxName;
        private ComboBox cmbScreen;
        private Label lblScreen;
        private Panel pnlImage;
        private ComboBox cmbType;
        private TextBox tbImage;
        private Button btnImageBrowse;
        private Panel pnlVideo;
        private CheckBox chkVideoRepeat;
        private CheckBox chkVideoMute;
        private TextBox tbVideo;
        private Panel pnlWeb;
        private Button btnWebPaste;
        private TextBox tbWeb;
        private ComboBox cmbAdjustImage;
        private Label lblAdjustImage;
        private ComboBox cmbAdjustVideo;
        private Label lblAdjustVideo;
        private CheckBox cbStopOthers;
        private CheckBox cbFadeToBlack;
        private Panel pnlSlideShow;
        private ComboBox cmbAdjustSlideShow;
        private Label lblAdjustSlideShow;
        private CheckBox chkSlideshowRepeat;
        private NumericUpDown nmcSlideshowTime;
        private TextBox tbSlideshow;
        private Button btnSlideshowBrowse;
        private Label lblSecondsPerImage;
        private Label lblSlideshowDuration;
        private Panel pnlYoutube;
        private Button btnYoutubePaste;
        private CheckBox cbYouTubeRepeat;
        private Label labelYoutubeFullScreen;
        private TextBox tbYoutube;
        private Label labelYoutubeRestrictions;
        private Button btnClearBannerImage;
        private PictureBox pbBannerImage;
        private Button btnAddBannerImage;
        private Label lblImage;
        private TextBox txtBanner;
        private Label lblBanner;
        private Button btnVideoBrowse;
        private Label labelType;
        private TabControl tabControlMultimedia;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;




        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEditAccionMultimedia));
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.labelAccion = new Label();
            this.textBoxName = new TextBox();
            this.pnlImage = new Panel();
            this.cmbAdjustImage = new ComboBox();
            this.lblAdjustImage = new Label();
            this.btnImageBrowse = new Button();
            this.tbImage = new TextBox();
            this.labelType = new Label();
            this.cmbType = new ComboBox();
            this.pnlWeb = new Panel();
            this.tbWeb = new TextBox();
            this.btnWebPaste = new Button();
            this.pnlVideo = new Panel();
            this.btnVideoBrowse = new Button();
            this.cbFadeToBlack = new CheckBox();
            this.cmbAdjustVideo = new ComboBox();
            this.lblAdjustVideo = new Label();
            this.chkVideoRepeat = new CheckBox();
            this.chkVideoMute = new CheckBox();
            this.tbVideo = new TextBox();
            this.pnlSlideShow = new Panel();
            this.cmbAdjustSlideShow = new ComboBox();
            this.lblAdjustSlideShow = new Label();
            this.chkSlideshowRepeat = new CheckBox();
            this.nmcSlideshowTime = new NumericUpDown();
            this.tbSlideshow = new TextBox();
            this.btnSlideshowBrowse = new Button();
            this.lblSecondsPerImage = new Label();
            this.lblSlideshowDuration = new Label();
            this.pnlYoutube = new Panel();
            this.btnYoutubePaste = new Button();
            this.cbYouTubeRepeat = new CheckBox();
            this.labelYoutubeFullScreen = new Label();
            this.tbYoutube = new TextBox();
            this.labelYoutubeRestrictions = new Label();
            this.btnClearBannerImage = new Button();
            this.pbBannerImage = new PictureBox();
            this.btnAddBannerImage = new Button();
            this.lblImage = new Label();
            this.txtBanner = new TextBox();
            this.lblBanner = new Label();
            this.cmbScreen = new ComboBox();
            this.lblScreen = new Label();
            this.cbStopOthers = new CheckBox();
            this.tabControlMultimedia = new TabControl();
            this.tabPage1 = new TabPage();
            this.tabPage2 = new TabPage();
            this.tabPage3 = new TabPage();
            this.pnlImage.SuspendLayout();
            this.pnlWeb.SuspendLayout();
            this.pnlVideo.SuspendLayout();
            this.pnlSlideShow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmcSlideshowTime)).BeginInit();
            this.pnlYoutube.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbBannerImage)).BeginInit();
            this.tabControlMultimedia.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += this.buttonOK_Click;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // labelAccion
            // 
            resources.ApplyResources(this.labelAccion, "labelAccion");
            this.labelAccion.Name = "labelAccion";
            // 
            // textBoxName
            // 
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            // 
            // pnlImage
            // 
            this.pnlImage.Controls.Add(this.cmbAdjustImage);
            this.pnlImage.Controls.Add(this.lblAdjustImage);
            this.pnlImage.Controls.Add(this.btnImageBrowse);
            this.pnlImage.Controls.Add(this.tbImage);
            resources.ApplyResources(this.pnlImage, "pnlImage");
            this.pnlImage.Name = "pnlImage";
            // 
            // cmbAdjustImage
            // 
            this.cmbAdjustImage.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbAdjustImage.FormattingEnabled = true;
            resources.ApplyResources(this.cmbAdjustImage, "cmbAdjustImage");
            this.cmbAdjustImage.Name = "cmbAdjustImage";
            // 
            // lblAdjustImage
            // 
            resources.ApplyResources(this.lblAdjustImage, "lblAdjustImage");
            this.lblAdjustImage.Name = "lblAdjustImage";
            // 
            // btnImageBrowse
            // 
            resources.ApplyResources(this.btnImageBrowse, "btnImageBrowse");
            this.btnImageBrowse.Name = "btnImageBrowse";
            this.btnImageBrowse.UseVisualStyleBackColor = true;
            this.btnImageBrowse.Click += this.btnImageBrowse_Click;
            // 
            // tbImage
            // 
            resources.ApplyResources(this.tbImage, "tbImage");
            this.tbImage.Name = "tbImage";
            this.tbImage.ReadOnly = true;
            // 
            // labelType
            // 
            resources.ApplyResources(this.labelType, "labelType");
            this.labelType.Name = "labelType";
            // 
            // cmbType
            // 
            this.cmbType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbType.FormattingEnabled = true;
            this.cmbType.Items.AddRange(new object[] {
            resources.GetString("cmbType.Items"),
            resources.GetString("cmbType.Items1"),
            resources.GetString("cmbType.Items2"),
            resources.GetString("cmbType.Items3"),
            resources.GetString("cmbType.Items4")});
            resources.ApplyResources(this.cmbType, "cmbType");
            this.cmbType.Name = "cmbType";
            this.cmbType.SelectedIndexChanged += this.cmbType_SelectedIndexChanged;
            // 
            // pnlWeb
            // 
            this.pnlWeb.Controls.Add(this.tbWeb);
            this.pnlWeb.Controls.Add(this.btnWebPaste);
            resources.ApplyResources(this.pnlWeb, "pnlWeb");
            this.pnlWeb.Name = "pnlWeb";
            // 
            // tbWeb
            // 
            resources.ApplyResources(this.tbWeb, "tbWeb");
            this.tbWeb.Name = "tbWeb";
            // 
            // btnWebPaste
            // 
            resources.ApplyResources(this.btnWebPaste, "btnWebPaste");
            this.btnWebPaste.Name = "btnWebPaste";
            this.btnWebPaste.UseVisualStyleBackColor = true;
            this.btnWebPaste.Click += this.btnWebPaste_Click;
            // 
            // pnlVideo
            // 
            this.pnlVideo.Controls.Add(this.btnVideoBrowse);
            this.pnlVideo.Controls.Add(this.cbFadeToBlack);
            this.pnlVideo.Controls.Add(this.cmbAdjustVideo);
            this.pnlVideo.Controls.Add(this.lblAdjustVideo);
            this.pnlVideo.Controls.Add(this.chkVideoRepeat);
            this.pnlVideo.Controls.Add(this.chkVideoMute);
            this.pnlVideo.Controls.Add(this.tbVideo);
            resources.ApplyResources(this.pnlVideo, "pnlVideo");
            this.pnlVideo.Name = "pnlVideo";
            // 
            // btnVideoBrowse
            // 
            resources.ApplyResources(this.btnVideoBrowse, "btnVideoBrowse");
            this.btnVideoBrowse.Name = "btnVideoBrowse";
            this.btnVideoBrowse.UseVisualStyleBackColor = true;
            this.btnVideoBrowse.Click += this.btnVideoBrowse_Click;
            // 
            // cbFadeToBlack
            // 
            resources.ApplyResources(this.cbFadeToBlack, "cbFadeToBlack");
            this.cbFadeToBlack.Name = "cbFadeToBlack";
            this.cbFadeToBlack.UseVisualStyleBackColor = true;
            // 
            // cmbAdjustVideo
            // 
            this.cmbAdjustVideo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbAdjustVideo.FormattingEnabled = true;
            resources.ApplyResources(this.cmbAdjustVideo, "cmbAdjustVideo");
            this.cmbAdjustVideo.Name = "cmbAdjustVideo";
            // 
            // lblAdjustVideo
            // 
            resources.ApplyResources(this.lblAdjustVideo, "lblAdjustVideo");
            this.lblAdjustVideo.Name = "lblAdjustVideo";
            // 
            // chkVideoRepeat
            // 
            resources.ApplyResources(this.chkVideoRepeat, "chkVideoRepeat");
            this.chkVideoRepeat.Name = "chkVideoRepeat";
            this.chkVideoRepeat.UseVisualStyleBackColor = true;
            // 
            // chkVideoMute
            // 
            resources.ApplyResources(this.chkVideoMute, "chkVideoMute");
            this.chkVideoMute.Name = "chkVideoMute";
            this.chkVideoMute.UseVisualStyleBackColor = true;
            // 
            // tbVideo
            // 
            resources.ApplyResources(this.tbVideo, "tbVideo");
            this.tbVideo.Name = "tbVideo";
            this.tbVideo.ReadOnly = true;
            // 
            // pnlSlideShow
            // 
            this.pnlSlideShow.Controls.Add(this.cmbAdjustSlideShow);
            this.pnlSlideShow.Controls.Add(this.lblAdjustSlideShow);
            this.pnlSlideShow.Controls.Add(this.chkSlideshowRepeat);
            this.pnlSlideShow.Controls.Add(this.nmcSlideshowTime);
            this.pnlSlideShow.Controls.Add(this.tbSlideshow);
            this.pnlSlideShow.Controls.Add(this.btnSlideshowBrowse);
            this.pnlSlideShow.Controls.Add(this.lblSecondsPerImage);
            this.pnlSlideShow.Controls.Add(this.lblSlideshowDuration);
            resources.ApplyResources(this.pnlSlideShow, "pnlSlideShow");
            this.pnlSlideShow.Name = "pnlSlideShow";
            // 
            // cmbAdjustSlideShow
            // 
            this.cmbAdjustSlideShow.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbAdjustSlideShow.FormattingEnabled = true;
            resources.ApplyResources(this.cmbAdjustSlideShow, "cmbAdjustSlideShow");
            this.cmbAdjustSlideShow.Name = "cmbAdjustSlideShow";
            // 
            // lblAdjustSlideShow
            // 
            resources.ApplyResources(this.lblAdjustSlideShow, "lblAdjustSlideShow");
            this.lblAdjustSlideShow.Name = "lblAdjustSlideShow";
            // 
            // chkSlideshowRepeat
            // 
            resources.ApplyResources(this.chkSlideshowRepeat, "chkSlideshowRepeat");
            this.chkSlideshowRepeat.Name = "chkSlideshowRepeat";
            this.chkSlideshowRepeat.UseVisualStyleBackColor = true;
            this.chkSlideshowRepeat.CheckedChanged += this.checkBoxSlideshowLoop_CheckedChanged;
            // 
            // nmcSlideshowTime
            // 
            resources.ApplyResources(this.nmcSlideshowTime, "nmcSlideshowTime");
            this.nmcSlideshowTime.Name = "nmcSlideshowTime";
            this.nmcSlideshowTime.Value = new decimal(new int[] {
        8,
        0,
        0,
        0});
            this.nmcSlideshowTime.ValueChanged += this.nudSlideshow_ValueChanged;
            // 
            // tbSlideshow
            // 
            resources.ApplyResources(this.tbSlideshow, "tbSlideshow");
            this.tbSlideshow.Name = "tbSlideshow";
            this.tbSlideshow.ReadOnly = true;
            // 
            // btnSlideshowBrowse
            // 
            resources.ApplyResources(this.btnSlideshowBrowse, "btnSlideshowBrowse");
            this.btnSlideshowBrowse.Name = "btnSlideshowBrowse";
            this.btnSlideshowBrowse.UseVisualStyleBackColor = true;
            this.btnSlideshowBrowse.Click += this.btnSlideshowBrowse_Click;
            // 
            // lblSecondsPerImage
            // 
            resources.ApplyResources(this.lblSecondsPerImage, "lblSecondsPerImage");
            this.lblSecondsPerImage.Name = "lblSecondsPerImage";
            // 
            // lblSlideshowDuration
            // 
            resources.ApplyResources(this.lblSlideshowDuration, "lblSlideshowDuration");
            this.lblSlideshowDuration.Name = "lblSlideshowDuration";
            // 
            // pnlYoutube
            // 
            this.pnlYoutube.Controls.Add(this.btnYoutubePaste);
            this.pnlYoutube.Controls.Add(this.cbYouTubeRepeat);
            this.pnlYoutube.Controls.Add(this.labelYoutubeFullScreen);
            this.pnlYoutube.Controls.Add(this.tbYoutube);
            this.pnlYoutube.Controls.Add(this.labelYoutubeRestrictions);
            resources.ApplyResources(this.pnlYoutube, "pnlYoutube");
            this.pnlYoutube.Name = "pnlYoutube";
            // 
            // btnYoutubePaste
            // 
            resources.ApplyResources(this.btnYoutubePaste, "btnYoutubePaste");
            this.btnYoutubePaste.Name = "btnYoutubePaste";
            this.btnYoutubePaste.UseVisualStyleBackColor = true;
            this.btnYoutubePaste.Click += this.btnYoutubePaste_Click;
            // 
            // cbYouTubeRepeat
            // 
            resources.ApplyResources(this.cbYouTubeRepeat, "cbYouTubeRepeat");
            this.cbYouTubeRepeat.Name = "cbYouTubeRepeat";
            this.cbYouTubeRepeat.UseVisualStyleBackColor = true;
            // 
            // labelYoutubeFullScreen
            // 
            resources.ApplyResources(this.labelYoutubeFullScreen, "labelYoutubeFullScreen");
            this.labelYoutubeFullScreen.Name = "labelYoutubeFullScreen";
            // 
            // tbYoutube
            // 
            resources.ApplyResources(this.tbYoutube, "tbYoutube");
            this.tbYoutube.Name = "tbYoutube";
            // 
            // labelYoutubeRestrictions
            // 
            resources.ApplyResources(this.labelYoutubeRestrictions, "labelYoutubeRestrictions");
            this.labelYoutubeRestrictions.Name = "labelYoutubeRestrictions";
            // 
            // btnClearBannerImage
            // 
            resources.ApplyResources(this.btnClearBannerImage, "btnClearBannerImage");
            this.btnClearBannerImage.Name = "btnClearBannerImage";
            this.btnClearBannerImage.UseVisualStyleBackColor = true;
            this.btnClearBannerImage.Click += this.BtnClearBannerImage_Click;
            // 
            // pbBannerImage
            // 
            this.pbBannerImage.BackColor = System.Drawing.Color.White;
            this.pbBannerImage.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(this.pbBannerImage, "pbBannerImage");
            this.pbBannerImage.Name = "pbBannerImage";
            this.pbBannerImage.TabStop = false;
            // 
            // btnAddBannerImage
            // 
            resources.ApplyResources(this.btnAddBannerImage, "btnAddBannerImage");
            this.btnAddBannerImage.Name = "btnAddBannerImage";
            this.btnAddBannerImage.UseVisualStyleBackColor = true;
            this.btnAddBannerImage.Click += this.BtnAddBannerImage_Click;
            // 
            // lblImage
            // 
            resources.ApplyResources(this.lblImage, "lblImage");
            this.lblImage.Name = "lblImage";
            // 
            // txtBanner
            // 
            resources.ApplyResources(this.txtBanner, "txtBanner");
            this.txtBanner.Name = "txtBanner";
            // 
            // lblBanner
            // 
            resources.ApplyResources(this.lblBanner, "lblBanner");
            this.lblBanner.Name = "lblBanner";
            // 
            // cmbScreen
            // 
            resources.ApplyResources(this.cmbScreen, "cmbScreen");
            this.cmbScreen.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbScreen.FormattingEnabled = true;
            this.cmbScreen.Name = "cmbScreen";
            // 
            // lblScreen
            // 
            resources.ApplyResources(this.lblScreen, "lblScreen");
            this.lblScreen.Name = "lblScreen";
            // 
            // cbStopOthers
            // 
            resources.ApplyResources(this.cbStopOthers, "cbStopOthers");
            this.cbStopOthers.Name = "cbStopOthers";
            this.cbStopOthers.UseVisualStyleBackColor = true;
            // 
            // tabControlMultimedia
            // 
            this.tabControlMultimedia.Controls.Add(this.tabPage1);
            this.tabControlMultimedia.Controls.Add(this.tabPage2);
            this.tabControlMultimedia.Controls.Add(this.tabPage3);
            resources.ApplyResources(this.tabControlMultimedia, "tabControlMultimedia");
            this.tabControlMultimedia.Name = "tabControlMultimedia";
            this.tabControlMultimedia.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.pnlVideo);
            this.tabPage1.Controls.Add(this.pnlSlideShow);
            this.tabPage1.Controls.Add(this.pnlImage);
            this.tabPage1.Controls.Add(this.cmbType);
            this.tabPage1.Controls.Add(this.labelType);
            this.tabPage1.Controls.Add(this.pnlYoutube);
            this.tabPage1.Controls.Add(this.pnlWeb);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.btnClearBannerImage);
            this.tabPage2.Controls.Add(this.txtBanner);
            this.tabPage2.Controls.Add(this.lblImage);
            this.tabPage2.Controls.Add(this.btnAddBannerImage);
            this.tabPage2.Controls.Add(this.lblBanner);
            this.tabPage2.Controls.Add(this.pbBannerImage);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.cmbScreen);
            this.tabPage3.Controls.Add(this.lblScreen);
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // FormEditAccionMultimedia
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.tabControlMultimedia);
            this.Controls.Add(this.cbStopOthers);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelAccion);
            this.Name = "FormEditAccionMultimedia";
            this.Load += this.FormEditAccion_Load;
            this.pnlImage.ResumeLayout(false);
            this.pnlImage.PerformLayout();
            this.pnlWeb.ResumeLayout(false);
            this.pnlWeb.PerformLayout();
            this.pnlVideo.ResumeLayout(false);
            this.pnlVideo.PerformLayout();
            this.pnlSlideShow.ResumeLayout(false);
            this.pnlSlideShow.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmcSlideshowTime)).EndInit();
            this.pnlYoutube.ResumeLayout(false);
            this.pnlYoutube.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbBannerImage)).EndInit();
            this.tabControlMultimedia.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }



        #endregion
    }
}
