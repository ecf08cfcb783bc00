namespace NORDEREN.Perseo2.PerseoGui
{
    partial class FormOpciones
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormOpciones));
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancelar = new System.Windows.Forms.Button();
            this.comboBoxIdioma = new System.Windows.Forms.ComboBox();
            this.labelIdioma = new System.Windows.Forms.Label();
            this.labelPrimary = new System.Windows.Forms.Label();
            this.comboBoxPrimary = new System.Windows.Forms.ComboBox();
            this.groupBoxInterfaz = new System.Windows.Forms.GroupBox();
            this.gbMultimedia = new System.Windows.Forms.GroupBox();
            this.comboBoxAvailable = new System.Windows.Forms.ComboBox();
            this.labelAvalScreens = new System.Windows.Forms.Label();
            this.llDisplaySettings = new System.Windows.Forms.LinkLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbScanningEnabled = new System.Windows.Forms.CheckBox();
            this.nupInterval = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonDMX = new System.Windows.Forms.Button();
            this.groupBoxDevices = new System.Windows.Forms.GroupBox();
            this.btnLuminea = new System.Windows.Forms.Button();
            this.buttonRF = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.comboBoxMicro = new System.Windows.Forms.ComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnRemoteConfig = new System.Windows.Forms.Button();
            this.groupBoxSpeech = new System.Windows.Forms.GroupBox();
            this.comboBoxVoices = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.checkBoxRegistro = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.buttonGeneralCommands = new System.Windows.Forms.Button();
            this.labelGeneralCommands = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbBoxSRState = new System.Windows.Forms.ComboBox();
            this.numericThreshold = new System.Windows.Forms.NumericUpDown();
            this.labelThreshold = new System.Windows.Forms.Label();
            this.labelIdiomaVC = new System.Windows.Forms.Label();
            this.comboBoxSpeechRecognizeLanguages = new System.Windows.Forms.ComboBox();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.linkPoliticaDePrivacidad = new System.Windows.Forms.LinkLabel();
            this.groupBoxInterfaz.SuspendLayout();
            this.gbMultimedia.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupInterval)).BeginInit();
            this.groupBoxDevices.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBoxSpeech.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericThreshold)).BeginInit();
            this.tabPage4.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // buttonCancelar
            // 
            resources.ApplyResources(this.buttonCancelar, "buttonCancelar");
            this.buttonCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancelar.Name = "buttonCancelar";
            this.buttonCancelar.UseVisualStyleBackColor = true;
            this.buttonCancelar.Click += new System.EventHandler(this.ButtonCancelar_Click);
            // 
            // comboBoxIdioma
            // 
            resources.ApplyResources(this.comboBoxIdioma, "comboBoxIdioma");
            this.comboBoxIdioma.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxIdioma.FormattingEnabled = true;
            this.comboBoxIdioma.Name = "comboBoxIdioma";
            // 
            // labelIdioma
            // 
            resources.ApplyResources(this.labelIdioma, "labelIdioma");
            this.labelIdioma.Name = "labelIdioma";
            // 
            // labelPrimary
            // 
            resources.ApplyResources(this.labelPrimary, "labelPrimary");
            this.labelPrimary.Name = "labelPrimary";
            // 
            // comboBoxPrimary
            // 
            resources.ApplyResources(this.comboBoxPrimary, "comboBoxPrimary");
            this.comboBoxPrimary.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPrimary.FormattingEnabled = true;
            this.comboBoxPrimary.Name = "comboBoxPrimary";
            // 
            // groupBoxInterfaz
            // 
            resources.ApplyResources(this.groupBoxInterfaz, "groupBoxInterfaz");
            this.groupBoxInterfaz.Controls.Add(this.comboBoxIdioma);
            this.groupBoxInterfaz.Controls.Add(this.labelIdioma);
            this.groupBoxInterfaz.Name = "groupBoxInterfaz";
            this.groupBoxInterfaz.TabStop = false;
            // 
            // gbMultimedia
            // 
            resources.ApplyResources(this.gbMultimedia, "gbMultimedia");
            this.gbMultimedia.Controls.Add(this.comboBoxAvailable);
            this.gbMultimedia.Controls.Add(this.labelAvalScreens);
            this.gbMultimedia.Controls.Add(this.llDisplaySettings);
            this.gbMultimedia.Controls.Add(this.comboBoxPrimary);
            this.gbMultimedia.Controls.Add(this.labelPrimary);
            this.gbMultimedia.Name = "gbMultimedia";
            this.gbMultimedia.TabStop = false;
            // 
            // comboBoxAvailable
            // 
            resources.ApplyResources(this.comboBoxAvailable, "comboBoxAvailable");
            this.comboBoxAvailable.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.comboBoxAvailable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAvailable.FormattingEnabled = true;
            this.comboBoxAvailable.Name = "comboBoxAvailable";
            // 
            // labelAvalScreens
            // 
            resources.ApplyResources(this.labelAvalScreens, "labelAvalScreens");
            this.labelAvalScreens.Name = "labelAvalScreens";
            // 
            // llDisplaySettings
            // 
            resources.ApplyResources(this.llDisplaySettings, "llDisplaySettings");
            this.llDisplaySettings.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.llDisplaySettings.Name = "llDisplaySettings";
            this.llDisplaySettings.TabStop = true;
            this.llDisplaySettings.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llDisplaySettings_LinkClicked);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.cbScanningEnabled);
            this.groupBox1.Controls.Add(this.nupInterval);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // cbScanningEnabled
            // 
            resources.ApplyResources(this.cbScanningEnabled, "cbScanningEnabled");
            this.cbScanningEnabled.Name = "cbScanningEnabled";
            this.cbScanningEnabled.UseVisualStyleBackColor = true;
            this.cbScanningEnabled.CheckedChanged += new System.EventHandler(this.cbScanningEnabled_CheckedChanged);
            // 
            // nupInterval
            // 
            resources.ApplyResources(this.nupInterval, "nupInterval");
            this.nupInterval.DecimalPlaces = 1;
            this.nupInterval.Name = "nupInterval";
            this.nupInterval.ValueChanged += new System.EventHandler(this.NupInterval_ValueChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // buttonDMX
            // 
            resources.ApplyResources(this.buttonDMX, "buttonDMX");
            this.buttonDMX.Name = "buttonDMX";
            this.buttonDMX.UseVisualStyleBackColor = true;
            this.buttonDMX.Click += new System.EventHandler(this.ButtonDMX_Click);
            // 
            // groupBoxDevices
            // 
            resources.ApplyResources(this.groupBoxDevices, "groupBoxDevices");
            this.groupBoxDevices.Controls.Add(this.btnLuminea);
            this.groupBoxDevices.Controls.Add(this.buttonRF);
            this.groupBoxDevices.Controls.Add(this.buttonDMX);
            this.groupBoxDevices.Name = "groupBoxDevices";
            this.groupBoxDevices.TabStop = false;
            // 
            // btnLuminea
            // 
            resources.ApplyResources(this.btnLuminea, "btnLuminea");
            this.btnLuminea.Name = "btnLuminea";
            this.btnLuminea.UseVisualStyleBackColor = true;
            this.btnLuminea.Click += new System.EventHandler(this.btnLuminea_Click);
            // 
            // buttonRF
            // 
            resources.ApplyResources(this.buttonRF, "buttonRF");
            this.buttonRF.Name = "buttonRF";
            this.buttonRF.UseVisualStyleBackColor = true;
            this.buttonRF.Click += new System.EventHandler(this.ButtonRF_Click);
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.comboBoxMicro);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // comboBoxMicro
            // 
            resources.ApplyResources(this.comboBoxMicro, "comboBoxMicro");
            this.comboBoxMicro.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMicro.FormattingEnabled = true;
            this.comboBoxMicro.Name = "comboBoxMicro";
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.btnRemoteConfig);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // btnRemoteConfig
            // 
            resources.ApplyResources(this.btnRemoteConfig, "btnRemoteConfig");
            this.btnRemoteConfig.Name = "btnRemoteConfig";
            this.btnRemoteConfig.UseVisualStyleBackColor = true;
            this.btnRemoteConfig.Click += new System.EventHandler(this.ButtonServerIP_Click);
            // 
            // groupBoxSpeech
            // 
            resources.ApplyResources(this.groupBoxSpeech, "groupBoxSpeech");
            this.groupBoxSpeech.Controls.Add(this.comboBoxVoices);
            this.groupBoxSpeech.Controls.Add(this.label2);
            this.groupBoxSpeech.Name = "groupBoxSpeech";
            this.groupBoxSpeech.TabStop = false;
            // 
            // comboBoxVoices
            // 
            resources.ApplyResources(this.comboBoxVoices, "comboBoxVoices");
            this.comboBoxVoices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVoices.FormattingEnabled = true;
            this.comboBoxVoices.Name = "comboBoxVoices";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Controls.Add(this.tabPage1);
            this.tabControl.Controls.Add(this.tabPage2);
            this.tabControl.Controls.Add(this.tabPage3);
            this.tabControl.Controls.Add(this.tabPage4);
            this.tabControl.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControl.Multiline = true;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox5);
            this.tabPage1.Controls.Add(this.groupBoxInterfaz);
            this.tabPage1.Controls.Add(this.groupBox3);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Controls.Add(this.checkBoxRegistro);
            this.groupBox5.Controls.Add(this.label7);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // checkBoxRegistro
            // 
            resources.ApplyResources(this.checkBoxRegistro, "checkBoxRegistro");
            this.checkBoxRegistro.Name = "checkBoxRegistro";
            this.checkBoxRegistro.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.gbMultimedia);
            this.tabPage2.Controls.Add(this.groupBoxSpeech);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.groupBox4);
            this.tabPage3.Controls.Add(this.groupBox2);
            this.tabPage3.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Controls.Add(this.buttonGeneralCommands);
            this.groupBox4.Controls.Add(this.labelGeneralCommands);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Controls.Add(this.cmbBoxSRState);
            this.groupBox4.Controls.Add(this.numericThreshold);
            this.groupBox4.Controls.Add(this.labelThreshold);
            this.groupBox4.Controls.Add(this.labelIdiomaVC);
            this.groupBox4.Controls.Add(this.comboBoxSpeechRecognizeLanguages);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // buttonGeneralCommands
            // 
            resources.ApplyResources(this.buttonGeneralCommands, "buttonGeneralCommands");
            this.buttonGeneralCommands.Name = "buttonGeneralCommands";
            this.buttonGeneralCommands.UseVisualStyleBackColor = true;
            this.buttonGeneralCommands.Click += new System.EventHandler(this.buttonGeneralCommands_Click);
            // 
            // labelGeneralCommands
            // 
            resources.ApplyResources(this.labelGeneralCommands, "labelGeneralCommands");
            this.labelGeneralCommands.Name = "labelGeneralCommands";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // cmbBoxSRState
            // 
            resources.ApplyResources(this.cmbBoxSRState, "cmbBoxSRState");
            this.cmbBoxSRState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBoxSRState.FormattingEnabled = true;
            this.cmbBoxSRState.Items.AddRange(new object[] {
            resources.GetString("cmbBoxSRState.Items"),
            resources.GetString("cmbBoxSRState.Items1"),
            resources.GetString("cmbBoxSRState.Items2")});
            this.cmbBoxSRState.Name = "cmbBoxSRState";
            // 
            // numericThreshold
            // 
            resources.ApplyResources(this.numericThreshold, "numericThreshold");
            this.numericThreshold.Name = "numericThreshold";
            // 
            // labelThreshold
            // 
            resources.ApplyResources(this.labelThreshold, "labelThreshold");
            this.labelThreshold.Name = "labelThreshold";
            // 
            // labelIdiomaVC
            // 
            resources.ApplyResources(this.labelIdiomaVC, "labelIdiomaVC");
            this.labelIdiomaVC.Name = "labelIdiomaVC";
            // 
            // comboBoxSpeechRecognizeLanguages
            // 
            resources.ApplyResources(this.comboBoxSpeechRecognizeLanguages, "comboBoxSpeechRecognizeLanguages");
            this.comboBoxSpeechRecognizeLanguages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSpeechRecognizeLanguages.FormattingEnabled = true;
            this.comboBoxSpeechRecognizeLanguages.Items.AddRange(new object[] {
            resources.GetString("comboBoxSpeechRecognizeLanguages.Items")});
            this.comboBoxSpeechRecognizeLanguages.Name = "comboBoxSpeechRecognizeLanguages";
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.groupBoxDevices);
            resources.ApplyResources(this.tabPage4, "tabPage4");
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // linkPoliticaDePrivacidad
            // 
            resources.ApplyResources(this.linkPoliticaDePrivacidad, "linkPoliticaDePrivacidad");
            this.linkPoliticaDePrivacidad.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkPoliticaDePrivacidad.Name = "linkPoliticaDePrivacidad";
            this.linkPoliticaDePrivacidad.TabStop = true;
            this.linkPoliticaDePrivacidad.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkPoliticaDePrivacidad_LinkClicked);
            // 
            // FormOpciones
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonCancelar;
            this.Controls.Add(this.linkPoliticaDePrivacidad);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancelar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormOpciones";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FormOpciones_Load);
            this.groupBoxInterfaz.ResumeLayout(false);
            this.gbMultimedia.ResumeLayout(false);
            this.gbMultimedia.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupInterval)).EndInit();
            this.groupBoxDevices.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBoxSpeech.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericThreshold)).EndInit();
            this.tabPage4.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancelar;
        private System.Windows.Forms.ComboBox comboBoxIdioma;
        private System.Windows.Forms.Label labelIdioma;
        private System.Windows.Forms.Label labelPrimary;
        private System.Windows.Forms.ComboBox comboBoxPrimary;
        private System.Windows.Forms.GroupBox groupBoxInterfaz;
        private System.Windows.Forms.GroupBox gbMultimedia;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.NumericUpDown nupInterval;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonDMX;
        private System.Windows.Forms.GroupBox groupBoxDevices;
        private System.Windows.Forms.Button buttonRF;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox comboBoxMicro;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btnRemoteConfig;
        private System.Windows.Forms.LinkLabel llDisplaySettings;
        private System.Windows.Forms.Label labelAvalScreens;
        private System.Windows.Forms.ComboBox comboBoxAvailable;
        private System.Windows.Forms.GroupBox groupBoxSpeech;
        private System.Windows.Forms.ComboBox comboBoxVoices;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.ComboBox comboBoxSpeechRecognizeLanguages;
        private System.Windows.Forms.Label labelIdiomaVC;
        private System.Windows.Forms.NumericUpDown numericThreshold;
        private System.Windows.Forms.Label labelThreshold;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbBoxSRState;
        private System.Windows.Forms.Button buttonGeneralCommands;
        private System.Windows.Forms.Label labelGeneralCommands;
        private System.Windows.Forms.CheckBox cbScanningEnabled;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.CheckBox checkBoxRegistro;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.LinkLabel linkPoliticaDePrivacidad;
        private System.Windows.Forms.Button btnLuminea;
    }
}
