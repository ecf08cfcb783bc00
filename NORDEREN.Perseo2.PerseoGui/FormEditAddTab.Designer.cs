using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace NORDEREN.Perseo2.PerseoGui
{
    partial class FormEditAddTab
    {
        private IContainer components;
        private GroupBox groupBox;
        private RadioButton radioButtonFiles;
        private RadioButton radioButtonCopy;
        private RadioButton radioButtonNew;
        private Button buttonOK;
        private Button buttonCancel;
        private Button buttonFiles;
        private ComboBox comboBoxEscenas;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormEditAddTab));
            this.groupBox = new GroupBox();
            this.buttonFiles = new Button();
            this.comboBoxEscenas = new ComboBox();
            this.radioButtonFiles = new RadioButton();
            this.radioButtonCopy = new RadioButton();
            this.radioButtonNew = new RadioButton();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox
            // 
            resources.ApplyResources(this.groupBox, "groupBox");
            this.groupBox.Controls.Add(this.buttonFiles);
            this.groupBox.Controls.Add(this.comboBoxEscenas);
            this.groupBox.Controls.Add(this.radioButtonFiles);
            this.groupBox.Controls.Add(this.radioButtonCopy);
            this.groupBox.Controls.Add(this.radioButtonNew);
            this.groupBox.Name = "groupBox";
            this.groupBox.TabStop = false;
            // 
            // buttonFiles
            // 
            resources.ApplyResources(this.buttonFiles, "buttonFiles");
            this.buttonFiles.Name = "buttonFiles";
            this.buttonFiles.UseVisualStyleBackColor = true;
            this.buttonFiles.Click += new EventHandler(this.buttonFiles_Click);
            // 
            // comboBoxEscenas
            // 
            this.comboBoxEscenas.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxEscenas, "comboBoxEscenas");
            this.comboBoxEscenas.FormattingEnabled = true;
            this.comboBoxEscenas.Name = "comboBoxEscenas";
            // 
            // radioButtonFiles
            // 
            resources.ApplyResources(this.radioButtonFiles, "radioButtonFiles");
            this.radioButtonFiles.Name = "radioButtonFiles";
            this.radioButtonFiles.UseVisualStyleBackColor = true;
            this.radioButtonFiles.CheckedChanged += new EventHandler(this.radioButtons_CheckedChanged);
            // 
            // radioButtonCopy
            // 
            resources.ApplyResources(this.radioButtonCopy, "radioButtonCopy");
            this.radioButtonCopy.Name = "radioButtonCopy";
            this.radioButtonCopy.UseVisualStyleBackColor = true;
            this.radioButtonCopy.CheckedChanged += new EventHandler(this.radioButtons_CheckedChanged);
            // 
            // radioButtonNew
            // 
            this.radioButtonNew.Checked = true;
            resources.ApplyResources(this.radioButtonNew, "radioButtonNew");
            this.radioButtonNew.Name = "radioButtonNew";
            this.radioButtonNew.TabStop = true;
            this.radioButtonNew.UseVisualStyleBackColor = true;
            this.radioButtonNew.CheckedChanged += new EventHandler(this.radioButtons_CheckedChanged);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // FormEditAddTab
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBox);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEditAddTab";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.groupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
