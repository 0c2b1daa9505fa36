/*
 * Creates the main window's controls, menus, background workers and timers, sets their properties
 * and binds their events to the form's handler methods.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;
using System.ComponentModel;

using SIClassLibrary;
using WelsaTro;

namespace Sienna
{
    enum LVColumnDetails
    {
        LVColDeviceID = 6,
        LVColTimeEntry = 7
    } //interne Spalte


    public partial class Form1 : System.Windows.Forms.Form
    {
        #region InitializeComponent

        /// <summary>
        /// Layout is suspended before any property is set and resumed only at the end, so the
        /// controls lay out once with their final sizes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.imageListSmall = new System.Windows.Forms.ImageList(this.components);
            this.labelPosition = new System.Windows.Forms.Label();
            this.positiontrackBar = new System.Windows.Forms.TrackBar();
            this.labelTempValue = new System.Windows.Forms.Label();
            this.tempValueSlider = new System.Windows.Forms.TrackBar();
            this.labelDimValue = new System.Windows.Forms.Label();
            this.dimValueSlider = new System.Windows.Forms.TrackBar();
            this.logScreen = new System.Windows.Forms.RichTextBox();
            this.listView1 = new System.Windows.Forms.ListView();
            this.imageListLarge = new System.Windows.Forms.ImageList(this.components);
            this.menuStripProject = new System.Windows.Forms.MenuStrip();
            this.projektToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.öffnenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.schließenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.speichernToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.speichernUnterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.beendenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ansichtToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.geographischToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusfensterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.werkzeugeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createDeviceListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkStatusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openAlarmLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hilfeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.ActivateProductToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.infoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStripStatusPanel = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelLocation = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelMessages = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonInsertModule = new System.Windows.Forms.Button();
            this.buttonActivate = new System.Windows.Forms.Button();
            this.labelActiveDomain = new System.Windows.Forms.Label();
            this.buttonUpdateDevices = new System.Windows.Forms.Button();
            this.buttonAddDevices = new System.Windows.Forms.Button();
            this.buttonFindDevices = new System.Windows.Forms.Button();
            this.bckgWorkerUpdateDevices = new System.ComponentModel.BackgroundWorker();
            this.bckgWorkerAddDevices = new System.ComponentModel.BackgroundWorker();
            this.bckgWorkerFindDevices = new System.ComponentModel.BackgroundWorker();
            this.DevcontextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.löschenToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.umbenennenToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.nidToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SensorcontextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.refreshToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tempValToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendCmdToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.löschenToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.umbenennenToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.cfgToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.resetToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.resetChanneltoolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.timerValToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OffsetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CalibrateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addrToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.pT1000ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pt1000ParameterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.swPosToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.wohnungAnlegenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.eigenschaftenToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ActorcontextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.steuernToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.einToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ausToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aufToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.abToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dimValueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hellerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dunklerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setPositionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pulseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendCmdToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.löschenToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.umbenennenToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.cfgToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.resetToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.timerValToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addrToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.swPosToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.setThresholdToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setRuntimeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dimmerSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wohnungAnlegenToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.eigenschaftenToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.DomaincontextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.aktivierentoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.umbenennentoolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.GrpcontextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.commTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.umbenennentoolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.DevgrpcontextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.umbenennentoolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.ControlcontextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.einToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ausToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.aufToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.abToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.stopToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.dimValueToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.setPositionToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.pulseToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.GatewayContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.refreshToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.cfgToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.resetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pLChannelsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rFChannelsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rFLearnModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.activateLearnModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deactivateLearnModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetChannelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.swPosToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.generateDomainToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bcgWorkerRefreshDevice = new System.ComponentModel.BackgroundWorker();
            this.bckgWorkerRefreshDimmer = new System.ComponentModel.BackgroundWorker();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.umbenennenToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.timerStatusChecker = new System.Windows.Forms.Timer(this.components);
            this.bckgWorkerStatusCheck = new System.ComponentModel.BackgroundWorker();
            this.timerPeriodicOn = new System.Windows.Forms.Timer(this.components);
            this.timerPeriodicOff = new System.Windows.Forms.Timer(this.components);
            this.backgroundWorkerCommTest = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.positiontrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tempValueSlider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dimValueSlider)).BeginInit();
            this.menuStripProject.SuspendLayout();
            this.statusStripStatusPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.DevcontextMenuStrip.SuspendLayout();
            this.SensorcontextMenuStrip.SuspendLayout();
            this.ActorcontextMenuStrip.SuspendLayout();
            this.DomaincontextMenuStrip.SuspendLayout();
            this.GrpcontextMenuStrip.SuspendLayout();
            this.DevgrpcontextMenuStrip.SuspendLayout();
            this.ControlcontextMenuStrip.SuspendLayout();
            this.GatewayContextMenuStrip.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 61);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeView1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.labelPosition);
            this.splitContainer1.Panel2.Controls.Add(this.positiontrackBar);
            this.splitContainer1.Panel2.Controls.Add(this.labelTempValue);
            this.splitContainer1.Panel2.Controls.Add(this.tempValueSlider);
            this.splitContainer1.Panel2.Controls.Add(this.labelDimValue);
            this.splitContainer1.Panel2.Controls.Add(this.dimValueSlider);
            this.splitContainer1.Panel2.Controls.Add(this.logScreen);
            this.splitContainer1.Panel2.Controls.Add(this.listView1);
            this.splitContainer1.Size = new System.Drawing.Size(1012, 577);
            this.splitContainer1.SplitterDistance = 259;
            this.splitContainer1.SplitterWidth = 5;
            this.splitContainer1.TabIndex = 3;
            // 
            // treeView1
            // 
            this.treeView1.BackColor = System.Drawing.Color.White;
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.ForeColor = System.Drawing.Color.Black;
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageListSmall;
            this.treeView1.ItemHeight = 38;
            this.treeView1.LabelEdit = true;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.PathSeparator = ",";
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.Size = new System.Drawing.Size(259, 577);
            this.treeView1.Sorted = true;
            this.treeView1.TabIndex = 0;
            this.treeView1.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeView1_BeforeLabelEdit);
            this.treeView1.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeView1_AfterLabelEdit);
            this.treeView1.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView1_BeforeCollapse);
            this.treeView1.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView1_BeforeExpand);
            this.treeView1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);
            this.treeView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeView1_MouseDown);
            // 
            // imageListSmall
            // 
            this.imageListSmall.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListSmall.ImageSize = new System.Drawing.Size(32, 32);
            this.imageListSmall.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // labelPosition
            // 
            this.labelPosition.AutoSize = true;
            this.labelPosition.BackColor = System.Drawing.Color.Transparent;
            this.labelPosition.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPosition.Location = new System.Drawing.Point(484, 114);
            this.labelPosition.Name = "labelPosition";
            this.labelPosition.Size = new System.Drawing.Size(41, 13);
            this.labelPosition.TabIndex = 11;
            this.labelPosition.Text = "100%";
            this.labelPosition.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelPosition.Visible = false;
            // 
            // positiontrackBar
            // 
            this.positiontrackBar.AutoSize = false;
            this.positiontrackBar.Enabled = false;
            this.positiontrackBar.LargeChange = 10;
            this.positiontrackBar.Location = new System.Drawing.Point(325, 130);
            this.positiontrackBar.Maximum = 100;
            this.positiontrackBar.Name = "positiontrackBar";
            this.positiontrackBar.Size = new System.Drawing.Size(200, 45);
            this.positiontrackBar.SmallChange = 5;
            this.positiontrackBar.TabIndex = 10;
            this.positiontrackBar.TabStop = false;
            this.positiontrackBar.TickFrequency = 10;
            this.positiontrackBar.Visible = false;
            this.positiontrackBar.ValueChanged += new System.EventHandler(this.positiontrackBar_ValueChanged);
            this.positiontrackBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.positiontrackBar_MouseUp);
            // 
            // labelTempValue
            // 
            this.labelTempValue.AutoSize = true;
            this.labelTempValue.BackColor = System.Drawing.Color.Transparent;
            this.labelTempValue.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTempValue.ForeColor = System.Drawing.Color.Black;
            this.labelTempValue.Location = new System.Drawing.Point(230, 197);
            this.labelTempValue.Name = "labelTempValue";
            this.labelTempValue.Size = new System.Drawing.Size(34, 13);
            this.labelTempValue.TabIndex = 0;
            this.labelTempValue.Text = "25°C";
            this.labelTempValue.Visible = false;
            // 
            // tempValueSlider
            // 
            this.tempValueSlider.AutoSize = false;
            this.tempValueSlider.BackColor = System.Drawing.Color.White;
            this.tempValueSlider.Enabled = false;
            this.tempValueSlider.Location = new System.Drawing.Point(66, 212);
            this.tempValueSlider.Maximum = 30;
            this.tempValueSlider.Minimum = 5;
            this.tempValueSlider.Name = "tempValueSlider";
            this.tempValueSlider.Size = new System.Drawing.Size(200, 45);
            this.tempValueSlider.TabIndex = 1;
            this.tempValueSlider.TabStop = false;
            this.tempValueSlider.Value = 5;
            this.tempValueSlider.Visible = false;
            this.tempValueSlider.ValueChanged += new System.EventHandler(this.tempValueSlider_ValueChanged);
            this.tempValueSlider.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tempValueSlider_MouseUp);
            // 
            // labelDimValue
            // 
            this.labelDimValue.AutoSize = true;
            this.labelDimValue.BackColor = System.Drawing.Color.Transparent;
            this.labelDimValue.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDimValue.ForeColor = System.Drawing.Color.Black;
            this.labelDimValue.Location = new System.Drawing.Point(208, 60);
            this.labelDimValue.Name = "labelDimValue";
            this.labelDimValue.Size = new System.Drawing.Size(41, 13);
            this.labelDimValue.TabIndex = 2;
            this.labelDimValue.Text = "100%";
            this.labelDimValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelDimValue.Visible = false;
            // 
            // dimValueSlider
            // 
            this.dimValueSlider.AutoSize = false;
            this.dimValueSlider.BackColor = System.Drawing.Color.White;
            this.dimValueSlider.Enabled = false;
            this.dimValueSlider.LargeChange = 20;
            this.dimValueSlider.Location = new System.Drawing.Point(49, 75);
            this.dimValueSlider.Maximum = 100;
            this.dimValueSlider.Name = "dimValueSlider";
            this.dimValueSlider.Size = new System.Drawing.Size(200, 42);
            this.dimValueSlider.SmallChange = 10;
            this.dimValueSlider.TabIndex = 9;
            this.dimValueSlider.TabStop = false;
            this.dimValueSlider.TickFrequency = 10;
            this.dimValueSlider.Visible = false;
            this.dimValueSlider.ValueChanged += new System.EventHandler(this.dimValueSlider_ValueChanged);
            this.dimValueSlider.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dimValueSlider_MouseUp);
            // 
            // logScreen
            // 
            this.logScreen.BackColor = System.Drawing.Color.White;
            this.logScreen.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.logScreen.Location = new System.Drawing.Point(0, 383);
            this.logScreen.Name = "logScreen";
            this.logScreen.ReadOnly = true;
            this.logScreen.Size = new System.Drawing.Size(748, 194);
            this.logScreen.TabIndex = 4;
            this.logScreen.Text = "MESSAGE LOG";
            // 
            // listView1
            // 
            this.listView1.Alignment = System.Windows.Forms.ListViewAlignment.SnapToGrid;
            this.listView1.AllowDrop = true;
            this.listView1.AutoArrange = false;
            this.listView1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.ForeColor = System.Drawing.Color.Black;
            this.listView1.LabelEdit = true;
            this.listView1.LargeImageList = this.imageListLarge;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.ShowItemToolTips = true;
            this.listView1.Size = new System.Drawing.Size(748, 577);
            this.listView1.SmallImageList = this.imageListSmall;
            this.listView1.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listView1.TabIndex = 5;
            this.listView1.TileSize = new System.Drawing.Size(400, 400);
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listView1_AfterLabelEdit);
            this.listView1.ItemActivate += new System.EventHandler(this.listView1_ItemActivate);
            this.listView1.ItemMouseHover += new System.Windows.Forms.ListViewItemMouseHoverEventHandler(this.listView1_ItemMouseHover);
            this.listView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseDown);
            this.listView1.MouseLeave += new System.EventHandler(this.listView1_MouseLeave);
            this.listView1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseUp);
            // 
            // imageListLarge
            // 
            this.imageListLarge.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListLarge.ImageSize = new System.Drawing.Size(96, 96);
            this.imageListLarge.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            // 
            // menuStripProject
            // 
            this.menuStripProject.BackColor = System.Drawing.Color.WhiteSmoke;
            this.menuStripProject.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.menuStripProject.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.projektToolStripMenuItem,
            this.ansichtToolStripMenuItem,
            this.werkzeugeToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.menuStripProject.Location = new System.Drawing.Point(0, 0);
            this.menuStripProject.Name = "menuStripProject";
            this.menuStripProject.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.menuStripProject.Size = new System.Drawing.Size(1012, 24);
            this.menuStripProject.TabIndex = 0;
            this.menuStripProject.Text = "Projekt";
            this.menuStripProject.MenuActivate += new System.EventHandler(this.menuStripProject_MenuActivate);
            // 
            // projektToolStripMenuItem
            // 
            this.projektToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.öffnenToolStripMenuItem,
            this.schließenToolStripMenuItem,
            this.toolStripSeparator1,
            this.speichernToolStripMenuItem,
            this.speichernUnterToolStripMenuItem,
            this.toolStripSeparator2,
            this.beendenToolStripMenuItem});
            this.projektToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.projektToolStripMenuItem.Name = "projektToolStripMenuItem";
            this.projektToolStripMenuItem.Size = new System.Drawing.Size(53, 20);
            this.projektToolStripMenuItem.Text = "Projekt";
            // 
            // öffnenToolStripMenuItem
            // 
            this.öffnenToolStripMenuItem.Name = "öffnenToolStripMenuItem";
            this.öffnenToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.öffnenToolStripMenuItem.Text = "Öffnen...";
            this.öffnenToolStripMenuItem.Click += new System.EventHandler(this.öffnenToolStripMenuItem_Click);
            // 
            // schließenToolStripMenuItem
            // 
            this.schließenToolStripMenuItem.Name = "schließenToolStripMenuItem";
            this.schließenToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.schließenToolStripMenuItem.Text = "Schließen";
            this.schließenToolStripMenuItem.Click += new System.EventHandler(this.schließenToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(159, 6);
            // 
            // speichernToolStripMenuItem
            // 
            this.speichernToolStripMenuItem.Name = "speichernToolStripMenuItem";
            this.speichernToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.speichernToolStripMenuItem.Text = "Speichern";
            this.speichernToolStripMenuItem.Click += new System.EventHandler(this.speichernToolStripMenuItem_Click);
            // 
            // speichernUnterToolStripMenuItem
            // 
            this.speichernUnterToolStripMenuItem.Name = "speichernUnterToolStripMenuItem";
            this.speichernUnterToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.speichernUnterToolStripMenuItem.Text = "Speichern unter...";
            this.speichernUnterToolStripMenuItem.Click += new System.EventHandler(this.speichernUnterToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(159, 6);
            // 
            // beendenToolStripMenuItem
            // 
            this.beendenToolStripMenuItem.Name = "beendenToolStripMenuItem";
            this.beendenToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.beendenToolStripMenuItem.Text = "Beenden";
            this.beendenToolStripMenuItem.Click += new System.EventHandler(this.beendenToolStripMenuItem_Click);
            // 
            // ansichtToolStripMenuItem
            // 
            this.ansichtToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.geographischToolStripMenuItem,
            this.statusfensterToolStripMenuItem});
            this.ansichtToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.ansichtToolStripMenuItem.Name = "ansichtToolStripMenuItem";
            this.ansichtToolStripMenuItem.Size = new System.Drawing.Size(54, 20);
            this.ansichtToolStripMenuItem.Text = "Ansicht";
            // 
            // geographischToolStripMenuItem
            // 
            this.geographischToolStripMenuItem.Name = "geographischToolStripMenuItem";
            this.geographischToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.geographischToolStripMenuItem.Text = "Graphisch";
            this.geographischToolStripMenuItem.Click += new System.EventHandler(this.geographischToolStripMenuItem_Click);
            // 
            // statusfensterToolStripMenuItem
            // 
            this.statusfensterToolStripMenuItem.CheckOnClick = true;
            this.statusfensterToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showLogToolStripMenuItem,
            this.saveLogToolStripMenuItem,
            this.clearLogToolStripMenuItem});
            this.statusfensterToolStripMenuItem.Name = "statusfensterToolStripMenuItem";
            this.statusfensterToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.statusfensterToolStripMenuItem.Text = "Status Fenster";
            this.statusfensterToolStripMenuItem.CheckedChanged += new System.EventHandler(this.statusfensterToolStripMenuItem_CheckedChanged);
            // 
            // showLogToolStripMenuItem
            // 
            this.showLogToolStripMenuItem.CheckOnClick = true;
            this.showLogToolStripMenuItem.Name = "showLogToolStripMenuItem";
            this.showLogToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.showLogToolStripMenuItem.Text = "Anzeigen";
            this.showLogToolStripMenuItem.CheckedChanged += new System.EventHandler(this.showLogToolStripMenuItem_CheckedChanged);
            // 
            // saveLogToolStripMenuItem
            // 
            this.saveLogToolStripMenuItem.Name = "saveLogToolStripMenuItem";
            this.saveLogToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.saveLogToolStripMenuItem.Text = "Inhalt speichern";
            this.saveLogToolStripMenuItem.Click += new System.EventHandler(this.saveLogToolStripMenuItem_Click);
            // 
            // clearLogToolStripMenuItem
            // 
            this.clearLogToolStripMenuItem.Name = "clearLogToolStripMenuItem";
            this.clearLogToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.clearLogToolStripMenuItem.Text = "Inhalt löschen";
            this.clearLogToolStripMenuItem.Click += new System.EventHandler(this.clearLogToolStripMenuItem_Click);
            // 
            // werkzeugeToolStripMenuItem
            // 
            this.werkzeugeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createDeviceListToolStripMenuItem,
            this.checkStatusToolStripMenuItem,
            this.openAlarmLogToolStripMenuItem});
            this.werkzeugeToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.werkzeugeToolStripMenuItem.Name = "werkzeugeToolStripMenuItem";
            this.werkzeugeToolStripMenuItem.Size = new System.Drawing.Size(73, 20);
            this.werkzeugeToolStripMenuItem.Text = "Werkzeuge";
            this.werkzeugeToolStripMenuItem.DropDownOpening += new System.EventHandler(this.werkzeugeToolStripMenuItem_DropDownOpening);
            // 
            // createDeviceListToolStripMenuItem
            // 
            this.createDeviceListToolStripMenuItem.Name = "createDeviceListToolStripMenuItem";
            this.createDeviceListToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.createDeviceListToolStripMenuItem.Text = "Stückliste generieren";
            this.createDeviceListToolStripMenuItem.Click += new System.EventHandler(this.createDeviceListToolStripMenuItem_Click);
            // 
            // checkStatusToolStripMenuItem
            // 
            this.checkStatusToolStripMenuItem.CheckOnClick = true;
            this.checkStatusToolStripMenuItem.Name = "checkStatusToolStripMenuItem";
            this.checkStatusToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.checkStatusToolStripMenuItem.Text = "Überwachung";
            this.checkStatusToolStripMenuItem.Click += new System.EventHandler(this.OnMonitorOnlineStatus);
            // 
            // openAlarmLogToolStripMenuItem
            // 
            this.openAlarmLogToolStripMenuItem.Name = "openAlarmLogToolStripMenuItem";
            this.openAlarmLogToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.openAlarmLogToolStripMenuItem.Text = "Alarmdatei anzeigen";
            this.openAlarmLogToolStripMenuItem.Click += new System.EventHandler(this.openAlarmLogToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.hilfeToolStripMenuItem,
            this.toolStripSeparator15,
            this.ActivateProductToolStripMenuItem,
            this.toolStripSeparator16,
            this.infoToolStripMenuItem});
            this.aboutToolStripMenuItem.ForeColor = System.Drawing.SystemColors.MenuText;
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(24, 20);
            this.aboutToolStripMenuItem.Text = "?";
            // 
            // hilfeToolStripMenuItem
            // 
            this.hilfeToolStripMenuItem.Name = "hilfeToolStripMenuItem";
            this.hilfeToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.hilfeToolStripMenuItem.Text = "Hilfe";
            this.hilfeToolStripMenuItem.Click += new System.EventHandler(this.hilfeToolStripMenuItem_Click);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.toolStripSeparator15.Size = new System.Drawing.Size(158, 6);
            // 
            // ActivateProductToolStripMenuItem
            // 
            this.ActivateProductToolStripMenuItem.Name = "ActivateProductToolStripMenuItem";
            this.ActivateProductToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.ActivateProductToolStripMenuItem.Text = "Produkt aktivieren";
            this.ActivateProductToolStripMenuItem.Click += new System.EventHandler(this.ActivateProductToolStripMenuItem_Click);
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            this.toolStripSeparator16.Size = new System.Drawing.Size(158, 6);
            // 
            // infoToolStripMenuItem
            // 
            this.infoToolStripMenuItem.Name = "infoToolStripMenuItem";
            this.infoToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.infoToolStripMenuItem.Text = "Info";
            this.infoToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // statusStripStatusPanel
            // 
            this.statusStripStatusPanel.AutoSize = false;
            this.statusStripStatusPanel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.statusStripStatusPanel.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.statusStripStatusPanel.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelLocation,
            this.toolStripStatusLabelMessages,
            this.toolStripProgressBar1});
            this.statusStripStatusPanel.Location = new System.Drawing.Point(0, 638);
            this.statusStripStatusPanel.Name = "statusStripStatusPanel";
            this.statusStripStatusPanel.Padding = new System.Windows.Forms.Padding(1, 0, 16, 0);
            this.statusStripStatusPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.statusStripStatusPanel.Size = new System.Drawing.Size(1012, 30);
            this.statusStripStatusPanel.TabIndex = 11;
            this.statusStripStatusPanel.Text = "statusStrip1";
            // 
            // toolStripStatusLabelLocation
            // 
            this.toolStripStatusLabelLocation.BackColor = System.Drawing.Color.WhiteSmoke;
            this.toolStripStatusLabelLocation.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.toolStripStatusLabelLocation.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedOuter;
            this.toolStripStatusLabelLocation.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabelLocation.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripStatusLabelLocation.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(33)))), ((int)(((byte)(37)))));
            this.toolStripStatusLabelLocation.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.toolStripStatusLabelLocation.Name = "toolStripStatusLabelLocation";
            this.toolStripStatusLabelLocation.Size = new System.Drawing.Size(56, 25);
            this.toolStripStatusLabelLocation.Text = "SIENNA";
            this.toolStripStatusLabelLocation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabelMessages
            // 
            this.toolStripStatusLabelMessages.ActiveLinkColor = System.Drawing.Color.Red;
            this.toolStripStatusLabelMessages.BackColor = System.Drawing.Color.WhiteSmoke;
            this.toolStripStatusLabelMessages.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedOuter;
            this.toolStripStatusLabelMessages.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabelMessages.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripStatusLabelMessages.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(55)))), ((int)(((byte)(47)))));
            this.toolStripStatusLabelMessages.Name = "toolStripStatusLabelMessages";
            this.toolStripStatusLabelMessages.Size = new System.Drawing.Size(737, 25);
            this.toolStripStatusLabelMessages.Spring = true;
            this.toolStripStatusLabelMessages.Text = "SIENNA";
            this.toolStripStatusLabelMessages.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripStatusLabelMessages.TextChanged += new System.EventHandler(this.toolStripStatusLabelMessages_TextChanged);
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.ForeColor = System.Drawing.Color.Black;
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(200, 24);
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.buttonInsertModule);
            this.panel1.Controls.Add(this.buttonActivate);
            this.panel1.Controls.Add(this.labelActiveDomain);
            this.panel1.Controls.Add(this.buttonUpdateDevices);
            this.panel1.Controls.Add(this.buttonAddDevices);
            this.panel1.Controls.Add(this.buttonFindDevices);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.ForeColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(0, 24);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1012, 37);
            this.panel1.TabIndex = 1;
            // 
            // buttonInsertModule
            // 
            this.buttonInsertModule.AutoSize = true;
            this.buttonInsertModule.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonInsertModule.Enabled = false;
            this.buttonInsertModule.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonInsertModule.Location = new System.Drawing.Point(415, 7);
            this.buttonInsertModule.Name = "buttonInsertModule";
            this.buttonInsertModule.Size = new System.Drawing.Size(101, 23);
            this.buttonInsertModule.TabIndex = 6;
            this.buttonInsertModule.Text = "Modul hinzufügen";
            this.buttonInsertModule.UseVisualStyleBackColor = true;
            this.buttonInsertModule.Click += new System.EventHandler(this.buttonInsertModule_Click);
            // 
            // buttonActivate
            // 
            this.buttonActivate.AutoSize = true;
            this.buttonActivate.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonActivate.BackColor = System.Drawing.Color.White;
            this.buttonActivate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonActivate.Location = new System.Drawing.Point(532, 7);
            this.buttonActivate.Name = "buttonActivate";
            this.buttonActivate.Size = new System.Drawing.Size(113, 23);
            this.buttonActivate.TabIndex = 5;
            this.buttonActivate.Text = "Wohnung aktivieren";
            this.buttonActivate.UseVisualStyleBackColor = true;
            this.buttonActivate.Click += new System.EventHandler(this.buttonActivate_Click);
            // 
            // labelActiveDomain
            // 
            this.labelActiveDomain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelActiveDomain.AutoSize = true;
            this.labelActiveDomain.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelActiveDomain.Location = new System.Drawing.Point(726, 11);
            this.labelActiveDomain.Name = "labelActiveDomain";
            this.labelActiveDomain.Size = new System.Drawing.Size(271, 14);
            this.labelActiveDomain.TabIndex = 4;
            this.labelActiveDomain.Text = "Aktiver Bereich: Nicht konfigurierte Module";
            // 
            // buttonUpdateDevices
            // 
            this.buttonUpdateDevices.AutoSize = true;
            this.buttonUpdateDevices.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonUpdateDevices.BackColor = System.Drawing.Color.White;
            this.buttonUpdateDevices.Enabled = false;
            this.buttonUpdateDevices.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonUpdateDevices.ForeColor = System.Drawing.Color.Black;
            this.buttonUpdateDevices.Location = new System.Drawing.Point(263, 7);
            this.buttonUpdateDevices.Name = "buttonUpdateDevices";
            this.buttonUpdateDevices.Size = new System.Drawing.Size(136, 23);
            this.buttonUpdateDevices.TabIndex = 2;
            this.buttonUpdateDevices.Text = "Moduldaten aktualisieren";
            this.buttonUpdateDevices.UseVisualStyleBackColor = true;
            this.buttonUpdateDevices.Click += new System.EventHandler(this.buttonUpdateDevices_Click);
            // 
            // buttonAddDevices
            // 
            this.buttonAddDevices.AutoSize = true;
            this.buttonAddDevices.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonAddDevices.BackColor = System.Drawing.Color.White;
            this.buttonAddDevices.Enabled = false;
            this.buttonAddDevices.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonAddDevices.ForeColor = System.Drawing.Color.Black;
            this.buttonAddDevices.Location = new System.Drawing.Point(137, 7);
            this.buttonAddDevices.Name = "buttonAddDevices";
            this.buttonAddDevices.Size = new System.Drawing.Size(110, 23);
            this.buttonAddDevices.TabIndex = 3;
            this.buttonAddDevices.Text = "Neu Module suchen";
            this.buttonAddDevices.UseVisualStyleBackColor = true;
            this.buttonAddDevices.Click += new System.EventHandler(this.buttonAddDevices_Click);
            // 
            // buttonFindDevices
            // 
            this.buttonFindDevices.AutoSize = true;
            this.buttonFindDevices.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonFindDevices.BackColor = System.Drawing.Color.White;
            this.buttonFindDevices.Enabled = false;
            this.buttonFindDevices.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonFindDevices.ForeColor = System.Drawing.Color.Black;
            this.buttonFindDevices.Location = new System.Drawing.Point(13, 7);
            this.buttonFindDevices.Name = "buttonFindDevices";
            this.buttonFindDevices.Size = new System.Drawing.Size(108, 23);
            this.buttonFindDevices.TabIndex = 0;
            this.buttonFindDevices.Text = "Alle Module suchen";
            this.buttonFindDevices.UseVisualStyleBackColor = true;
            this.buttonFindDevices.Click += new System.EventHandler(this.buttonFindDevices_Click);
            // 
            // bckgWorkerUpdateDevices
            // 
            this.bckgWorkerUpdateDevices.WorkerReportsProgress = true;
            this.bckgWorkerUpdateDevices.WorkerSupportsCancellation = true;
            this.bckgWorkerUpdateDevices.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bckgWorkerUpdateDevices_DoWork);
            this.bckgWorkerUpdateDevices.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bckgWorkerUpdateDevices_ProgressChanged);
            this.bckgWorkerUpdateDevices.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bckgWorkerUpdateDevices_RunWorkerCompleted);
            // 
            // bckgWorkerAddDevices
            // 
            this.bckgWorkerAddDevices.WorkerReportsProgress = true;
            this.bckgWorkerAddDevices.WorkerSupportsCancellation = true;
            this.bckgWorkerAddDevices.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bckgWorkerAddDevices_DoWork);
            this.bckgWorkerAddDevices.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bckgWorkerAddDevices_ProgressChanged);
            this.bckgWorkerAddDevices.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bckgWorkerAddDevices_RunWorkerCompleted);
            // 
            // bckgWorkerFindDevices
            // 
            this.bckgWorkerFindDevices.WorkerReportsProgress = true;
            this.bckgWorkerFindDevices.WorkerSupportsCancellation = true;
            this.bckgWorkerFindDevices.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bckgWorkerFindDevices_DoWork);
            this.bckgWorkerFindDevices.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bckgWorkerFindDevices_ProgressChanged);
            this.bckgWorkerFindDevices.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bckgWorkerFindDevices_RunWorkerCompleted);
            // 
            // DevcontextMenuStrip
            // 
            this.DevcontextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.löschenToolStripMenuItem1,
            this.umbenennenToolStripMenuItem2,
            this.toolStripSeparator3,
            this.nidToolStripMenuItem});
            this.DevcontextMenuStrip.Name = "DevcontextMenuStrip";
            this.DevcontextMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.DevcontextMenuStrip.Size = new System.Drawing.Size(149, 76);
            // 
            // löschenToolStripMenuItem1
            // 
            this.löschenToolStripMenuItem1.Name = "löschenToolStripMenuItem1";
            this.löschenToolStripMenuItem1.Size = new System.Drawing.Size(148, 22);
            this.löschenToolStripMenuItem1.Text = "Löschen";
            this.löschenToolStripMenuItem1.Click += new System.EventHandler(this.löschenToolStripMenuItem_Click);
            // 
            // umbenennenToolStripMenuItem2
            // 
            this.umbenennenToolStripMenuItem2.Name = "umbenennenToolStripMenuItem2";
            this.umbenennenToolStripMenuItem2.Size = new System.Drawing.Size(148, 22);
            this.umbenennenToolStripMenuItem2.Text = "Umbenennen";
            this.umbenennenToolStripMenuItem2.Click += new System.EventHandler(this.umbenennenToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(145, 6);
            // 
            // nidToolStripMenuItem
            // 
            this.nidToolStripMenuItem.Name = "nidToolStripMenuItem";
            this.nidToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.nidToolStripMenuItem.Text = "Eigenschaften";
            this.nidToolStripMenuItem.Click += new System.EventHandler(this.nidToolStripMenuItem_Click);
            // 
            // SensorcontextMenuStrip
            // 
            this.SensorcontextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripMenuItem1,
            this.tempValToolStripMenuItem,
            this.sendCmdToolStripMenuItem,
            this.löschenToolStripMenuItem2,
            this.umbenennenToolStripMenuItem3,
            this.toolStripSeparator4,
            this.cfgToolStripMenuItem1,
            this.toolStripSeparator5,
            this.eigenschaftenToolStripMenuItem1});
            this.SensorcontextMenuStrip.Name = "SensorcontextMenuStrip";
            this.SensorcontextMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.SensorcontextMenuStrip.Size = new System.Drawing.Size(189, 170);
            // 
            // refreshToolStripMenuItem1
            // 
            this.refreshToolStripMenuItem1.Name = "refreshToolStripMenuItem1";
            this.refreshToolStripMenuItem1.Size = new System.Drawing.Size(188, 22);
            this.refreshToolStripMenuItem1.Text = "Aktualisieren";
            this.refreshToolStripMenuItem1.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // tempValToolStripMenuItem
            // 
            this.tempValToolStripMenuItem.Name = "tempValToolStripMenuItem";
            this.tempValToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.tempValToolStripMenuItem.Text = "Temperatur einstellen";
            this.tempValToolStripMenuItem.Click += new System.EventHandler(this.tempValToolStripMenuItem_Click);
            // 
            // sendCmdToolStripMenuItem
            // 
            this.sendCmdToolStripMenuItem.Name = "sendCmdToolStripMenuItem";
            this.sendCmdToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.sendCmdToolStripMenuItem.Text = "Nachricht senden";
            this.sendCmdToolStripMenuItem.Click += new System.EventHandler(this.sendCmdToolStripMenuItem1_Click);
            // 
            // löschenToolStripMenuItem2
            // 
            this.löschenToolStripMenuItem2.Name = "löschenToolStripMenuItem2";
            this.löschenToolStripMenuItem2.Size = new System.Drawing.Size(188, 22);
            this.löschenToolStripMenuItem2.Text = "Löschen";
            this.löschenToolStripMenuItem2.Click += new System.EventHandler(this.löschenToolStripMenuItem_Click);
            // 
            // umbenennenToolStripMenuItem3
            // 
            this.umbenennenToolStripMenuItem3.Name = "umbenennenToolStripMenuItem3";
            this.umbenennenToolStripMenuItem3.Size = new System.Drawing.Size(188, 22);
            this.umbenennenToolStripMenuItem3.Text = "Umbenennen";
            this.umbenennenToolStripMenuItem3.Click += new System.EventHandler(this.umbenennenToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(185, 6);
            // 
            // cfgToolStripMenuItem1
            // 
            this.cfgToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.resetToolStripMenuItem1,
            this.resetChanneltoolStripMenuItem1,
            this.timerValToolStripMenuItem,
            this.OffsetToolStripMenuItem,
            this.CalibrateToolStripMenuItem,
            this.addrToolStripMenuItem1,
            this.pT1000ToolStripMenuItem,
            this.pt1000ParameterToolStripMenuItem,
            this.swPosToolStripMenuItem1,
            this.wohnungAnlegenToolStripMenuItem});
            this.cfgToolStripMenuItem1.Name = "cfgToolStripMenuItem1";
            this.cfgToolStripMenuItem1.Size = new System.Drawing.Size(188, 22);
            this.cfgToolStripMenuItem1.Text = "Konfigurieren";
            // 
            // resetToolStripMenuItem1
            // 
            this.resetToolStripMenuItem1.Name = "resetToolStripMenuItem1";
            this.resetToolStripMenuItem1.Size = new System.Drawing.Size(221, 22);
            this.resetToolStripMenuItem1.Text = "Reset";
            this.resetToolStripMenuItem1.Click += new System.EventHandler(this.resetToolStripMenuItem_Click);
            // 
            // resetChanneltoolStripMenuItem1
            // 
            this.resetChanneltoolStripMenuItem1.Name = "resetChanneltoolStripMenuItem1";
            this.resetChanneltoolStripMenuItem1.Size = new System.Drawing.Size(221, 22);
            this.resetChanneltoolStripMenuItem1.Text = "Reset Kanal";
            this.resetChanneltoolStripMenuItem1.Click += new System.EventHandler(this.ChannelReset);
            // 
            // timerValToolStripMenuItem
            // 
            this.timerValToolStripMenuItem.Name = "timerValToolStripMenuItem";
            this.timerValToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this.timerValToolStripMenuItem.Text = "Zeit einstellen";
            this.timerValToolStripMenuItem.Click += new System.EventHandler(this.timerValToolStripMenuItem_Click);
            // 
            // OffsetToolStripMenuItem
            // 
            this.OffsetToolStripMenuItem.Name = "OffsetToolStripMenuItem";
            this.OffsetToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this.OffsetToolStripMenuItem.Text = "Temperatur offset einstellen";
            this.OffsetToolStripMenuItem.Click += new System.EventHandler(this.OffsetToolStripMenuItem_Click);
            // 
            // CalibrateToolStripMenuItem
            // 
            this.CalibrateToolStripMenuItem.Name = "CalibrateToolStripMenuItem";
            this.CalibrateToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this.CalibrateToolStripMenuItem.Text = "Thermostat kalibrieren";
            this.CalibrateToolStripMenuItem.Click += new System.EventHandler(this.CalibrateToolStripMenuItem_Click);
            // 
            // addrToolStripMenuItem1
            // 
            this.addrToolStripMenuItem1.Name = "addrToolStripMenuItem1";
            this.addrToolStripMenuItem1.Size = new System.Drawing.Size(221, 22);
            this.addrToolStripMenuItem1.Text = "Adresse ändern";
            this.addrToolStripMenuItem1.Click += new System.EventHandler(this.addrToolStripMenuItem_Click);
            // 
            // pT1000ToolStripMenuItem
            // 
            this.pT1000ToolStripMenuItem.Name = "pT1000ToolStripMenuItem";
            this.pT1000ToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this.pT1000ToolStripMenuItem.Text = "PT1000 Konfiguration";
            this.pT1000ToolStripMenuItem.Click += new System.EventHandler(this.pT1000ToolStripMenuItem_Click);
            // 
            // pt1000ParameterToolStripMenuItem
            // 
            this.pt1000ParameterToolStripMenuItem.Name = "pt1000ParameterToolStripMenuItem";
            this.pt1000ParameterToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this.pt1000ParameterToolStripMenuItem.Text = "Set PT1000 parameter";
            this.pt1000ParameterToolStripMenuItem.Click += new System.EventHandler(this.pt1000ParameterToolStripMenuItem_Click);
            // 
            // swPosToolStripMenuItem1
            // 
            this.swPosToolStripMenuItem1.Name = "swPosToolStripMenuItem1";
            this.swPosToolStripMenuItem1.Size = new System.Drawing.Size(221, 22);
            this.swPosToolStripMenuItem1.Text = "Schiebeschalter einstellen";
            this.swPosToolStripMenuItem1.Click += new System.EventHandler(this.swPosToolStripMenuItem_Click);
            // 
            // wohnungAnlegenToolStripMenuItem
            // 
            this.wohnungAnlegenToolStripMenuItem.Name = "wohnungAnlegenToolStripMenuItem";
            this.wohnungAnlegenToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this.wohnungAnlegenToolStripMenuItem.Text = "Wohnung anlegen";
            this.wohnungAnlegenToolStripMenuItem.Click += new System.EventHandler(this.wohnungAnlegenToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(185, 6);
            // 
            // eigenschaftenToolStripMenuItem1
            // 
            this.eigenschaftenToolStripMenuItem1.Name = "eigenschaftenToolStripMenuItem1";
            this.eigenschaftenToolStripMenuItem1.Size = new System.Drawing.Size(188, 22);
            this.eigenschaftenToolStripMenuItem1.Text = "Eigenschaften";
            this.eigenschaftenToolStripMenuItem1.Click += new System.EventHandler(this.eigenschaftenToolStripMenuItem_Click);
            // 
            // ActorcontextMenuStrip
            // 
            this.ActorcontextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.steuernToolStripMenuItem,
            this.toolStripSeparator6,
            this.refreshToolStripMenuItem,
            this.sendCmdToolStripMenuItem1,
            this.löschenToolStripMenuItem3,
            this.umbenennenToolStripMenuItem4,
            this.toolStripSeparator7,
            this.cfgToolStripMenuItem2,
            this.toolStripSeparator8,
            this.eigenschaftenToolStripMenuItem2});
            this.ActorcontextMenuStrip.Name = "ActorcontextMenuStrip";
            this.ActorcontextMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.ActorcontextMenuStrip.Size = new System.Drawing.Size(168, 176);
            // 
            // steuernToolStripMenuItem
            // 
            this.steuernToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.einToolStripMenuItem,
            this.ausToolStripMenuItem,
            this.aufToolStripMenuItem,
            this.abToolStripMenuItem,
            this.stopToolStripMenuItem,
            this.dimValueToolStripMenuItem,
            this.hellerToolStripMenuItem,
            this.dunklerToolStripMenuItem,
            this.setPositionToolStripMenuItem,
            this.pulseToolStripMenuItem});
            this.steuernToolStripMenuItem.Name = "steuernToolStripMenuItem";
            this.steuernToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.steuernToolStripMenuItem.Text = "Steuern";
            // 
            // einToolStripMenuItem
            // 
            this.einToolStripMenuItem.Name = "einToolStripMenuItem";
            this.einToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.einToolStripMenuItem.Text = "Ein";
            this.einToolStripMenuItem.Click += new System.EventHandler(this.einToolStripMenuItem_Click);
            // 
            // ausToolStripMenuItem
            // 
            this.ausToolStripMenuItem.Name = "ausToolStripMenuItem";
            this.ausToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.ausToolStripMenuItem.Text = "Aus";
            this.ausToolStripMenuItem.Click += new System.EventHandler(this.ausToolStripMenuItem_Click);
            // 
            // aufToolStripMenuItem
            // 
            this.aufToolStripMenuItem.Name = "aufToolStripMenuItem";
            this.aufToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.aufToolStripMenuItem.Text = "Auf";
            this.aufToolStripMenuItem.Click += new System.EventHandler(this.aufToolStripMenuItem_Click);
            // 
            // abToolStripMenuItem
            // 
            this.abToolStripMenuItem.Name = "abToolStripMenuItem";
            this.abToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.abToolStripMenuItem.Text = "Ab";
            this.abToolStripMenuItem.Click += new System.EventHandler(this.abToolStripMenuItem_Click);
            // 
            // stopToolStripMenuItem
            // 
            this.stopToolStripMenuItem.Name = "stopToolStripMenuItem";
            this.stopToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.stopToolStripMenuItem.Text = "Stop";
            this.stopToolStripMenuItem.Click += new System.EventHandler(this.stopToolStripMenuItem_Click);
            // 
            // dimValueToolStripMenuItem
            // 
            this.dimValueToolStripMenuItem.Name = "dimValueToolStripMenuItem";
            this.dimValueToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.dimValueToolStripMenuItem.Text = "Dimmwert setzen";
            this.dimValueToolStripMenuItem.Visible = false;
            this.dimValueToolStripMenuItem.Click += new System.EventHandler(this.dimValueToolStripMenuItem_Click);
            // 
            // hellerToolStripMenuItem
            // 
            this.hellerToolStripMenuItem.Name = "hellerToolStripMenuItem";
            this.hellerToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.hellerToolStripMenuItem.Text = "Heller";
            this.hellerToolStripMenuItem.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dimValueUp_MouseDown);
            this.hellerToolStripMenuItem.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dimValueUp_MouseUp);
            // 
            // dunklerToolStripMenuItem
            // 
            this.dunklerToolStripMenuItem.Name = "dunklerToolStripMenuItem";
            this.dunklerToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.dunklerToolStripMenuItem.Text = "Dunkler";
            this.dunklerToolStripMenuItem.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dimValueDown_MouseDown);
            this.dunklerToolStripMenuItem.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dimValueDown_MouseUp);
            // 
            // setPositionToolStripMenuItem
            // 
            this.setPositionToolStripMenuItem.Name = "setPositionToolStripMenuItem";
            this.setPositionToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.setPositionToolStripMenuItem.Text = "Position einstellen";
            this.setPositionToolStripMenuItem.Click += new System.EventHandler(this.setPositionToolStripMenuItem_Click);
            // 
            // pulseToolStripMenuItem
            // 
            this.pulseToolStripMenuItem.Name = "pulseToolStripMenuItem";
            this.pulseToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.pulseToolStripMenuItem.Text = "Pulse";
            this.pulseToolStripMenuItem.Click += new System.EventHandler(this.pulseToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(164, 6);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.refreshToolStripMenuItem.Text = "Aktualisieren";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // sendCmdToolStripMenuItem1
            // 
            this.sendCmdToolStripMenuItem1.Name = "sendCmdToolStripMenuItem1";
            this.sendCmdToolStripMenuItem1.Size = new System.Drawing.Size(167, 22);
            this.sendCmdToolStripMenuItem1.Text = "Nachricht senden";
            this.sendCmdToolStripMenuItem1.Click += new System.EventHandler(this.sendCmdToolStripMenuItem1_Click);
            // 
            // löschenToolStripMenuItem3
            // 
            this.löschenToolStripMenuItem3.Name = "löschenToolStripMenuItem3";
            this.löschenToolStripMenuItem3.Size = new System.Drawing.Size(167, 22);
            this.löschenToolStripMenuItem3.Text = "Löschen";
            this.löschenToolStripMenuItem3.Click += new System.EventHandler(this.löschenToolStripMenuItem_Click);
            // 
            // umbenennenToolStripMenuItem4
            // 
            this.umbenennenToolStripMenuItem4.Name = "umbenennenToolStripMenuItem4";
            this.umbenennenToolStripMenuItem4.Size = new System.Drawing.Size(167, 22);
            this.umbenennenToolStripMenuItem4.Text = "Umbenennen";
            this.umbenennenToolStripMenuItem4.Click += new System.EventHandler(this.umbenennenToolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(164, 6);
            // 
            // cfgToolStripMenuItem2
            // 
            this.cfgToolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.resetToolStripMenuItem2,
            this.timerValToolStripMenuItem1,
            this.addrToolStripMenuItem2,
            this.swPosToolStripMenuItem2,
            this.setThresholdToolStripMenuItem,
            this.setRuntimeToolStripMenuItem,
            this.dimmerSettingsToolStripMenuItem,
            this.wohnungAnlegenToolStripMenuItem1});
            this.cfgToolStripMenuItem2.Name = "cfgToolStripMenuItem2";
            this.cfgToolStripMenuItem2.Size = new System.Drawing.Size(167, 22);
            this.cfgToolStripMenuItem2.Text = "Konfigurieren";
            // 
            // resetToolStripMenuItem2
            // 
            this.resetToolStripMenuItem2.Name = "resetToolStripMenuItem2";
            this.resetToolStripMenuItem2.Size = new System.Drawing.Size(209, 22);
            this.resetToolStripMenuItem2.Text = "Reset";
            this.resetToolStripMenuItem2.Click += new System.EventHandler(this.resetToolStripMenuItem_Click);
            // 
            // timerValToolStripMenuItem1
            // 
            this.timerValToolStripMenuItem1.Name = "timerValToolStripMenuItem1";
            this.timerValToolStripMenuItem1.Size = new System.Drawing.Size(209, 22);
            this.timerValToolStripMenuItem1.Text = "Zeit einstellen";
            this.timerValToolStripMenuItem1.Click += new System.EventHandler(this.timerValToolStripMenuItem_Click);
            // 
            // addrToolStripMenuItem2
            // 
            this.addrToolStripMenuItem2.Name = "addrToolStripMenuItem2";
            this.addrToolStripMenuItem2.Size = new System.Drawing.Size(209, 22);
            this.addrToolStripMenuItem2.Text = "Adresse ändern";
            this.addrToolStripMenuItem2.Click += new System.EventHandler(this.addrToolStripMenuItem_Click);
            // 
            // swPosToolStripMenuItem2
            // 
            this.swPosToolStripMenuItem2.Name = "swPosToolStripMenuItem2";
            this.swPosToolStripMenuItem2.Size = new System.Drawing.Size(209, 22);
            this.swPosToolStripMenuItem2.Text = "Schiebeschalter einstellen";
            this.swPosToolStripMenuItem2.Click += new System.EventHandler(this.swPosToolStripMenuItem_Click);
            // 
            // setThresholdToolStripMenuItem
            // 
            this.setThresholdToolStripMenuItem.Name = "setThresholdToolStripMenuItem";
            this.setThresholdToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.setThresholdToolStripMenuItem.Text = "Alarmschwelle einstellen";
            this.setThresholdToolStripMenuItem.Click += new System.EventHandler(this.setThresholdToolStripMenuItem_Click);
            // 
            // setRuntimeToolStripMenuItem
            // 
            this.setRuntimeToolStripMenuItem.Name = "setRuntimeToolStripMenuItem";
            this.setRuntimeToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.setRuntimeToolStripMenuItem.Text = "Laufzeit einstellen";
            this.setRuntimeToolStripMenuItem.Click += new System.EventHandler(this.setRuntimeToolStripMenuItem_Click);
            // 
            // dimmerSettingsToolStripMenuItem
            // 
            this.dimmerSettingsToolStripMenuItem.Name = "dimmerSettingsToolStripMenuItem";
            this.dimmerSettingsToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.dimmerSettingsToolStripMenuItem.Text = "Dimmer Einstellungen";
            this.dimmerSettingsToolStripMenuItem.Click += new System.EventHandler(this.dimmerSettingsToolStripMenuItem_Click);
            // 
            // wohnungAnlegenToolStripMenuItem1
            // 
            this.wohnungAnlegenToolStripMenuItem1.Name = "wohnungAnlegenToolStripMenuItem1";
            this.wohnungAnlegenToolStripMenuItem1.Size = new System.Drawing.Size(209, 22);
            this.wohnungAnlegenToolStripMenuItem1.Text = "Wohnung anlegen";
            this.wohnungAnlegenToolStripMenuItem1.Click += new System.EventHandler(this.wohnungAnlegenToolStripMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(164, 6);
            // 
            // eigenschaftenToolStripMenuItem2
            // 
            this.eigenschaftenToolStripMenuItem2.Name = "eigenschaftenToolStripMenuItem2";
            this.eigenschaftenToolStripMenuItem2.Size = new System.Drawing.Size(167, 22);
            this.eigenschaftenToolStripMenuItem2.Text = "Eigenschaften";
            this.eigenschaftenToolStripMenuItem2.Click += new System.EventHandler(this.eigenschaftenToolStripMenuItem_Click);
            // 
            // DomaincontextMenuStrip
            // 
            this.DomaincontextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aktivierentoolStripMenuItem,
            this.toolStripSeparator11,
            this.umbenennentoolStripMenuItem5});
            this.DomaincontextMenuStrip.Name = "contextMenuStrip1";
            this.DomaincontextMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.DomaincontextMenuStrip.Size = new System.Drawing.Size(168, 54);
            // 
            // aktivierentoolStripMenuItem
            // 
            this.aktivierentoolStripMenuItem.Name = "aktivierentoolStripMenuItem";
            this.aktivierentoolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.aktivierentoolStripMenuItem.Text = "Bereich aktivieren";
            this.aktivierentoolStripMenuItem.Click += new System.EventHandler(this.aktivierentoolStripMenuItem_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(164, 6);
            // 
            // umbenennentoolStripMenuItem5
            // 
            this.umbenennentoolStripMenuItem5.Name = "umbenennentoolStripMenuItem5";
            this.umbenennentoolStripMenuItem5.Size = new System.Drawing.Size(167, 22);
            this.umbenennentoolStripMenuItem5.Text = "Umbenennen";
            this.umbenennentoolStripMenuItem5.Click += new System.EventHandler(this.umbenennen1ToolStripMenuItem_Click);
            // 
            // GrpcontextMenuStrip
            // 
            this.GrpcontextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.commTestToolStripMenuItem,
            this.toolStripSeparator9,
            this.umbenennentoolStripMenuItem6});
            this.GrpcontextMenuStrip.Name = "contextMenuStrip1";
            this.GrpcontextMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.GrpcontextMenuStrip.Size = new System.Drawing.Size(190, 54);
            // 
            // commTestToolStripMenuItem
            // 
            this.commTestToolStripMenuItem.Name = "commTestToolStripMenuItem";
            this.commTestToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.commTestToolStripMenuItem.Text = "Kommunikations Test";
            this.commTestToolStripMenuItem.Visible = false;
            this.commTestToolStripMenuItem.Click += new System.EventHandler(this.commTestToolStripMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(186, 6);
            // 
            // umbenennentoolStripMenuItem6
            // 
            this.umbenennentoolStripMenuItem6.Name = "umbenennentoolStripMenuItem6";
            this.umbenennentoolStripMenuItem6.Size = new System.Drawing.Size(189, 22);
            this.umbenennentoolStripMenuItem6.Text = "Umbenennen";
            this.umbenennentoolStripMenuItem6.Click += new System.EventHandler(this.umbenennen1ToolStripMenuItem_Click);
            // 
            // DevgrpcontextMenuStrip
            // 
            this.DevgrpcontextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.umbenennentoolStripMenuItem7});
            this.DevgrpcontextMenuStrip.Name = "contextMenuStrip1";
            this.DevgrpcontextMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.DevgrpcontextMenuStrip.Size = new System.Drawing.Size(147, 26);
            // 
            // umbenennentoolStripMenuItem7
            // 
            this.umbenennentoolStripMenuItem7.Name = "umbenennentoolStripMenuItem7";
            this.umbenennentoolStripMenuItem7.Size = new System.Drawing.Size(146, 22);
            this.umbenennentoolStripMenuItem7.Text = "Umbenennen";
            this.umbenennentoolStripMenuItem7.Click += new System.EventHandler(this.umbenennen1ToolStripMenuItem_Click);
            // 
            // ControlcontextMenuStrip
            // 
            this.ControlcontextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.einToolStripMenuItem1,
            this.ausToolStripMenuItem1,
            this.aufToolStripMenuItem1,
            this.abToolStripMenuItem1,
            this.stopToolStripMenuItem3,
            this.dimValueToolStripMenuItem1,
            this.setPositionToolStripMenuItem1,
            this.pulseToolStripMenuItem1});
            this.ControlcontextMenuStrip.Name = "ControlcontextMenuStrip";
            this.ControlcontextMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.ControlcontextMenuStrip.Size = new System.Drawing.Size(171, 180);
            // 
            // einToolStripMenuItem1
            // 
            this.einToolStripMenuItem1.Name = "einToolStripMenuItem1";
            this.einToolStripMenuItem1.Size = new System.Drawing.Size(170, 22);
            this.einToolStripMenuItem1.Text = "Ein";
            this.einToolStripMenuItem1.Click += new System.EventHandler(this.einToolStripMenuItem_Click);
            // 
            // ausToolStripMenuItem1
            // 
            this.ausToolStripMenuItem1.Name = "ausToolStripMenuItem1";
            this.ausToolStripMenuItem1.Size = new System.Drawing.Size(170, 22);
            this.ausToolStripMenuItem1.Text = "Aus";
            this.ausToolStripMenuItem1.Click += new System.EventHandler(this.ausToolStripMenuItem_Click);
            // 
            // aufToolStripMenuItem1
            // 
            this.aufToolStripMenuItem1.Name = "aufToolStripMenuItem1";
            this.aufToolStripMenuItem1.Size = new System.Drawing.Size(170, 22);
            this.aufToolStripMenuItem1.Text = "Auf";
            this.aufToolStripMenuItem1.Click += new System.EventHandler(this.aufToolStripMenuItem_Click);
            // 
            // abToolStripMenuItem1
            // 
            this.abToolStripMenuItem1.Name = "abToolStripMenuItem1";
            this.abToolStripMenuItem1.Size = new System.Drawing.Size(170, 22);
            this.abToolStripMenuItem1.Text = "Ab";
            this.abToolStripMenuItem1.Click += new System.EventHandler(this.abToolStripMenuItem_Click);
            // 
            // stopToolStripMenuItem3
            // 
            this.stopToolStripMenuItem3.Name = "stopToolStripMenuItem3";
            this.stopToolStripMenuItem3.Size = new System.Drawing.Size(170, 22);
            this.stopToolStripMenuItem3.Text = "Stop";
            this.stopToolStripMenuItem3.Click += new System.EventHandler(this.stopToolStripMenuItem_Click);
            // 
            // dimValueToolStripMenuItem1
            // 
            this.dimValueToolStripMenuItem1.Name = "dimValueToolStripMenuItem1";
            this.dimValueToolStripMenuItem1.Size = new System.Drawing.Size(170, 22);
            this.dimValueToolStripMenuItem1.Text = "Dimmwert setzen";
            this.dimValueToolStripMenuItem1.Click += new System.EventHandler(this.dimValueToolStripMenuItem_Click);
            // 
            // setPositionToolStripMenuItem1
            // 
            this.setPositionToolStripMenuItem1.Name = "setPositionToolStripMenuItem1";
            this.setPositionToolStripMenuItem1.Size = new System.Drawing.Size(170, 22);
            this.setPositionToolStripMenuItem1.Text = "Position einstellen";
            this.setPositionToolStripMenuItem1.Click += new System.EventHandler(this.setPositionToolStripMenuItem_Click);
            // 
            // pulseToolStripMenuItem1
            // 
            this.pulseToolStripMenuItem1.Name = "pulseToolStripMenuItem1";
            this.pulseToolStripMenuItem1.Size = new System.Drawing.Size(170, 22);
            this.pulseToolStripMenuItem1.Text = "Pulse";
            this.pulseToolStripMenuItem1.Click += new System.EventHandler(this.pulseToolStripMenuItem_Click);
            // 
            // GatewayContextMenuStrip
            // 
            this.GatewayContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripMenuItem2,
            this.deleteToolStripMenuItem,
            this.renameToolStripMenuItem,
            this.toolStripSeparator13,
            this.cfgToolStripMenuItem3,
            this.toolStripSeparator14,
            this.propertiesToolStripMenuItem});
            this.GatewayContextMenuStrip.Name = "GatewayContextMenuStrip";
            this.GatewayContextMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.GatewayContextMenuStrip.Size = new System.Drawing.Size(149, 126);
            // 
            // refreshToolStripMenuItem2
            // 
            this.refreshToolStripMenuItem2.Name = "refreshToolStripMenuItem2";
            this.refreshToolStripMenuItem2.Size = new System.Drawing.Size(148, 22);
            this.refreshToolStripMenuItem2.Text = "Aktualisieren";
            this.refreshToolStripMenuItem2.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.deleteToolStripMenuItem.Text = "Löschen";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.löschenToolStripMenuItem_Click);
            // 
            // renameToolStripMenuItem
            // 
            this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
            this.renameToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.renameToolStripMenuItem.Text = "Umbenennen";
            this.renameToolStripMenuItem.Click += new System.EventHandler(this.umbenennenToolStripMenuItem_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(145, 6);
            // 
            // cfgToolStripMenuItem3
            // 
            this.cfgToolStripMenuItem3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.resetToolStripMenuItem,
            this.pLChannelsToolStripMenuItem,
            this.rFChannelsToolStripMenuItem,
            this.rFLearnModeToolStripMenuItem,
            this.activateLearnModeToolStripMenuItem,
            this.deactivateLearnModeToolStripMenuItem,
            this.resetChannelToolStripMenuItem,
            this.swPosToolStripMenuItem3,
            this.generateDomainToolStripMenuItem});
            this.cfgToolStripMenuItem3.Name = "cfgToolStripMenuItem3";
            this.cfgToolStripMenuItem3.Size = new System.Drawing.Size(148, 22);
            this.cfgToolStripMenuItem3.Text = "Konfigurieren";
            // 
            // resetToolStripMenuItem
            // 
            this.resetToolStripMenuItem.Name = "resetToolStripMenuItem";
            this.resetToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.resetToolStripMenuItem.Text = "Reset";
            this.resetToolStripMenuItem.Click += new System.EventHandler(this.resetToolStripMenuItem_Click);
            // 
            // pLChannelsToolStripMenuItem
            // 
            this.pLChannelsToolStripMenuItem.Name = "pLChannelsToolStripMenuItem";
            this.pLChannelsToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.pLChannelsToolStripMenuItem.Text = "PL Channels";
            this.pLChannelsToolStripMenuItem.Click += new System.EventHandler(this.pLChannelsToolStripMenuItem_Click);
            // 
            // rFChannelsToolStripMenuItem
            // 
            this.rFChannelsToolStripMenuItem.Name = "rFChannelsToolStripMenuItem";
            this.rFChannelsToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.rFChannelsToolStripMenuItem.Text = "RF Channels";
            this.rFChannelsToolStripMenuItem.Click += new System.EventHandler(this.rFChannelsToolStripMenuItem_Click);
            // 
            // rFLearnModeToolStripMenuItem
            // 
            this.rFLearnModeToolStripMenuItem.Name = "rFLearnModeToolStripMenuItem";
            this.rFLearnModeToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.rFLearnModeToolStripMenuItem.Text = "Change RF Learn Mode";
            this.rFLearnModeToolStripMenuItem.Click += new System.EventHandler(this.rFLearnModeToolStripMenuItem_Click);
            // 
            // activateLearnModeToolStripMenuItem
            // 
            this.activateLearnModeToolStripMenuItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.activateLearnModeToolStripMenuItem.Name = "activateLearnModeToolStripMenuItem";
            this.activateLearnModeToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.activateLearnModeToolStripMenuItem.Text = "Lernmodus aktivieren";
            this.activateLearnModeToolStripMenuItem.Click += new System.EventHandler(this.ActivateLearnMode);
            // 
            // deactivateLearnModeToolStripMenuItem
            // 
            this.deactivateLearnModeToolStripMenuItem.Name = "deactivateLearnModeToolStripMenuItem";
            this.deactivateLearnModeToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.deactivateLearnModeToolStripMenuItem.Text = "Lernmodus deaktivieren";
            this.deactivateLearnModeToolStripMenuItem.Click += new System.EventHandler(this.DeactivateLearnMode);
            // 
            // resetChannelToolStripMenuItem
            // 
            this.resetChannelToolStripMenuItem.Name = "resetChannelToolStripMenuItem";
            this.resetChannelToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.resetChannelToolStripMenuItem.Text = "Reset Kanal";
            this.resetChannelToolStripMenuItem.Click += new System.EventHandler(this.ChannelReset);
            // 
            // swPosToolStripMenuItem3
            // 
            this.swPosToolStripMenuItem3.Name = "swPosToolStripMenuItem3";
            this.swPosToolStripMenuItem3.Size = new System.Drawing.Size(201, 22);
            this.swPosToolStripMenuItem3.Text = "Typ ändern";
            this.swPosToolStripMenuItem3.Click += new System.EventHandler(this.swPosToolStripMenuItem_Click);
            // 
            // generateDomainToolStripMenuItem
            // 
            this.generateDomainToolStripMenuItem.Name = "generateDomainToolStripMenuItem";
            this.generateDomainToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.generateDomainToolStripMenuItem.Text = "Wohnung anlegen";
            this.generateDomainToolStripMenuItem.Click += new System.EventHandler(this.wohnungAnlegenToolStripMenuItem_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(145, 6);
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.propertiesToolStripMenuItem.Text = "Eigenschaften";
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.eigenschaftenToolStripMenuItem_Click);
            // 
            // bcgWorkerRefreshDevice
            // 
            this.bcgWorkerRefreshDevice.WorkerReportsProgress = true;
            this.bcgWorkerRefreshDevice.WorkerSupportsCancellation = true;
            this.bcgWorkerRefreshDevice.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bcgWorkerRefreshDevice_DoWork);
            this.bcgWorkerRefreshDevice.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bcgWorkerRefreshDevice_ProgressChanged);
            this.bcgWorkerRefreshDevice.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bcgWorkerRefreshDevice_RunWorkerCompleted);
            // 
            // bckgWorkerRefreshDimmer
            // 
            this.bckgWorkerRefreshDimmer.WorkerReportsProgress = true;
            this.bckgWorkerRefreshDimmer.WorkerSupportsCancellation = true;
            this.bckgWorkerRefreshDimmer.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bckgWorkerRefreshDimmer_DoWork);
            this.bckgWorkerRefreshDimmer.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bckgWorkerRefreshDimmer_ProgressChanged);
            this.bckgWorkerRefreshDimmer.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bckgWorkerRefreshDimmer_RunWorkerCompleted);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.umbenennenToolStripMenuItem1});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(147, 26);
            // 
            // umbenennenToolStripMenuItem1
            // 
            this.umbenennenToolStripMenuItem1.Name = "umbenennenToolStripMenuItem1";
            this.umbenennenToolStripMenuItem1.Size = new System.Drawing.Size(146, 22);
            this.umbenennenToolStripMenuItem1.Text = "Umbenennen";
            this.umbenennenToolStripMenuItem1.Click += new System.EventHandler(this.umbenennen1ToolStripMenuItem_Click);
            // 
            // timerStatusChecker
            // 
            this.timerStatusChecker.Interval = 600000;
            this.timerStatusChecker.Tick += new System.EventHandler(this.StatusChecker_Tick);
            // 
            // bckgWorkerStatusCheck
            // 
            this.bckgWorkerStatusCheck.WorkerReportsProgress = true;
            this.bckgWorkerStatusCheck.WorkerSupportsCancellation = true;
            this.bckgWorkerStatusCheck.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bckgWorkerStatusCheck_DoWork);
            this.bckgWorkerStatusCheck.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bckgWorkerStatusCheck_ProgressChanged);
            this.bckgWorkerStatusCheck.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bckgWorkerStatusCheck_RunWorkerCompleted);
            // 
            // timerPeriodicOn
            // 
            this.timerPeriodicOn.Interval = 60000;
            this.timerPeriodicOn.Tick += new System.EventHandler(this.timerPeriodicOn_Tick);
            // 
            // timerPeriodicOff
            // 
            this.timerPeriodicOff.Interval = 60000;
            this.timerPeriodicOff.Tick += new System.EventHandler(this.timerPeriodicOff_Tick);
            // 
            // backgroundWorkerCommTest
            // 
            this.backgroundWorkerCommTest.WorkerReportsProgress = true;
            this.backgroundWorkerCommTest.WorkerSupportsCancellation = true;
            this.backgroundWorkerCommTest.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerCommTest_DoWork);
            this.backgroundWorkerCommTest.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerCommTest_ProgressChanged);
            this.backgroundWorkerCommTest.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerCommTest_RunWorkerCompleted);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1012, 668);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStripStatusPanel);
            this.Controls.Add(this.menuStripProject);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Black;
            this.MainMenuStrip = this.menuStripProject;
            this.MinimumSize = new System.Drawing.Size(150, 96);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SIENNA";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.positiontrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tempValueSlider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dimValueSlider)).EndInit();
            this.menuStripProject.ResumeLayout(false);
            this.menuStripProject.PerformLayout();
            this.statusStripStatusPanel.ResumeLayout(false);
            this.statusStripStatusPanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.DevcontextMenuStrip.ResumeLayout(false);
            this.SensorcontextMenuStrip.ResumeLayout(false);
            this.ActorcontextMenuStrip.ResumeLayout(false);
            this.DomaincontextMenuStrip.ResumeLayout(false);
            this.GrpcontextMenuStrip.ResumeLayout(false);
            this.DevgrpcontextMenuStrip.ResumeLayout(false);
            this.ControlcontextMenuStrip.ResumeLayout(false);
            this.GatewayContextMenuStrip.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
