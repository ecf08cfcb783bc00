using NORDEREN.CentralDeviceV2;

namespace NORDEREN.Perseo2.PerseoGui
{
    partial class FormEditAccionIR
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEditAccionIR));
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelAccion = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.groupBoxEjecucionIR = new System.Windows.Forms.GroupBox();
            this.labelSegundosIR = new System.Windows.Forms.Label();
            this.numericUpDownTIR = new System.Windows.Forms.NumericUpDown();
            this.radioButtonDuracionIR = new System.Windows.Forms.RadioButton();
            this.radioButtonUnaVezIR = new System.Windows.Forms.RadioButton();
            this.radioButtonMantenerIR = new System.Windows.Forms.RadioButton();
            this.groupBoxSenyalIR = new System.Windows.Forms.GroupBox();
            this.buttonProbarPar = new System.Windows.Forms.Button();
            this.buttonGrabarPar = new System.Windows.Forms.Button();
            this.labelPar = new System.Windows.Forms.Label();
            this.buttonProbarImpar = new System.Windows.Forms.Button();
            this.buttonGrabarImpar = new System.Windows.Forms.Button();
            this.labelImpar = new System.Windows.Forms.Label();
            this.buttonProbar = new System.Windows.Forms.Button();
            this.buttonGrabar = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.radioButtonParImparIR = new System.Windows.Forms.RadioButton();
            this.radioButtonEstandardIR = new System.Windows.Forms.RadioButton();
            this.buttonCancelRecPar = new System.Windows.Forms.Button();
            this.buttonCancelRecImpar = new System.Windows.Forms.Button();
            this.buttonCancelRec = new System.Windows.Forms.Button();
            this.groupBoxEjecucionIR.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTIR)).BeginInit();
            this.groupBoxSenyalIR.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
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
            // groupBoxEjecucionIR
            // 
            resources.ApplyResources(this.groupBoxEjecucionIR, "groupBoxEjecucionIR");
            this.groupBoxEjecucionIR.Controls.Add(this.labelSegundosIR);
            this.groupBoxEjecucionIR.Controls.Add(this.numericUpDownTIR);
            this.groupBoxEjecucionIR.Controls.Add(this.radioButtonDuracionIR);
            this.groupBoxEjecucionIR.Controls.Add(this.radioButtonUnaVezIR);
            this.groupBoxEjecucionIR.Controls.Add(this.radioButtonMantenerIR);
            this.groupBoxEjecucionIR.Name = "groupBoxEjecucionIR";
            this.groupBoxEjecucionIR.TabStop = false;
            // 
            // labelSegundosIR
            // 
            resources.ApplyResources(this.labelSegundosIR, "labelSegundosIR");
            this.labelSegundosIR.Name = "labelSegundosIR";
            // 
            // numericUpDownTIR
            // 
            resources.ApplyResources(this.numericUpDownTIR, "numericUpDownTIR");
            this.numericUpDownTIR.DecimalPlaces = 1;
            this.numericUpDownTIR.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numericUpDownTIR.Name = "numericUpDownTIR";
            // 
            // radioButtonDuracionIR
            // 
            resources.ApplyResources(this.radioButtonDuracionIR, "radioButtonDuracionIR");
            this.radioButtonDuracionIR.Name = "radioButtonDuracionIR";
            this.radioButtonDuracionIR.TabStop = true;
            this.radioButtonDuracionIR.UseVisualStyleBackColor = true;
            this.radioButtonDuracionIR.CheckedChanged += new System.EventHandler(this.radioButtonsIR_CheckedChanged);
            // 
            // radioButtonUnaVezIR
            // 
            resources.ApplyResources(this.radioButtonUnaVezIR, "radioButtonUnaVezIR");
            this.radioButtonUnaVezIR.Name = "radioButtonUnaVezIR";
            this.radioButtonUnaVezIR.TabStop = true;
            this.radioButtonUnaVezIR.UseVisualStyleBackColor = true;
            this.radioButtonUnaVezIR.CheckedChanged += new System.EventHandler(this.radioButtonsIR_CheckedChanged);
            // 
            // radioButtonMantenerIR
            // 
            resources.ApplyResources(this.radioButtonMantenerIR, "radioButtonMantenerIR");
            this.radioButtonMantenerIR.Name = "radioButtonMantenerIR";
            this.radioButtonMantenerIR.TabStop = true;
            this.radioButtonMantenerIR.UseVisualStyleBackColor = true;
            this.radioButtonMantenerIR.CheckedChanged += new System.EventHandler(this.radioButtonsIR_CheckedChanged);
            // 
            // groupBoxSenyalIR
            // 
            resources.ApplyResources(this.groupBoxSenyalIR, "groupBoxSenyalIR");
            this.groupBoxSenyalIR.Controls.Add(this.buttonProbarPar);
            this.groupBoxSenyalIR.Controls.Add(this.buttonGrabarPar);
            this.groupBoxSenyalIR.Controls.Add(this.labelPar);
            this.groupBoxSenyalIR.Controls.Add(this.buttonProbarImpar);
            this.groupBoxSenyalIR.Controls.Add(this.buttonGrabarImpar);
            this.groupBoxSenyalIR.Controls.Add(this.labelImpar);
            this.groupBoxSenyalIR.Controls.Add(this.buttonProbar);
            this.groupBoxSenyalIR.Controls.Add(this.buttonGrabar);
            this.groupBoxSenyalIR.Controls.Add(this.label6);
            this.groupBoxSenyalIR.Controls.Add(this.radioButtonParImparIR);
            this.groupBoxSenyalIR.Controls.Add(this.radioButtonEstandardIR);
            this.groupBoxSenyalIR.Controls.Add(this.buttonCancelRecPar);
            this.groupBoxSenyalIR.Controls.Add(this.buttonCancelRecImpar);
            this.groupBoxSenyalIR.Controls.Add(this.buttonCancelRec);
            this.groupBoxSenyalIR.Name = "groupBoxSenyalIR";
            this.groupBoxSenyalIR.TabStop = false;
            // 
            // buttonProbarPar
            // 
            resources.ApplyResources(this.buttonProbarPar, "buttonProbarPar");
            this.buttonProbarPar.Name = "buttonProbarPar";
            this.buttonProbarPar.UseVisualStyleBackColor = true;
            this.buttonProbarPar.Click += new System.EventHandler(this.buttonProbarPar_Click);
            // 
            // buttonGrabarPar
            // 
            resources.ApplyResources(this.buttonGrabarPar, "buttonGrabarPar");
            this.buttonGrabarPar.Name = "buttonGrabarPar";
            this.buttonGrabarPar.UseVisualStyleBackColor = true;
            this.buttonGrabarPar.Click += new System.EventHandler(this.buttonGrabarPar_Click);
            // 
            // labelPar
            // 
            resources.ApplyResources(this.labelPar, "labelPar");
            this.labelPar.Name = "labelPar";
            // 
            // buttonProbarImpar
            // 
            resources.ApplyResources(this.buttonProbarImpar, "buttonProbarImpar");
            this.buttonProbarImpar.Name = "buttonProbarImpar";
            this.buttonProbarImpar.UseVisualStyleBackColor = true;
            this.buttonProbarImpar.Click += new System.EventHandler(this.buttonProbarImpar_Click);
            // 
            // buttonGrabarImpar
            // 
            resources.ApplyResources(this.buttonGrabarImpar, "buttonGrabarImpar");
            this.buttonGrabarImpar.Name = "buttonGrabarImpar";
            this.buttonGrabarImpar.UseVisualStyleBackColor = true;
            this.buttonGrabarImpar.Click += new System.EventHandler(this.buttonGrabarImpar_Click);
            // 
            // labelImpar
            // 
            resources.ApplyResources(this.labelImpar, "labelImpar");
            this.labelImpar.Name = "labelImpar";
            // 
            // buttonProbar
            // 
            resources.ApplyResources(this.buttonProbar, "buttonProbar");
            this.buttonProbar.Name = "buttonProbar";
            this.buttonProbar.UseVisualStyleBackColor = true;
            this.buttonProbar.Click += new System.EventHandler(this.buttonProbar_Click);
            // 
            // buttonGrabar
            // 
            resources.ApplyResources(this.buttonGrabar, "buttonGrabar");
            this.buttonGrabar.Name = "buttonGrabar";
            this.buttonGrabar.UseVisualStyleBackColor = true;
            this.buttonGrabar.Click += new System.EventHandler(this.buttonGrabar_Click);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // radioButtonParImparIR
            // 
            resources.ApplyResources(this.radioButtonParImparIR, "radioButtonParImparIR");
            this.radioButtonParImparIR.Name = "radioButtonParImparIR";
            this.radioButtonParImparIR.TabStop = true;
            this.radioButtonParImparIR.UseVisualStyleBackColor = true;
            this.radioButtonParImparIR.CheckedChanged += new System.EventHandler(this.radioButtonsTipoIR_CheckedChanged);
            // 
            // radioButtonEstandardIR
            // 
            resources.ApplyResources(this.radioButtonEstandardIR, "radioButtonEstandardIR");
            this.radioButtonEstandardIR.Checked = true;
            this.radioButtonEstandardIR.Name = "radioButtonEstandardIR";
            this.radioButtonEstandardIR.TabStop = true;
            this.radioButtonEstandardIR.UseVisualStyleBackColor = true;
            this.radioButtonEstandardIR.CheckedChanged += new System.EventHandler(this.radioButtonsTipoIR_CheckedChanged);
            // 
            // buttonCancelRecPar
            // 
            resources.ApplyResources(this.buttonCancelRecPar, "buttonCancelRecPar");
            this.buttonCancelRecPar.Name = "buttonCancelRecPar";
            this.buttonCancelRecPar.UseVisualStyleBackColor = true;
            this.buttonCancelRecPar.Click += new System.EventHandler(this.buttonCancelRecPar_Click);
            // 
            // buttonCancelRecImpar
            // 
            resources.ApplyResources(this.buttonCancelRecImpar, "buttonCancelRecImpar");
            this.buttonCancelRecImpar.Name = "buttonCancelRecImpar";
            this.buttonCancelRecImpar.UseVisualStyleBackColor = true;
            this.buttonCancelRecImpar.Click += new System.EventHandler(this.buttonCancelRecImpar_Click);
            // 
            // buttonCancelRec
            // 
            resources.ApplyResources(this.buttonCancelRec, "buttonCancelRec");
            this.buttonCancelRec.Name = "buttonCancelRec";
            this.buttonCancelRec.UseVisualStyleBackColor = true;
            this.buttonCancelRec.Click += new System.EventHandler(this.buttonCancelRec_Click);
            // 
            // FormEditAccionIR
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.groupBoxEjecucionIR);
            this.Controls.Add(this.groupBoxSenyalIR);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelAccion);
            this.Controls.Add(this.textBoxName);
            this.Name = "FormEditAccionIR";
            this.Load += new System.EventHandler(this.FormEditAccion_Load);
            this.groupBoxEjecucionIR.ResumeLayout(false);
            this.groupBoxEjecucionIR.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTIR)).EndInit();
            this.groupBoxSenyalIR.ResumeLayout(false);
            this.groupBoxSenyalIR.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelAccion;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.GroupBox groupBoxEjecucionIR;
        private System.Windows.Forms.Label labelSegundosIR;
        private System.Windows.Forms.NumericUpDown numericUpDownTIR;
        private System.Windows.Forms.RadioButton radioButtonDuracionIR;
        private System.Windows.Forms.RadioButton radioButtonUnaVezIR;
        private System.Windows.Forms.RadioButton radioButtonMantenerIR;
        private System.Windows.Forms.GroupBox groupBoxSenyalIR;
        private System.Windows.Forms.Button buttonProbarPar;
        private System.Windows.Forms.Button buttonGrabarPar;
        private System.Windows.Forms.Label labelPar;
        private System.Windows.Forms.Button buttonProbarImpar;
        private System.Windows.Forms.Button buttonGrabarImpar;
        private System.Windows.Forms.Label labelImpar;
        private System.Windows.Forms.Button buttonProbar;
        private System.Windows.Forms.Button buttonGrabar;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.RadioButton radioButtonParImparIR;
        private System.Windows.Forms.RadioButton radioButtonEstandardIR;
        private System.Windows.Forms.Button buttonCancelRecPar;
        private System.Windows.Forms.Button buttonCancelRecImpar;
        private System.Windows.Forms.Button buttonCancelRec;
        private readonly CDv2 cdv2 = CDv2.Instance;
    }
}
