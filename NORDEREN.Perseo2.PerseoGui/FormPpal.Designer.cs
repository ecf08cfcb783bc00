using System.Collections.Generic;
using System.Windows.Forms;
using System;
using System.Drawing;
using NORDEREN.Perseo2.libMM;
using NORDEREN.libUtil;
using NORDEREN.Perseo2.libperseo;
using libbjerror;
using libbjregistrouso;
using NORDEREN.Perseo2.PerseoGui.src;
using NORDEREN.Perseo2.PerseoGui.src.gui;
using NORDEREN.Perseo2.PerseoGui.Properties;

namespace NORDEREN.Perseo2.PerseoGui
{
    partial class FormPpal {
        private System.Windows.Forms.TabControl tabControl;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.ToolStripMenuItem archivoToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem salirToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editarToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem ayudaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem acercaDeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem opcionesToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel tsslVersion;
        private System.Windows.Forms.ToolStripSplitButton tssbUpdate;
        private System.Windows.Forms.ToolStripMenuItem ayudaBJControlToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem verToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.ToolStripMenuItem barraDeNavegaciónToolStripMenuItem;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelNavigationBar;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.Button buttonPrev;
        private System.Windows.Forms.Button buttonHome;
        private System.Windows.Forms.Button buttonVolUp;
        private System.Windows.Forms.Button buttonOff;
        private System.Windows.Forms.Label labelNoCD;
        private System.Windows.Forms.Button buttonRestart;
        private System.Windows.Forms.Panel panelNoCD;
        private System.Windows.Forms.Button buttonVolDown;
        private System.Windows.Forms.Panel panelContent;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelNoCD;
        private System.Windows.Forms.Panel panelMaxScreens;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMaxScreens;
        private System.Windows.Forms.Button buttonMaxScreens;
        private System.Windows.Forms.Label labelMaxScreens;
        private System.Windows.Forms.Panel panelRegistroDeUso;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelRegistroDeUso;
        private System.Windows.Forms.Button buttonRegistroDeUso;
        private System.Windows.Forms.Label labelregistroDeUso;
        private System.Windows.Forms.Button buttonCategorias;
        protected internal System.Windows.Forms.TableLayoutPanel tableLayoutPanelVol;
        private System.Windows.Forms.ToolStripMenuItem addFromFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCategoria;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolTip toolTip2;
        private System.Windows.Forms.ToolTip toolTip3;
        private System.Windows.Forms.ToolTip toolTip4;
        private System.Windows.Forms.ToolTip toolTip5;
        private System.Windows.Forms.ToolTip toolTip6;
        private System.Windows.Forms.ToolTip toolTip7;
        private System.Windows.Forms.ToolStripMenuItem whatsNewInVELDAREX17ToolStripMenuItem1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPpal));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.archivoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.addFromFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.opcionesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.salirToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.verToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.barraDeNavegaciónToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ayudaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ayudaBJControlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.whatsNewInVELDAREX17ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.acercaDeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCategoria = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.tsslVersion = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssbUpdate = new System.Windows.Forms.ToolStripSplitButton();
            this.panel = new System.Windows.Forms.Panel();
            this.panelRegistroDeUso = new System.Windows.Forms.Panel();
            this.tableLayoutPanelRegistroDeUso = new System.Windows.Forms.TableLayoutPanel();
            this.buttonRegistroDeUso = new System.Windows.Forms.Button();
            this.labelregistroDeUso = new System.Windows.Forms.Label();
            this.panelMaxScreens = new System.Windows.Forms.Panel();
            this.tableLayoutPanelMaxScreens = new System.Windows.Forms.TableLayoutPanel();
            this.buttonMaxScreens = new System.Windows.Forms.Button();
            this.labelMaxScreens = new System.Windows.Forms.Label();
            this.panelNoCD = new System.Windows.Forms.Panel();
            this.tableLayoutPanelNoCD = new System.Windows.Forms.TableLayoutPanel();
            this.buttonRestart = new System.Windows.Forms.Button();
            this.labelNoCD = new System.Windows.Forms.Label();
            this.panelContent = new System.Windows.Forms.Panel();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanelNavigationBar = new System.Windows.Forms.TableLayoutPanel();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonPrev = new System.Windows.Forms.Button();
            this.buttonHome = new System.Windows.Forms.Button();
            this.buttonOff = new System.Windows.Forms.Button();
            this.buttonCategorias = new System.Windows.Forms.Button();
            this.tableLayoutPanelVol = new System.Windows.Forms.TableLayoutPanel();
            this.buttonVolDown = new System.Windows.Forms.Button();
            this.buttonVolUp = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip3 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip4 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip5 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip6 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip7 = new System.Windows.Forms.ToolTip(this.components);
            this.menuStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.panel.SuspendLayout();
            this.panelRegistroDeUso.SuspendLayout();
            this.tableLayoutPanelRegistroDeUso.SuspendLayout();
            this.panelMaxScreens.SuspendLayout();
            this.tableLayoutPanelMaxScreens.SuspendLayout();
            this.panelNoCD.SuspendLayout();
            this.tableLayoutPanelNoCD.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.tableLayoutPanelNavigationBar.SuspendLayout();
            this.tableLayoutPanelVol.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            resources.ApplyResources(this.menuStrip, "menuStrip");
            this.menuStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.archivoToolStripMenuItem,
            this.verToolStripMenuItem,
            this.ayudaToolStripMenuItem,
            this.toolStripMenuItemCategoria});
            this.menuStrip.Name = "menuStrip";
            // 
            // archivoToolStripMenuItem
            // 
            this.archivoToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editarToolStripMenuItem,
            this.toolStripSeparator1,
            this.addFromFileToolStripMenuItem,
            this.openToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripSeparator3,
            this.opcionesToolStripMenuItem,
            this.toolStripSeparator2,
            this.salirToolStripMenuItem});
            this.archivoToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.archivoToolStripMenuItem.Name = "archivoToolStripMenuItem";
            resources.ApplyResources(this.archivoToolStripMenuItem, "archivoToolStripMenuItem");
            // 
            // editarToolStripMenuItem
            // 
            this.editarToolStripMenuItem.Name = "editarToolStripMenuItem";
            resources.ApplyResources(this.editarToolStripMenuItem, "editarToolStripMenuItem");
            this.editarToolStripMenuItem.Click += new System.EventHandler(this.editarToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // addFromFileToolStripMenuItem
            // 
            this.addFromFileToolStripMenuItem.Name = "addFromFileToolStripMenuItem";
            resources.ApplyResources(this.addFromFileToolStripMenuItem, "addFromFileToolStripMenuItem");
            this.addFromFileToolStripMenuItem.Click += new System.EventHandler(this.addFromFileToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            resources.ApplyResources(this.openToolStripMenuItem, "openToolStripMenuItem");
            this.openToolStripMenuItem.Click += new System.EventHandler(this.importarToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            resources.ApplyResources(this.saveAsToolStripMenuItem, "saveAsToolStripMenuItem");
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.exportarToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // opcionesToolStripMenuItem
            // 
            this.opcionesToolStripMenuItem.Name = "opcionesToolStripMenuItem";
            resources.ApplyResources(this.opcionesToolStripMenuItem, "opcionesToolStripMenuItem");
            this.opcionesToolStripMenuItem.Click += new System.EventHandler(this.opcionesToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // salirToolStripMenuItem
            // 
            this.salirToolStripMenuItem.Name = "salirToolStripMenuItem";
            resources.ApplyResources(this.salirToolStripMenuItem, "salirToolStripMenuItem");
            this.salirToolStripMenuItem.Click += new System.EventHandler(this.salirToolStripMenuItem_Click);
            // 
            // verToolStripMenuItem
            // 
            this.verToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.barraDeNavegaciónToolStripMenuItem});
            this.verToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.verToolStripMenuItem.Name = "verToolStripMenuItem";
            resources.ApplyResources(this.verToolStripMenuItem, "verToolStripMenuItem");
            // 
            // barraDeNavegaciónToolStripMenuItem
            // 
            this.barraDeNavegaciónToolStripMenuItem.CheckOnClick = true;
            this.barraDeNavegaciónToolStripMenuItem.Name = "barraDeNavegaciónToolStripMenuItem";
            resources.ApplyResources(this.barraDeNavegaciónToolStripMenuItem, "barraDeNavegaciónToolStripMenuItem");
            this.barraDeNavegaciónToolStripMenuItem.CheckedChanged += new System.EventHandler(this.barraDeNavegaciónToolStripMenuItem_CheckedChanged);
            // 
            // ayudaToolStripMenuItem
            // 
            this.ayudaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ayudaBJControlToolStripMenuItem,
            this.whatsNewInVELDAREX17ToolStripMenuItem1,
            this.acercaDeToolStripMenuItem});
            this.ayudaToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ayudaToolStripMenuItem.Name = "ayudaToolStripMenuItem";
            resources.ApplyResources(this.ayudaToolStripMenuItem, "ayudaToolStripMenuItem");
            // 
            // ayudaBJControlToolStripMenuItem
            // 
            this.ayudaBJControlToolStripMenuItem.Name = "ayudaBJControlToolStripMenuItem";
            resources.ApplyResources(this.ayudaBJControlToolStripMenuItem, "ayudaBJControlToolStripMenuItem");
            this.ayudaBJControlToolStripMenuItem.Click += new System.EventHandler(this.ayudaBJControlToolStripMenuItem_Click);
            // 
            // whatsNewInVELDAREX17ToolStripMenuItem1
            // 
            this.whatsNewInVELDAREX17ToolStripMenuItem1.Name = "whatsNewInVELDAREX17ToolStripMenuItem1";
            resources.ApplyResources(this.whatsNewInVELDAREX17ToolStripMenuItem1, "whatsNewInVELDAREX17ToolStripMenuItem1");
            this.whatsNewInVELDAREX17ToolStripMenuItem1.Click += new System.EventHandler(this.whatsNewInVELDAREX17ToolStripMenuItem1_Click);
            // 
            // acercaDeToolStripMenuItem
            // 
            this.acercaDeToolStripMenuItem.Name = "acercaDeToolStripMenuItem";
            resources.ApplyResources(this.acercaDeToolStripMenuItem, "acercaDeToolStripMenuItem");
            this.acercaDeToolStripMenuItem.Click += new System.EventHandler(this.acercaDeToolStripMenuItem_Click);
            // 
            // toolStripMenuItemCategoria
            // 
            this.toolStripMenuItemCategoria.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            resources.ApplyResources(this.toolStripMenuItemCategoria, "toolStripMenuItemCategoria");
            this.toolStripMenuItemCategoria.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(152)))), ((int)(((byte)(195)))));
            this.toolStripMenuItemCategoria.Name = "toolStripMenuItemCategoria";
            // 
            // statusStrip
            // 
            this.statusStrip.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslVersion,
            this.tssbUpdate});
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.SizingGrip = false;
            // 
            // tsslVersion
            // 
            this.tsslVersion.BackColor = System.Drawing.SystemColors.Control;
            this.tsslVersion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tsslVersion.Name = "tsslVersion";
            resources.ApplyResources(this.tsslVersion, "tsslVersion");
            this.tsslVersion.Spring = true;
            // 
            // tssbUpdate
            // 
            this.tssbUpdate.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tssbUpdate.BackColor = System.Drawing.SystemColors.Control;
            this.tssbUpdate.DropDownButtonWidth = 0;
            resources.ApplyResources(this.tssbUpdate, "tssbUpdate");
            this.tssbUpdate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tssbUpdate.Image = global::NORDEREN.Perseo2.PerseoGui.Properties.Resources.update;
            this.tssbUpdate.Name = "tssbUpdate";
            this.tssbUpdate.ButtonClick += new System.EventHandler(this.tssbUpdate_ButtonClick);
            // 
            // panel
            // 
            resources.ApplyResources(this.panel, "panel");
            this.panel.BackColor = System.Drawing.SystemColors.Control;
            this.panel.Controls.Add(this.panelRegistroDeUso);
            this.panel.Controls.Add(this.panelMaxScreens);
            this.panel.Controls.Add(this.panelNoCD);
            this.panel.Controls.Add(this.panelContent);
            this.panel.Controls.Add(this.menuStrip);
            this.panel.Controls.Add(this.statusStrip);
            this.panel.Name = "panel";
            // 
            // panelRegistroDeUso
            // 
            this.panelRegistroDeUso.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(152)))), ((int)(((byte)(195)))));
            this.panelRegistroDeUso.Controls.Add(this.tableLayoutPanelRegistroDeUso);
            resources.ApplyResources(this.panelRegistroDeUso, "panelRegistroDeUso");
            this.panelRegistroDeUso.Name = "panelRegistroDeUso";
            // 
            // tableLayoutPanelRegistroDeUso
            // 
            resources.ApplyResources(this.tableLayoutPanelRegistroDeUso, "tableLayoutPanelRegistroDeUso");
            this.tableLayoutPanelRegistroDeUso.Controls.Add(this.buttonRegistroDeUso, 1, 0);
            this.tableLayoutPanelRegistroDeUso.Controls.Add(this.labelregistroDeUso, 0, 0);
            this.tableLayoutPanelRegistroDeUso.Name = "tableLayoutPanelRegistroDeUso";
            // 
            // buttonRegistroDeUso
            // 
            this.buttonRegistroDeUso.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.buttonRegistroDeUso, "buttonRegistroDeUso");
            this.buttonRegistroDeUso.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(152)))), ((int)(((byte)(195)))));
            this.buttonRegistroDeUso.Name = "buttonRegistroDeUso";
            this.buttonRegistroDeUso.UseVisualStyleBackColor = false;
            this.buttonRegistroDeUso.Click += new System.EventHandler(this.opcionesToolStripMenuItem_Click);
            // 
            // labelregistroDeUso
            // 
            this.labelregistroDeUso.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelregistroDeUso, "labelregistroDeUso");
            this.labelregistroDeUso.ForeColor = System.Drawing.Color.White;
            this.labelregistroDeUso.Name = "labelregistroDeUso";
            // 
            // panelMaxScreens
            // 
            this.panelMaxScreens.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(152)))), ((int)(((byte)(195)))));
            this.panelMaxScreens.Controls.Add(this.tableLayoutPanelMaxScreens);
            resources.ApplyResources(this.panelMaxScreens, "panelMaxScreens");
            this.panelMaxScreens.Name = "panelMaxScreens";
            // 
            // tableLayoutPanelMaxScreens
            // 
            resources.ApplyResources(this.tableLayoutPanelMaxScreens, "tableLayoutPanelMaxScreens");
            this.tableLayoutPanelMaxScreens.Controls.Add(this.buttonMaxScreens, 1, 0);
            this.tableLayoutPanelMaxScreens.Controls.Add(this.labelMaxScreens, 0, 0);
            this.tableLayoutPanelMaxScreens.Name = "tableLayoutPanelMaxScreens";
            // 
            // buttonMaxScreens
            // 
            this.buttonMaxScreens.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.buttonMaxScreens, "buttonMaxScreens");
            this.buttonMaxScreens.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(152)))), ((int)(((byte)(195)))));
            this.buttonMaxScreens.Name = "buttonMaxScreens";
            this.buttonMaxScreens.UseVisualStyleBackColor = false;
            this.buttonMaxScreens.Click += new System.EventHandler(this.buttonMaxScreens_Click);
            // 
            // labelMaxScreens
            // 
            this.labelMaxScreens.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelMaxScreens, "labelMaxScreens");
            this.labelMaxScreens.ForeColor = System.Drawing.Color.White;
            this.labelMaxScreens.Name = "labelMaxScreens";
            // 
            // panelNoCD
            // 
            this.panelNoCD.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(152)))), ((int)(((byte)(195)))));
            this.panelNoCD.Controls.Add(this.tableLayoutPanelNoCD);
            resources.ApplyResources(this.panelNoCD, "panelNoCD");
            this.panelNoCD.Name = "panelNoCD";
            // 
            // tableLayoutPanelNoCD
            // 
            resources.ApplyResources(this.tableLayoutPanelNoCD, "tableLayoutPanelNoCD");
            this.tableLayoutPanelNoCD.Controls.Add(this.buttonRestart, 1, 0);
            this.tableLayoutPanelNoCD.Controls.Add(this.labelNoCD, 0, 0);
            this.tableLayoutPanelNoCD.Name = "tableLayoutPanelNoCD";
            // 
            // buttonRestart
            // 
            this.buttonRestart.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.buttonRestart, "buttonRestart");
            this.buttonRestart.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(152)))), ((int)(((byte)(195)))));
            this.buttonRestart.Name = "buttonRestart";
            this.buttonRestart.UseVisualStyleBackColor = false;
            this.buttonRestart.Click += new System.EventHandler(this.buttonRestart_Click);
            // 
            // labelNoCD
            // 
            this.labelNoCD.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelNoCD, "labelNoCD");
            this.labelNoCD.ForeColor = System.Drawing.Color.White;
            this.labelNoCD.Name = "labelNoCD";
            // 
            // panelContent
            // 
            resources.ApplyResources(this.panelContent, "panelContent");
            this.panelContent.Name = "panelContent";
            // 
            // splitContainer
            // 
            this.splitContainer.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.splitContainer, "splitContainer");
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.panel);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.tableLayoutPanelNavigationBar);
            // 
            // tableLayoutPanelNavigationBar
            // 
            this.tableLayoutPanelNavigationBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(138)))), ((int)(((byte)(202)))), ((int)(((byte)(225)))));
            resources.ApplyResources(this.tableLayoutPanelNavigationBar, "tableLayoutPanelNavigationBar");
            this.tableLayoutPanelNavigationBar.Controls.Add(this.buttonNext, 0, 3);
            this.tableLayoutPanelNavigationBar.Controls.Add(this.buttonPrev, 0, 2);
            this.tableLayoutPanelNavigationBar.Controls.Add(this.buttonHome, 0, 0);
            this.tableLayoutPanelNavigationBar.Controls.Add(this.buttonOff, 0, 4);
            this.tableLayoutPanelNavigationBar.Controls.Add(this.buttonCategorias, 0, 1);
            this.tableLayoutPanelNavigationBar.Controls.Add(this.tableLayoutPanelVol, 0, 5);
            this.tableLayoutPanelNavigationBar.ForeColor = System.Drawing.SystemColors.Control;
            this.tableLayoutPanelNavigationBar.Name = "tableLayoutPanelNavigationBar";
            // 
            // buttonNext
            // 
            resources.ApplyResources(this.buttonNext, "buttonNext");
            this.buttonNext.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(138)))), ((int)(((byte)(202)))), ((int)(((byte)(225)))));
            this.buttonNext.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.buttonNext.FlatAppearance.BorderSize = 0;
            this.buttonNext.FlatAppearance.CheckedBackColor = System.Drawing.Color.White;
            this.buttonNext.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(69)))), ((int)(((byte)(177)))), ((int)(((byte)(210)))));
            this.buttonNext.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(138)))), ((int)(((byte)(202)))), ((int)(((byte)(225)))));
            this.buttonNext.ForeColor = System.Drawing.Color.White;
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.UseVisualStyleBackColor = false;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonPrev
            // 
            resources.ApplyResources(this.buttonPrev, "buttonPrev");
            this.buttonPrev.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(138)))), ((int)(((byte)(202)))), ((int)(((byte)(225)))));
            this.buttonPrev.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.buttonPrev.FlatAppearance.BorderSize = 0;
            this.buttonPrev.FlatAppearance.CheckedBackColor = System.Drawing.Color.White;
            this.buttonPrev.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(69)))), ((int)(((byte)(177)))), ((int)(((byte)(210)))));
            this.buttonPrev.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(138)))), ((int)(((byte)(202)))), ((int)(((byte)(225)))));
            this.buttonPrev.ForeColor = System.Drawing.Color.White;
            this.buttonPrev.Name = "buttonPrev";
            this.buttonPrev.UseVisualStyleBackColor = false;
            this.buttonPrev.Click += new System.EventHandler(this.buttonPrev_Click);
            // 
            // buttonHome
            // 
            resources.ApplyResources(this.buttonHome, "buttonHome");
            this.buttonHome.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(138)))), ((int)(((byte)(202)))), ((int)(((byte)(225)))));
            this.buttonHome.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.buttonHome.FlatAppearance.BorderSize = 0;
            this.buttonHome.FlatAppearance.CheckedBackColor = System.Drawing.Color.White;
            this.buttonHome.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(69)))), ((int)(((byte)(177)))), ((int)(((byte)(210)))));
            this.buttonHome.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(138)))), ((int)(((byte)(202)))), ((int)(((byte)(225)))));
            this.buttonHome.ForeColor = System.Drawing.Color.White;
            this.buttonHome.Name = "buttonHome";
            this.buttonHome.UseVisualStyleBackColor = false;
            this.buttonHome.Click += new System.EventHandler(this.buttonHome_Click);
            // 
            // buttonOff
            // 
            resources.ApplyResources(this.buttonOff, "buttonOff");
            this.buttonOff.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(138)))), ((int)(((byte)(202)))), ((int)(((byte)(225)))));
            this.buttonOff.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.buttonOff.FlatAppearance.BorderSize = 0;
            this.buttonOff.FlatAppearance.CheckedBackColor = System.Drawing.Color.White;
            this.buttonOff.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(69)))), ((int)(((byte)(177)))), ((int)(((byte)(210)))));
            this.buttonOff.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(138)))), ((int)(((byte)(202)))), ((int)(((byte)(225)))));
            this.buttonOff.ForeColor = System.Drawing.Color.White;
            this.buttonOff.Name = "buttonOff";
            this.buttonOff.UseVisualStyleBackColor = false;
            this.buttonOff.Click += new System.EventHandler(this.buttonOff_Click);
            // 
            // buttonCategorias
            // 
            resources.ApplyResources(this.buttonCategorias, "buttonCategorias");
            this.buttonCategorias.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(138)))), ((int)(((byte)(202)))), ((int)(((byte)(225)))));
            this.buttonCategorias.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.buttonCategorias.FlatAppearance.BorderSize = 0;
            this.buttonCategorias.FlatAppearance.CheckedBackColor = System.Drawing.Color.White;
            this.buttonCategorias.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(69)))), ((int)(((byte)(177)))), ((int)(((byte)(210)))));
            this.buttonCategorias.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(138)))), ((int)(((byte)(202)))), ((int)(((byte)(225)))));
            this.buttonCategorias.ForeColor = System.Drawing.Color.White;
            this.buttonCategorias.Name = "buttonCategorias";
            this.buttonCategorias.UseVisualStyleBackColor = false;
            this.buttonCategorias.Click += new System.EventHandler(this.buttonCategorias_Click);
            // 
            // tableLayoutPanelVol
            // 
            resources.ApplyResources(this.tableLayoutPanelVol, "tableLayoutPanelVol");
            this.tableLayoutPanelVol.Controls.Add(this.buttonVolDown, 0, 1);
            this.tableLayoutPanelVol.Controls.Add(this.buttonVolUp, 0, 0);
            this.tableLayoutPanelVol.Name = "tableLayoutPanelVol";
            this.tableLayoutPanelNavigationBar.SetRowSpan(this.tableLayoutPanelVol, 6);
            // 
            // buttonVolDown
            // 
            resources.ApplyResources(this.buttonVolDown, "buttonVolDown");
            this.buttonVolDown.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(138)))), ((int)(((byte)(202)))), ((int)(((byte)(225)))));
            this.buttonVolDown.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.buttonVolDown.FlatAppearance.BorderSize = 0;
            this.buttonVolDown.FlatAppearance.CheckedBackColor = System.Drawing.Color.White;
            this.buttonVolDown.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(69)))), ((int)(((byte)(177)))), ((int)(((byte)(210)))));
            this.buttonVolDown.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(138)))), ((int)(((byte)(202)))), ((int)(((byte)(225)))));
            this.buttonVolDown.ForeColor = System.Drawing.Color.White;
            this.buttonVolDown.Name = "buttonVolDown";
            this.buttonVolDown.UseVisualStyleBackColor = false;
            this.buttonVolDown.Click += new System.EventHandler(this.buttonVolDown_Click);
            // 
            // buttonVolUp
            // 
            resources.ApplyResources(this.buttonVolUp, "buttonVolUp");
            this.buttonVolUp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(138)))), ((int)(((byte)(202)))), ((int)(((byte)(225)))));
            this.buttonVolUp.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.buttonVolUp.FlatAppearance.BorderSize = 0;
            this.buttonVolUp.FlatAppearance.CheckedBackColor = System.Drawing.Color.White;
            this.buttonVolUp.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(69)))), ((int)(((byte)(177)))), ((int)(((byte)(210)))));
            this.buttonVolUp.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(138)))), ((int)(((byte)(202)))), ((int)(((byte)(225)))));
            this.buttonVolUp.ForeColor = System.Drawing.Color.White;
            this.buttonVolUp.Name = "buttonVolUp";
            this.buttonVolUp.UseVisualStyleBackColor = false;
            this.buttonVolUp.Click += new System.EventHandler(this.buttonVolUp_Click);
            // 
            // FormPpal
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.splitContainer);
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "FormPpal";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormPpal_FormClosing);
            this.Load += new System.EventHandler(this.FormPpal_Load);
            this.Resize += new System.EventHandler(this.FormPpal_Resize);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.panel.ResumeLayout(false);
            this.panel.PerformLayout();
            this.panelRegistroDeUso.ResumeLayout(false);
            this.tableLayoutPanelRegistroDeUso.ResumeLayout(false);
            this.panelMaxScreens.ResumeLayout(false);
            this.tableLayoutPanelMaxScreens.ResumeLayout(false);
            this.panelNoCD.ResumeLayout(false);
            this.tableLayoutPanelNoCD.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.tableLayoutPanelNavigationBar.ResumeLayout(false);
            this.tableLayoutPanelVol.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
