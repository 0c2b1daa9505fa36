namespace Sienna
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;
  using System.Xml.Serialization;

    public partial class DeviceBlueprint : Form
        {
        //wichtig für grafische Oberfläche, wird von Designer benötigt!
        private void InitializeComponent()
        {

            components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.listView2 = new System.Windows.Forms.ListView();
            this.imageList32 = new System.Windows.Forms.ImageList(this.components);
            this.imageList24 = new System.Windows.Forms.ImageList(this.components);
            this.labelPos = new System.Windows.Forms.Label();
            this.positionTrackBar = new System.Windows.Forms.TrackBar();
            this.tempValueSlider = new System.Windows.Forms.TrackBar();
            this.labelTempValue = new System.Windows.Forms.Label();
            this.labelDimValue = new System.Windows.Forms.Label();
            this.dimValueSlider = new System.Windows.Forms.TrackBar();
            this.label1 = new System.Windows.Forms.Label();
            this.listView1 = new System.Windows.Forms.ListView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelActiveDomain = new System.Windows.Forms.Label();
            this.ModecheckBox = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.menuStripBlueprint = new System.Windows.Forms.MenuStrip();
            this.bauplanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.neuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.standardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.schließenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.umbenennenToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.DevcontextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.löschenToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.umbenennenToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.SensorcontextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.refreshToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tempValToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.löschenToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.umbenennenToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.cfgToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.resetToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.resetChannelToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.timerValToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.offsetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CalibrateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addrToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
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
            this.setPositionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pulseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dimValueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hellerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dunklerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.löschenToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.umbenennenToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.cfgToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.resetToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.timerValToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addrToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.swPosToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.setRuntimeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setThresholdToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wohnungAnlegenToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.eigenschaftenToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.bckgWorkerUpdateDevices = new System.ComponentModel.BackgroundWorker();
            this.ControlcontextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.aufToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.abToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.stopToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.setPositionToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.pulseToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.GatewayContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.refreshToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.cfgToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.resetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.activateLearnModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deactivateLearnModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetChannelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.swPosToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.generateDomainToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bcgWorkerRefreshDevice = new System.ComponentModel.BackgroundWorker();
            this.bckgWorkerRefreshDimmer = new System.ComponentModel.BackgroundWorker();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.positionTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tempValueSlider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dimValueSlider)).BeginInit();
            this.panel1.SuspendLayout();
            this.menuStripBlueprint.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.DevcontextMenuStrip.SuspendLayout();
            this.SensorcontextMenuStrip.SuspendLayout();
            this.ActorcontextMenuStrip.SuspendLayout();
            this.ControlcontextMenuStrip.SuspendLayout();
            this.GatewayContextMenuStrip.SuspendLayout();
            this.SuspendLayout();


            // splitContainer1
            this.splitContainer1.BackColor = System.Drawing.Color.White;
            this.splitContainer1.Location = new System.Drawing.Point(0, 69);
            this.splitContainer1.Name = "splitContainer1";

            this.splitContainer1.Panel1.AutoScroll = true;
            this.splitContainer1.Panel1.Controls.Add(this.listView2);
            this.splitContainer1.Panel1Collapsed = true;
            this.splitContainer1.Panel1MinSize = 0;

            this.splitContainer1.Panel2.AutoScroll = true;
            this.splitContainer1.Panel2.Controls.Add(this.labelPos);
            this.splitContainer1.Panel2.Controls.Add(this.positionTrackBar);
            this.splitContainer1.Panel2.Controls.Add(this.tempValueSlider);
            this.splitContainer1.Panel2.Controls.Add(this.labelTempValue);
            this.splitContainer1.Panel2.Controls.Add(this.labelDimValue);
            this.splitContainer1.Panel2.Controls.Add(this.dimValueSlider);
            this.splitContainer1.Panel2.Controls.Add(this.label1);
            this.splitContainer1.Panel2.Controls.Add(this.listView1);

            this.splitContainer1.Size = new System.Drawing.Size(1493, 915);
            this.splitContainer1.SplitterDistance = 300;
            this.splitContainer1.SplitterWidth = 5;
            this.splitContainer1.TabIndex = 5;

            this.listView2.Alignment = System.Windows.Forms.ListViewAlignment.SnapToGrid;
            this.listView2.AllowDrop = true;
            this.listView2.BackColor = System.Drawing.Color.White;
            this.listView2.Dock = System.Windows.Forms.DockStyle.Left;
            this.listView2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.listView2.ForeColor = System.Drawing.Color.Black;
            this.listView2.LargeImageList = this.imageList32;
            this.listView2.Location = new System.Drawing.Point(0, 0);
            this.listView2.MultiSelect = false;
            this.listView2.Name = "listView2";
            this.listView2.ShowItemToolTips = true;
            this.listView2.Size = new System.Drawing.Size(299, 100);
            this.listView2.SmallImageList = this.imageList24;
            this.listView2.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listView2.TabIndex = 0;
            this.listView2.TabStop = false;
            this.listView2.UseCompatibleStateImageBehavior = false;
            this.listView2.Visible = false;
            this.listView2.DragDrop += new System.Windows.Forms.DragEventHandler(this.listView2_DragDrop);
            this.listView2.DragEnter += new System.Windows.Forms.DragEventHandler(this.listView2_DragEnter);
            this.listView2.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listView2_ItemDrag);


            this.imageList32.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList32.ImageSize = new System.Drawing.Size(32, 32);
            this.imageList32.TransparentColor = System.Drawing.Color.Transparent;

            this.imageList24.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList24.ImageSize = new System.Drawing.Size(24, 24);
            this.imageList24.TransparentColor = System.Drawing.Color.Transparent;

            // labelPos
            this.labelPos.AutoSize = true;
            this.labelPos.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPos.Location = new System.Drawing.Point(690, 422);
            this.labelPos.Name = "labelPos";
            this.labelPos.Size = new System.Drawing.Size(41, 13);
            this.labelPos.TabIndex = 7;
            this.labelPos.Text = "100%";
            this.labelPos.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelPos.Visible = false;

            //positionTrackBar 
            this.positionTrackBar.AutoSize = false;
            this.positionTrackBar.Location = new System.Drawing.Point(392, 439);
            this.positionTrackBar.Maximum = 100;
            this.positionTrackBar.Name = "positionTrackBar";
            this.positionTrackBar.Size = new System.Drawing.Size(336, 48);
            this.positionTrackBar.TabIndex = 6;
            this.positionTrackBar.TabStop = false;
            this.positionTrackBar.TickFrequency = 10;
            this.positionTrackBar.Visible = false;
            this.positionTrackBar.ValueChanged += new System.EventHandler(this.positionTrackBar_ValueChanged);
            this.positionTrackBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.positionTrackBar_MouseUp);

            // tempValueSlider 
            this.tempValueSlider.AutoSize = false;
            this.tempValueSlider.Enabled = false;
            this.tempValueSlider.Location = new System.Drawing.Point(171, 239);
            this.tempValueSlider.Maximum = 30;
            this.tempValueSlider.Minimum = 5;
            this.tempValueSlider.Name = "tempValueSlider";
            this.tempValueSlider.Size = new System.Drawing.Size(336, 48);
            this.tempValueSlider.TabIndex = 5;
            this.tempValueSlider.TabStop = false;
            this.tempValueSlider.Value = 5;
            this.tempValueSlider.Visible = false;
            this.tempValueSlider.ValueChanged += new System.EventHandler(this.tempValueSlider_ValueChanged);
            this.tempValueSlider.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tempValueSlider_MouseUp);

            //labelTempValue 
            this.labelTempValue.AutoSize = true;
            this.labelTempValue.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelTempValue.Location = new System.Drawing.Point(464, 221);
            this.labelTempValue.Name = "labelTempValue";
            this.labelTempValue.Size = new System.Drawing.Size(34, 13);
            this.labelTempValue.TabIndex = 4;
            this.labelTempValue.Text = "25°C";
            this.labelTempValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelTempValue.Visible = false;

            // labelDimValue 
            this.labelDimValue.AutoSize = true;
            this.labelDimValue.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelDimValue.Location = new System.Drawing.Point(389, 358);
            this.labelDimValue.Name = "labelDimValue";
            this.labelDimValue.Size = new System.Drawing.Size(41, 13);
            this.labelDimValue.TabIndex = 3;
            this.labelDimValue.Text = "100%";
            this.labelDimValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelDimValue.Visible = false;

            // dimValueSlider 
            this.dimValueSlider.AutoSize = false;
            this.dimValueSlider.BackColor = System.Drawing.Color.White;
            this.dimValueSlider.Enabled = false;
            this.dimValueSlider.LargeChange = 20;
            this.dimValueSlider.Location = new System.Drawing.Point(94, 374);
            this.dimValueSlider.Maximum = 100;
            this.dimValueSlider.Name = "dimValueSlider";
            this.dimValueSlider.Size = new System.Drawing.Size(336, 48);
            this.dimValueSlider.SmallChange = 10;
            this.dimValueSlider.TabIndex = 2;
            this.dimValueSlider.TabStop = false;
            this.dimValueSlider.TickFrequency = 10;
            this.dimValueSlider.Visible = false;
            this.dimValueSlider.ValueChanged += new System.EventHandler(this.dimValueSlider_ValueChanged);
            this.dimValueSlider.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dimValueSlider_MouseUp);

            // label1
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(7482, 5215);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 14);
            this.label1.TabIndex = 1;
            this.label1.Text = "label1";
            this.listView1.AllowDrop = true;
            this.listView1.AutoArrange = false;
            this.listView1.BackColor = System.Drawing.Color.White;
            this.listView1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.listView1.ForeColor = System.Drawing.Color.Black;
            this.listView1.LabelEdit = true;
            this.listView1.LargeImageList = this.imageList32;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.ShowGroups = false;
            this.listView1.Size = new System.Drawing.Size(1493, 915);
            this.listView1.SmallImageList = this.imageList24;
            this.listView1.TabIndex = 0;
            this.listView1.TabStop = false;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listView1_AfterLabelEdit);
            this.listView1.ItemMouseHover += new System.Windows.Forms.ListViewItemMouseHoverEventHandler(this.listView1_ItemMouseHover);
            this.listView1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseUp);
            this.listView1.DragDrop += new System.Windows.Forms.DragEventHandler(this.listView1_DragDrop);
            this.listView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseDown);
            this.listView1.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listView1_ItemSelectionChanged);
            this.listView1.DragEnter += new System.Windows.Forms.DragEventHandler(this.listView1_DragEnter);
            this.listView1.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listView1_ItemDrag);
            this.listView1.DragOver += new System.Windows.Forms.DragEventHandler(this.listView1_DragOver);
            this.listView1.MouseLeave += new System.EventHandler(this.listView1_MouseLeave);



            // panel1
            this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.labelActiveDomain);
            this.panel1.Controls.Add(this.ModecheckBox);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.panel1.ForeColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(0, 26);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1493, 43);
            this.panel1.TabIndex = 2;

            //labelActiveDomain 
            this.labelActiveDomain.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.labelActiveDomain.AutoSize = true;
            this.labelActiveDomain.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelActiveDomain.ForeColor = System.Drawing.Color.Black;
            this.labelActiveDomain.Location = new System.Drawing.Point(1181, 13);
            this.labelActiveDomain.Name = "labelActiveDomain";
            this.labelActiveDomain.Size = new System.Drawing.Size(117, 13);
            this.labelActiveDomain.TabIndex = 2;
            this.labelActiveDomain.Text = "Keine Domain Aktiv";
            // ModecheckBox
            this.ModecheckBox.AutoSize = true;
            this.ModecheckBox.ForeColor = System.Drawing.Color.Black;
            this.ModecheckBox.Location = new System.Drawing.Point(264, 14);
            this.ModecheckBox.Name = "ModecheckBox";
            this.ModecheckBox.Size = new System.Drawing.Size(124, 17);
            this.ModecheckBox.TabIndex = 1;
            this.ModecheckBox.Text = "Module positionieren";
            this.ModecheckBox.UseVisualStyleBackColor = true;
            this.ModecheckBox.CheckedChanged += new System.EventHandler(this.ModecheckBox_CheckedChanged);


            //button1 
            this.button1.AutoSize = true;
            this.button1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.button1.BackColor = System.Drawing.Color.White;
            this.button1.Enabled = false;
            this.button1.ForeColor = System.Drawing.Color.Black;
            this.button1.Location = new System.Drawing.Point(12, 8);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(136, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Moduldaten aktualisieren";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            //menuStripBlueprint 
            this.menuStripBlueprint.AutoSize = false;
            this.menuStripBlueprint.BackColor = System.Drawing.Color.WhiteSmoke;
            this.menuStripBlueprint.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.menuStripBlueprint.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bauplanToolStripMenuItem});
            this.menuStripBlueprint.Location = new System.Drawing.Point(0, 0);
            this.menuStripBlueprint.Name = "menuStripBlueprint";
            this.menuStripBlueprint.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
            this.menuStripBlueprint.Size = new System.Drawing.Size(1493, 26);
            this.menuStripBlueprint.TabIndex = 0;
            this.menuStripBlueprint.Text = "menuStrip1";
            this.bauplanToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.neuToolStripMenuItem,
            this.standardToolStripMenuItem,
            this.printToolStripMenuItem,
            this.schließenToolStripMenuItem});
            this.bauplanToolStripMenuItem.ForeColor = System.Drawing.Color.Black;
            this.bauplanToolStripMenuItem.Name = "bauplanToolStripMenuItem";
            this.bauplanToolStripMenuItem.Size = new System.Drawing.Size(44, 22);
            this.bauplanToolStripMenuItem.Text = "Datei";
            this.neuToolStripMenuItem.Name = "neuToolStripMenuItem";
            this.neuToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.neuToolStripMenuItem.Text = "Bauplan einlesen";
            this.neuToolStripMenuItem.Click += new System.EventHandler(this.neuToolStripMenuItem_Click);
            this.standardToolStripMenuItem.Name = "standardToolStripMenuItem";
            this.standardToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.standardToolStripMenuItem.Text = "Standardbauplan";
            this.standardToolStripMenuItem.Click += new System.EventHandler(this.standardToolStripMenuItem_Click);
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.printToolStripMenuItem.Text = "Drucken...";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            this.schließenToolStripMenuItem.Name = "schließenToolStripMenuItem";
            this.schließenToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.schließenToolStripMenuItem.Text = "Schließen";
            this.schließenToolStripMenuItem.Click += new System.EventHandler(this.schließenToolStripMenuItem_Click);
            this.statusStrip1.AutoSize = false;
            this.statusStrip1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.statusStrip1.Font = new System.Drawing.Font("Tahoma", 9F);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripProgressBar1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 984);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 16, 0);
            this.statusStrip1.Size = new System.Drawing.Size(1493, 32);
            this.statusStrip1.TabIndex = 4;
            this.statusStrip1.Text = "statusStrip1";
            this.toolStripStatusLabel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.toolStripStatusLabel1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(1124, 27);
            this.toolStripStatusLabel1.Spring = true;
            this.toolStripStatusLabel1.Text = "SIENNA";
            this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripProgressBar1.AutoSize = false;
            this.toolStripProgressBar1.Enabled = false;
            this.toolStripProgressBar1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(350, 26);
            this.openFileDialog1.DefaultExt = "jpg";
            this.openFileDialog1.FileName = "openFileDialog1";
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.umbenennenToolStripMenuItem1});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.contextMenuStrip1.Size = new System.Drawing.Size(147, 26);
            this.umbenennenToolStripMenuItem1.Name = "umbenennenToolStripMenuItem1";
            this.umbenennenToolStripMenuItem1.Size = new System.Drawing.Size(146, 22);
            this.umbenennenToolStripMenuItem1.Text = "Umbenennen";
            this.umbenennenToolStripMenuItem1.Click += new System.EventHandler(this.umbenennenToolStripMenuItem_Click);
            this.DevcontextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.löschenToolStripMenuItem1,
            this.umbenennenToolStripMenuItem2});
            this.DevcontextMenuStrip.Name = "DevcontextMenuStrip";
            this.DevcontextMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.DevcontextMenuStrip.Size = new System.Drawing.Size(147, 48);
            this.löschenToolStripMenuItem1.Name = "löschenToolStripMenuItem1";
            this.löschenToolStripMenuItem1.Size = new System.Drawing.Size(146, 22);
            this.löschenToolStripMenuItem1.Text = "Löschen";
            this.löschenToolStripMenuItem1.Click += new System.EventHandler(this.löschenToolStripMenuItem_Click);
            this.umbenennenToolStripMenuItem2.Name = "umbenennenToolStripMenuItem2";
            this.umbenennenToolStripMenuItem2.Size = new System.Drawing.Size(146, 22);
            this.umbenennenToolStripMenuItem2.Text = "Umbenennen";
            this.umbenennenToolStripMenuItem2.Click += new System.EventHandler(this.umbenennenToolStripMenuItem_Click);
            this.SensorcontextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripMenuItem1,
            this.tempValToolStripMenuItem,
            this.löschenToolStripMenuItem2,
            this.umbenennenToolStripMenuItem3,
            this.toolStripSeparator4,
            this.cfgToolStripMenuItem1,
            this.toolStripSeparator5,
            this.eigenschaftenToolStripMenuItem1});
            this.SensorcontextMenuStrip.Name = "SensorcontextMenuStrip";
            this.SensorcontextMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.SensorcontextMenuStrip.Size = new System.Drawing.Size(190, 148);
            this.refreshToolStripMenuItem1.Name = "refreshToolStripMenuItem1";
            this.refreshToolStripMenuItem1.Size = new System.Drawing.Size(189, 22);
            this.refreshToolStripMenuItem1.Text = "Aktualisieren";
            this.refreshToolStripMenuItem1.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            this.tempValToolStripMenuItem.Name = "tempValToolStripMenuItem";
            this.tempValToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.tempValToolStripMenuItem.Text = "Temperatur einstellen";
            this.tempValToolStripMenuItem.Click += new System.EventHandler(this.tempValToolStripMenuItem_Click);
            this.löschenToolStripMenuItem2.Name = "löschenToolStripMenuItem2";
            this.löschenToolStripMenuItem2.Size = new System.Drawing.Size(189, 22);
            this.löschenToolStripMenuItem2.Text = "Löschen";
            this.löschenToolStripMenuItem2.Click += new System.EventHandler(this.löschenToolStripMenuItem_Click);
            this.umbenennenToolStripMenuItem3.Name = "umbenennenToolStripMenuItem3";
            this.umbenennenToolStripMenuItem3.Size = new System.Drawing.Size(189, 22);
            this.umbenennenToolStripMenuItem3.Text = "Umbenennen";
            this.umbenennenToolStripMenuItem3.Click += new System.EventHandler(this.umbenennenToolStripMenuItem_Click);
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(186, 6);
            this.cfgToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.resetToolStripMenuItem1,
            this.resetChannelToolStripMenuItem1,
            this.timerValToolStripMenuItem,
            this.offsetToolStripMenuItem,
            this.CalibrateToolStripMenuItem,
            this.addrToolStripMenuItem1,
            this.swPosToolStripMenuItem1,
            this.wohnungAnlegenToolStripMenuItem});
            this.cfgToolStripMenuItem1.Enabled = false;
            this.cfgToolStripMenuItem1.Name = "cfgToolStripMenuItem1";
            this.cfgToolStripMenuItem1.Size = new System.Drawing.Size(189, 22);
            this.cfgToolStripMenuItem1.Text = "Konfigurieren";
            this.resetToolStripMenuItem1.Name = "resetToolStripMenuItem1";
            this.resetToolStripMenuItem1.Size = new System.Drawing.Size(222, 22);
            this.resetToolStripMenuItem1.Text = "Reset";
            this.resetToolStripMenuItem1.Click += new System.EventHandler(this.resetToolStripMenuItem_Click);
            this.resetChannelToolStripMenuItem1.Name = "resetChannelToolStripMenuItem1";
            this.resetChannelToolStripMenuItem1.Size = new System.Drawing.Size(222, 22);
            this.resetChannelToolStripMenuItem1.Text = "Reset Channel";
            this.resetChannelToolStripMenuItem1.Click += new System.EventHandler(this.ChannelReset);
            this.timerValToolStripMenuItem.Name = "timerValToolStripMenuItem";
            this.timerValToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.timerValToolStripMenuItem.Text = "Zeit einstellen";
            this.timerValToolStripMenuItem.Click += new System.EventHandler(this.timerValToolStripMenuItem_Click);
            this.offsetToolStripMenuItem.Name = "offsetToolStripMenuItem";
            this.offsetToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.offsetToolStripMenuItem.Text = "Temperatur offset einstellen";
            this.offsetToolStripMenuItem.Click += new System.EventHandler(this.offsetToolStripMenuItem_Click);
            this.CalibrateToolStripMenuItem.Name = "CalibrateToolStripMenuItem";
            this.CalibrateToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.CalibrateToolStripMenuItem.Text = "Thermostat kalibrieren";
            this.CalibrateToolStripMenuItem.Click += new System.EventHandler(this.CalibrateToolStripMenuItem_Click);
            this.addrToolStripMenuItem1.Name = "addrToolStripMenuItem1";
            this.addrToolStripMenuItem1.Size = new System.Drawing.Size(222, 22);
            this.addrToolStripMenuItem1.Text = "Adresse ändern";
            this.addrToolStripMenuItem1.Click += new System.EventHandler(this.addrToolStripMenuItem_Click);
            this.swPosToolStripMenuItem1.Name = "swPosToolStripMenuItem1";
            this.swPosToolStripMenuItem1.Size = new System.Drawing.Size(222, 22);
            this.swPosToolStripMenuItem1.Text = "Typ ändern";
            this.swPosToolStripMenuItem1.Click += new System.EventHandler(this.swPosToolStripMenuItem_Click);
            this.wohnungAnlegenToolStripMenuItem.Name = "wohnungAnlegenToolStripMenuItem";
            this.wohnungAnlegenToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.wohnungAnlegenToolStripMenuItem.Text = "Wohnung anlegen";
            this.wohnungAnlegenToolStripMenuItem.Click += new System.EventHandler(this.wohnungAnlegenToolStripMenuItem_Click);
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(186, 6);
            this.eigenschaftenToolStripMenuItem1.Name = "eigenschaftenToolStripMenuItem1";
            this.eigenschaftenToolStripMenuItem1.Size = new System.Drawing.Size(189, 22);
            this.eigenschaftenToolStripMenuItem1.Text = "Eigenschaften";
            this.eigenschaftenToolStripMenuItem1.Click += new System.EventHandler(this.eigenschaftenToolStripMenuItem_Click);
            this.ActorcontextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.steuernToolStripMenuItem,
            this.toolStripSeparator6,
            this.refreshToolStripMenuItem,
            this.löschenToolStripMenuItem3,
            this.umbenennenToolStripMenuItem4,
            this.toolStripSeparator7,
            this.cfgToolStripMenuItem2,
            this.toolStripSeparator8,
            this.eigenschaftenToolStripMenuItem2});
            this.ActorcontextMenuStrip.Name = "ActorcontextMenuStrip";
            this.ActorcontextMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.ActorcontextMenuStrip.Size = new System.Drawing.Size(149, 154);
            this.steuernToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.einToolStripMenuItem,
            this.ausToolStripMenuItem,
            this.aufToolStripMenuItem,
            this.abToolStripMenuItem,
            this.stopToolStripMenuItem,
            this.setPositionToolStripMenuItem,
            this.pulseToolStripMenuItem,
            this.dimValueToolStripMenuItem,
            this.hellerToolStripMenuItem,
            this.dunklerToolStripMenuItem});
            this.steuernToolStripMenuItem.Enabled = false;
            this.steuernToolStripMenuItem.Name = "steuernToolStripMenuItem";
            this.steuernToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.steuernToolStripMenuItem.Text = "Steuern";
            this.einToolStripMenuItem.Name = "einToolStripMenuItem";
            this.einToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.einToolStripMenuItem.Text = "Ein";
            this.einToolStripMenuItem.Click += new System.EventHandler(this.einToolStripMenuItem_Click);
            this.ausToolStripMenuItem.Name = "ausToolStripMenuItem";
            this.ausToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.ausToolStripMenuItem.Text = "Aus";
            this.ausToolStripMenuItem.Click += new System.EventHandler(this.ausToolStripMenuItem_Click);
            this.aufToolStripMenuItem.Name = "aufToolStripMenuItem";
            this.aufToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.aufToolStripMenuItem.Text = "Auf";
            this.aufToolStripMenuItem.Click += new System.EventHandler(this.aufToolStripMenuItem_Click);
            this.abToolStripMenuItem.Name = "abToolStripMenuItem";
            this.abToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.abToolStripMenuItem.Text = "Ab";
            this.abToolStripMenuItem.Click += new System.EventHandler(this.abToolStripMenuItem_Click);
            this.stopToolStripMenuItem.Name = "stopToolStripMenuItem";
            this.stopToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.stopToolStripMenuItem.Text = "Stop";
            this.stopToolStripMenuItem.Click += new System.EventHandler(this.stopToolStripMenuItem_Click);
            this.setPositionToolStripMenuItem.Name = "setPositionToolStripMenuItem";
            this.setPositionToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.setPositionToolStripMenuItem.Text = "Position";
            this.setPositionToolStripMenuItem.Click += new System.EventHandler(this.setPositionToolStripMenuItem_Click);
            this.pulseToolStripMenuItem.Name = "pulseToolStripMenuItem";
            this.pulseToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.pulseToolStripMenuItem.Text = "Pulse";
            this.dimValueToolStripMenuItem.Name = "dimValueToolStripMenuItem";
            this.dimValueToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.dimValueToolStripMenuItem.Text = "Dimmwert setzen";
            this.dimValueToolStripMenuItem.Visible = false;
            this.dimValueToolStripMenuItem.Click += new System.EventHandler(this.dimValueToolStripMenuItem_Click);
            this.hellerToolStripMenuItem.Name = "hellerToolStripMenuItem";
            this.hellerToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.hellerToolStripMenuItem.Text = "Heller";
            this.hellerToolStripMenuItem.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dimValueUp_MouseUp);
            this.hellerToolStripMenuItem.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dimValueUp_MouseDown);
            this.dunklerToolStripMenuItem.Name = "dunklerToolStripMenuItem";
            this.dunklerToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.dunklerToolStripMenuItem.Text = "Dunkler";
            this.dunklerToolStripMenuItem.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dimValueDown_MouseUp);
            this.dunklerToolStripMenuItem.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dimValueDown_MouseDown);
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(145, 6);
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.refreshToolStripMenuItem.Text = "Aktualisieren";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            this.löschenToolStripMenuItem3.Name = "löschenToolStripMenuItem3";
            this.löschenToolStripMenuItem3.Size = new System.Drawing.Size(148, 22);
            this.löschenToolStripMenuItem3.Text = "Löschen";
            this.löschenToolStripMenuItem3.Click += new System.EventHandler(this.löschenToolStripMenuItem_Click);
            this.umbenennenToolStripMenuItem4.Name = "umbenennenToolStripMenuItem4";
            this.umbenennenToolStripMenuItem4.Size = new System.Drawing.Size(148, 22);
            this.umbenennenToolStripMenuItem4.Text = "Umbenennen";
            this.umbenennenToolStripMenuItem4.Click += new System.EventHandler(this.umbenennenToolStripMenuItem_Click);
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(145, 6);
            this.cfgToolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.resetToolStripMenuItem2,
            this.timerValToolStripMenuItem1,
            this.addrToolStripMenuItem2,
            this.swPosToolStripMenuItem2,
            this.setRuntimeToolStripMenuItem,
            this.setThresholdToolStripMenuItem,
            this.wohnungAnlegenToolStripMenuItem1});
            this.cfgToolStripMenuItem2.Enabled = false;
            this.cfgToolStripMenuItem2.Name = "cfgToolStripMenuItem2";
            this.cfgToolStripMenuItem2.Size = new System.Drawing.Size(148, 22);
            this.cfgToolStripMenuItem2.Text = "Konfigurieren";
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(145, 6);
            this.eigenschaftenToolStripMenuItem2.Name = "eigenschaftenToolStripMenuItem2";
            this.eigenschaftenToolStripMenuItem2.Size = new System.Drawing.Size(148, 22);
            this.eigenschaftenToolStripMenuItem2.Text = "Eigenschaften";
            this.eigenschaftenToolStripMenuItem2.Click += new System.EventHandler(this.eigenschaftenToolStripMenuItem_Click);
            this.resetToolStripMenuItem2.Name = "resetToolStripMenuItem2";
            this.resetToolStripMenuItem2.Size = new System.Drawing.Size(187, 22);
            this.resetToolStripMenuItem2.Text = "Reset";
            this.resetToolStripMenuItem2.Click += new System.EventHandler(this.resetToolStripMenuItem_Click);
            this.timerValToolStripMenuItem1.Name = "timerValToolStripMenuItem1";
            this.timerValToolStripMenuItem1.Size = new System.Drawing.Size(187, 22);
            this.timerValToolStripMenuItem1.Text = "Zeit einstellen";
            this.timerValToolStripMenuItem1.Click += new System.EventHandler(this.timerValToolStripMenuItem_Click);
            this.addrToolStripMenuItem2.Name = "addrToolStripMenuItem2";
            this.addrToolStripMenuItem2.Size = new System.Drawing.Size(187, 22);
            this.addrToolStripMenuItem2.Text = "Adresse ändern";
            this.addrToolStripMenuItem2.Click += new System.EventHandler(this.addrToolStripMenuItem_Click);
            this.swPosToolStripMenuItem2.Name = "swPosToolStripMenuItem2";
            this.swPosToolStripMenuItem2.Size = new System.Drawing.Size(187, 22);
            this.swPosToolStripMenuItem2.Text = "Typ ändern";
            this.swPosToolStripMenuItem2.Click += new System.EventHandler(this.swPosToolStripMenuItem_Click);
            this.setRuntimeToolStripMenuItem.Name = "setRuntimeToolStripMenuItem";
            this.setRuntimeToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.setRuntimeToolStripMenuItem.Text = "Laufzeit einstellen";
            this.setRuntimeToolStripMenuItem.Click += new System.EventHandler(this.setRuntimeToolStripMenuItem_Click);
            this.setThresholdToolStripMenuItem.Name = "setThresholdToolStripMenuItem";
            this.setThresholdToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.setThresholdToolStripMenuItem.Text = "Alarmschwelle setzen";
            this.setThresholdToolStripMenuItem.Click += new System.EventHandler(this.setThresholdToolStripMenuItem_Click);
            this.wohnungAnlegenToolStripMenuItem1.Name = "wohnungAnlegenToolStripMenuItem1";
            this.wohnungAnlegenToolStripMenuItem1.Size = new System.Drawing.Size(187, 22);
            this.wohnungAnlegenToolStripMenuItem1.Text = "Wohnung anlegen";
            this.wohnungAnlegenToolStripMenuItem1.Click += new System.EventHandler(this.wohnungAnlegenToolStripMenuItem_Click);


            // bckgWorkerUpdateDevices 
            this.bckgWorkerUpdateDevices.WorkerReportsProgress = true;
            this.bckgWorkerUpdateDevices.WorkerSupportsCancellation = true;
            this.bckgWorkerUpdateDevices.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bckgWorkerUpdateDevices_DoWork);
            this.bckgWorkerUpdateDevices.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bckgWorkerUpdateDevices_RunWorkerCompleted);
            this.bckgWorkerUpdateDevices.ProgressChanged += new ProgressChangedEventHandler(this.bckgWorkerUpdateDevices_ProgressChanged);


            this.ControlcontextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aufToolStripMenuItem1,
            this.abToolStripMenuItem1,
            this.stopToolStripMenuItem1,
            this.setPositionToolStripMenuItem1,
            this.pulseToolStripMenuItem1});
            this.ControlcontextMenuStrip.Name = "ControlcontextMenuStrip";
            this.ControlcontextMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.ControlcontextMenuStrip.Size = new System.Drawing.Size(133, 114);
            this.aufToolStripMenuItem1.Name = "aufToolStripMenuItem1";
            this.aufToolStripMenuItem1.Size = new System.Drawing.Size(132, 22);
            this.aufToolStripMenuItem1.Text = "Auf";
            this.aufToolStripMenuItem1.Click += new System.EventHandler(this.aufToolStripMenuItem_Click);
            this.abToolStripMenuItem1.Name = "abToolStripMenuItem1";
            this.abToolStripMenuItem1.Size = new System.Drawing.Size(132, 22);
            this.abToolStripMenuItem1.Text = "Ab";
            this.abToolStripMenuItem1.Click += new System.EventHandler(this.abToolStripMenuItem_Click);
            this.stopToolStripMenuItem1.Name = "stopToolStripMenuItem1";
            this.stopToolStripMenuItem1.Size = new System.Drawing.Size(132, 22);
            this.stopToolStripMenuItem1.Text = "Stop";
            this.stopToolStripMenuItem1.Click += new System.EventHandler(this.stopToolStripMenuItem_Click);
            this.setPositionToolStripMenuItem1.Name = "setPositionToolStripMenuItem1";
            this.setPositionToolStripMenuItem1.Size = new System.Drawing.Size(132, 22);
            this.setPositionToolStripMenuItem1.Text = "POSITION";
            this.setPositionToolStripMenuItem1.Click += new System.EventHandler(this.setPositionToolStripMenuItem_Click);
            this.pulseToolStripMenuItem1.Name = "pulseToolStripMenuItem1";
            this.pulseToolStripMenuItem1.Size = new System.Drawing.Size(132, 22);
            this.pulseToolStripMenuItem1.Text = "LAMELLEN";
            GatewayContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripMenuItem2,
            this.deleteToolStripMenuItem,
            this.renameToolStripMenuItem,
            this.toolStripSeparator13,
            this.cfgToolStripMenuItem3,
            this.toolStripSeparator14,
            this.propertiesToolStripMenuItem});
            GatewayContextMenuStrip.Name = "GatewayContextMenuStrip";
            GatewayContextMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            GatewayContextMenuStrip.Size = new System.Drawing.Size(128, 126);

            this.refreshToolStripMenuItem2.Name = "refreshToolStripMenuItem2";
            this.refreshToolStripMenuItem2.Size = new System.Drawing.Size(127, 22);
            this.refreshToolStripMenuItem2.Text = "Refresh";
            this.refreshToolStripMenuItem2.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.löschenToolStripMenuItem_Click);
            this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
            this.renameToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.renameToolStripMenuItem.Text = "Rename";
            this.renameToolStripMenuItem.Click += new System.EventHandler(this.umbenennenToolStripMenuItem_Click);
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(124, 6);
            this.cfgToolStripMenuItem3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.resetToolStripMenuItem,
            this.activateLearnModeToolStripMenuItem,
            this.deactivateLearnModeToolStripMenuItem,
            this.resetChannelToolStripMenuItem,
            this.swPosToolStripMenuItem3,
            this.generateDomainToolStripMenuItem});
            this.cfgToolStripMenuItem3.Enabled = false;
            this.cfgToolStripMenuItem3.Name = "cfgToolStripMenuItem3";
            this.cfgToolStripMenuItem3.Size = new System.Drawing.Size(127, 22);
            this.cfgToolStripMenuItem3.Text = "Configure";
            this.resetToolStripMenuItem.Name = "resetToolStripMenuItem";
            this.resetToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.resetToolStripMenuItem.Text = "Reset";
            this.resetToolStripMenuItem.Click += new System.EventHandler(this.resetToolStripMenuItem_Click);
            this.activateLearnModeToolStripMenuItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.activateLearnModeToolStripMenuItem.Name = "activateLearnModeToolStripMenuItem";
            this.activateLearnModeToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.activateLearnModeToolStripMenuItem.Text = "Activate Learn mode";
            this.activateLearnModeToolStripMenuItem.Click += new System.EventHandler(this.activateLearnModeToolStripMenuItem_Click);
            this.deactivateLearnModeToolStripMenuItem.Name = "deactivateLearnModeToolStripMenuItem";
            this.deactivateLearnModeToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.deactivateLearnModeToolStripMenuItem.Text = "Deactivate learn mode";
            this.deactivateLearnModeToolStripMenuItem.Click += new System.EventHandler(this.deactivateLearnModeToolStripMenuItem_Click);
            this.resetChannelToolStripMenuItem.Name = "resetChannelToolStripMenuItem";
            this.resetChannelToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.resetChannelToolStripMenuItem.Text = "Delete channel";
            this.resetChannelToolStripMenuItem.Click += new System.EventHandler(this.ChannelReset);
            this.swPosToolStripMenuItem3.Name = "swPosToolStripMenuItem3";
            this.swPosToolStripMenuItem3.Size = new System.Drawing.Size(192, 22);
            this.swPosToolStripMenuItem3.Text = "Typ ändern";
            this.swPosToolStripMenuItem3.Click += new System.EventHandler(this.swPosToolStripMenuItem_Click);
            this.generateDomainToolStripMenuItem.Name = "generateDomainToolStripMenuItem";
            this.generateDomainToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.generateDomainToolStripMenuItem.Text = "Generate domain";
            this.generateDomainToolStripMenuItem.Click += new System.EventHandler(this.wohnungAnlegenToolStripMenuItem_Click);
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(124, 6);
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.propertiesToolStripMenuItem.Text = "Properties";
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.eigenschaftenToolStripMenuItem_Click);
            // bcgWorkerRefreshDevice 
            this.bcgWorkerRefreshDevice.WorkerReportsProgress = true;
            this.bcgWorkerRefreshDevice.WorkerSupportsCancellation = true;
            this.bcgWorkerRefreshDevice.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bcgWorkerRefreshDevice_DoWork);
            this.bcgWorkerRefreshDevice.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bcgWorkerRefreshDevice_RunWorkerCompleted);
            this.bcgWorkerRefreshDevice.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bcgWorkerRefreshDevice_ProgressChanged);
            // bckgWorkerRefreshDimmer 
            this.bckgWorkerRefreshDimmer.WorkerReportsProgress = true;
            this.bckgWorkerRefreshDimmer.WorkerSupportsCancellation = true;
            this.bckgWorkerRefreshDimmer.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bckgWorkerRefreshDimmer_DoWork);
            this.bckgWorkerRefreshDimmer.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bckgWorkerRefreshDimmer_RunWorkerCompleted);
            this.bckgWorkerRefreshDimmer.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bckgWorkerRefreshDimmer_ProgressChanged);
            // DeviceBlueprint 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(1284, 778);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.menuStripBlueprint);
            this.Controls.Add(this.splitContainer1);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.ForeColor = System.Drawing.Color.Black;
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStripBlueprint;
            this.Name = "DeviceBlueprint";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Elektroplan";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.DeviceBlueprint_Load);
            this.Activated += new System.EventHandler(this.DeviceBlueprint_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DeviceBlueprint_FormClosing);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.positionTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tempValueSlider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dimValueSlider)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.menuStripBlueprint.ResumeLayout(false);
            this.menuStripBlueprint.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.DevcontextMenuStrip.ResumeLayout(false);
            this.SensorcontextMenuStrip.ResumeLayout(false);
            this.ActorcontextMenuStrip.ResumeLayout(false);
            this.ControlcontextMenuStrip.ResumeLayout(false);
            this.GatewayContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
