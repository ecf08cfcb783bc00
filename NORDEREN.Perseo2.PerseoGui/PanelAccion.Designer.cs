namespace NORDEREN.Perseo2.PerseoGui
{
    partial class PanelAccion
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelAccion));
            this.labelNombreAccion = new System.Windows.Forms.Label();
            this.imageListAcciones = new System.Windows.Forms.ImageList(this.components);
            this.buttonCambiar = new System.Windows.Forms.Button();
            this.buttonQuitar = new System.Windows.Forms.Button();
            this.buttonDown = new System.Windows.Forms.Button();
            this.buttonUp = new System.Windows.Forms.Button();
            this.pictureBoxTipoAccion = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTipoAccion)).BeginInit();
            this.tableLayoutPanel.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelNombreAccion
            // 
            this.labelNombreAccion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelNombreAccion.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNombreAccion.Location = new System.Drawing.Point(63, 11);
            this.labelNombreAccion.Margin = new System.Windows.Forms.Padding(5);
            this.labelNombreAccion.Name = "labelNombreAccion";
            this.labelNombreAccion.Size = new System.Drawing.Size(215, 48);
            this.labelNombreAccion.TabIndex = 1;
            this.labelNombreAccion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // imageListAcciones
            // 
            this.imageListAcciones.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListAcciones.ImageStream")));
            this.imageListAcciones.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListAcciones.Images.SetKeyName(0, "IR");
            this.imageListAcciones.Images.SetKeyName(1, "RF");
            this.imageListAcciones.Images.SetKeyName(2, "WAIT");
            // 
            // buttonCambiar
            // 
            this.buttonCambiar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonCambiar.Location = new System.Drawing.Point(288, 11);
            this.buttonCambiar.Margin = new System.Windows.Forms.Padding(5);
            this.buttonCambiar.Name = "buttonCambiar";
            this.buttonCambiar.Size = new System.Drawing.Size(102, 48);
            this.buttonCambiar.TabIndex = 22;
            this.buttonCambiar.Text = "Cambiar";
            this.buttonCambiar.UseVisualStyleBackColor = true;
            // 
            // buttonQuitar
            // 
            this.buttonQuitar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonQuitar.Location = new System.Drawing.Point(400, 11);
            this.buttonQuitar.Margin = new System.Windows.Forms.Padding(5);
            this.buttonQuitar.Name = "buttonQuitar";
            this.buttonQuitar.Size = new System.Drawing.Size(102, 48);
            this.buttonQuitar.TabIndex = 23;
            this.buttonQuitar.Text = "Quitar";
            this.buttonQuitar.UseVisualStyleBackColor = true;
            // 
            // buttonDown
            // 
            this.buttonDown.BackColor = System.Drawing.SystemColors.Control;
            this.buttonDown.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonDown.BackgroundImage")));
            this.buttonDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonDown.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDown.Location = new System.Drawing.Point(0, 0);
            this.buttonDown.Margin = new System.Windows.Forms.Padding(5);
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.Size = new System.Drawing.Size(26, 31);
            this.buttonDown.TabIndex = 3;
            this.buttonDown.UseVisualStyleBackColor = false;
            // 
            // buttonUp
            // 
            this.buttonUp.BackColor = System.Drawing.SystemColors.Control;
            this.buttonUp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonUp.BackgroundImage")));
            this.buttonUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonUp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonUp.Location = new System.Drawing.Point(0, 0);
            this.buttonUp.Margin = new System.Windows.Forms.Padding(4);
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Size = new System.Drawing.Size(26, 29);
            this.buttonUp.TabIndex = 2;
            this.buttonUp.UseVisualStyleBackColor = false;
            // 
            // pictureBoxTipoAccion
            // 
            this.pictureBoxTipoAccion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxTipoAccion.Location = new System.Drawing.Point(5, 5);
            this.pictureBoxTipoAccion.Margin = new System.Windows.Forms.Padding(5);
            this.pictureBoxTipoAccion.Name = "pictureBoxTipoAccion";
            this.tableLayoutPanel.SetRowSpan(this.pictureBoxTipoAccion, 3);
            this.pictureBoxTipoAccion.Size = new System.Drawing.Size(48, 60);
            this.pictureBoxTipoAccion.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxTipoAccion.TabIndex = 0;
            this.pictureBoxTipoAccion.TabStop = false;
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 5;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 58F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 112F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 112F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel.Controls.Add(this.splitContainer, 4, 0);
            this.tableLayoutPanel.Controls.Add(this.pictureBoxTipoAccion, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.labelNombreAccion, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.buttonQuitar, 3, 1);
            this.tableLayoutPanel.Controls.Add(this.buttonCambiar, 2, 1);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 3;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(539, 70);
            this.tableLayoutPanel.TabIndex = 25;
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.IsSplitterFixed = true;
            this.splitContainer.Location = new System.Drawing.Point(510, 3);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.buttonUp);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.buttonDown);
            this.tableLayoutPanel.SetRowSpan(this.splitContainer, 3);
            this.splitContainer.Size = new System.Drawing.Size(26, 64);
            this.splitContainer.SplitterDistance = 29;
            this.splitContainer.TabIndex = 26;
            // 
            // PanelAccion
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.tableLayoutPanel);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "PanelAccion";
            this.Size = new System.Drawing.Size(539, 70);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTipoAccion)).EndInit();
            this.tableLayoutPanel.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox pictureBoxTipoAccion;
        private System.Windows.Forms.Label labelNombreAccion;
        private System.Windows.Forms.Button buttonUp;
        private System.Windows.Forms.Button buttonDown;
        private System.Windows.Forms.ImageList imageListAcciones;
        private System.Windows.Forms.Button buttonCambiar;
        private System.Windows.Forms.Button buttonQuitar;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.SplitContainer splitContainer;
    }
}
