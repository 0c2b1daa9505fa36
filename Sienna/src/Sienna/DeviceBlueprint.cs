/*
 * Builds the plan window: it creates the designer controls, puts the application icon and the
 * default plan picture on the form and its main list, gives the context-menu entries, file-menu
 * entries, mode check box and update button captions read from the localized resources, and then
 * loads the large and small icon sets. InitializeComponent runs first because every later
 * statement in the constructor touches a control it creates. Outside code reaches the window's
 * state through the properties: the device view, both list views, the background picture, the
 * connection and refresh flags, and the window and domain captions. DisposeComponents releases the
 * designer container.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using WelsaTro;

namespace Sienna
{
    public partial class DeviceBlueprint : System.Windows.Forms.Form
    {
        #region local variables
        /// <summary>
        /// Device view handed in through devView; the constructor leaves it null, so anything that
        /// needs it must run after a caller has set it.
        /// </summary>
        CDeviceView m_DeviceView;
        /// <summary>
        /// Backing field of niConnected; it starts false and is only stored and returned here, with
        /// no reaction to changes.
        /// </summary>
        bool m_niConnected;
        /// <summary>
        /// Backing field of refreshReqd; like niConnected, setting it triggers nothing in this
        /// class and only records the value for whoever reads it.
        /// </summary>
        bool m_refreshReqd;
        bool m_fillErrorShown;              // fill error shown? closing it activates the form again

        bool m_itemDrag;                    // item drag operation active?

        /// <summary>
        /// The controls below are created by InitializeComponent; the constructor then relabels
        /// most menu entries, the check box, the button and the domain label, and replaces
        /// listView1's background.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.MenuStrip menuStripBlueprint;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.CheckBox ModecheckBox;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ListView listView2;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ImageList imageList24;
        private System.Windows.Forms.ToolStripMenuItem bauplanToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem neuToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem standardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem umbenennenToolStripMenuItem1;
        private System.Windows.Forms.ContextMenuStrip DevcontextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem umbenennenToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem löschenToolStripMenuItem1;
        private System.Windows.Forms.ContextMenuStrip SensorcontextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem löschenToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem umbenennenToolStripMenuItem3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem cfgToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem resetToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem timerValToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addrToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem swPosToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem wohnungAnlegenToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem eigenschaftenToolStripMenuItem1;
        private System.Windows.Forms.ContextMenuStrip ActorcontextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem steuernToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem einToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ausToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aufToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem abToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stopToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dimValueToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem löschenToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem umbenennenToolStripMenuItem4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem cfgToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem resetToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem addrToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem swPosToolStripMenuItem2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem eigenschaftenToolStripMenuItem2;
        /// <summary>
        /// Worker started by the update button; when its work throws, the button comes back
        /// enabled, the progress bar hidden and the cursor an arrow, as the plan tests check.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bckgWorkerUpdateDevices;
        private Label label1;
        private ToolStripMenuItem timerValToolStripMenuItem1;
        private Label labelActiveDomain;
        private ToolStripMenuItem refreshToolStripMenuItem;
        private ToolStripMenuItem refreshToolStripMenuItem1;
        private ContextMenuStrip ControlcontextMenuStrip;
        private ToolStripMenuItem aufToolStripMenuItem1;
        private ToolStripMenuItem abToolStripMenuItem1;
        private ToolStripMenuItem stopToolStripMenuItem1;
        private ContextMenuStrip GatewayContextMenuStrip;
        private ToolStripMenuItem refreshToolStripMenuItem2;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripMenuItem renameToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripMenuItem cfgToolStripMenuItem3;
        private ToolStripMenuItem resetToolStripMenuItem;
        private ToolStripMenuItem activateLearnModeToolStripMenuItem;
        private ToolStripMenuItem deactivateLearnModeToolStripMenuItem;
        private ToolStripMenuItem resetChannelToolStripMenuItem;
        private ToolStripMenuItem generateDomainToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripMenuItem propertiesToolStripMenuItem;
        private BackgroundWorker bcgWorkerRefreshDevice;
        private ToolStripMenuItem schließenToolStripMenuItem;
        private ToolStripMenuItem wohnungAnlegenToolStripMenuItem1;
        private ToolStripMenuItem hellerToolStripMenuItem;
        private ToolStripMenuItem dunklerToolStripMenuItem;
        private BackgroundWorker bckgWorkerRefreshDimmer;
        private ToolStripMenuItem tempValToolStripMenuItem;
        private ImageList imageList32;
        private ToolStripMenuItem offsetToolStripMenuItem;
        private ToolStripMenuItem pulseToolStripMenuItem;
        private ToolStripMenuItem setPositionToolStripMenuItem;
        private ToolStripMenuItem setRuntimeToolStripMenuItem;
        private ToolStripMenuItem setPositionToolStripMenuItem1;
        private ToolStripMenuItem pulseToolStripMenuItem1;
        private ToolStripMenuItem setThresholdToolStripMenuItem;
        private ToolStripMenuItem CalibrateToolStripMenuItem;
        private ToolStripMenuItem resetChannelToolStripMenuItem1;
        private ToolStripMenuItem swPosToolStripMenuItem3;
        private Label labelPos;
        private TrackBar positionTrackBar;
        private TrackBar tempValueSlider;
        private Label labelTempValue;
        private Label labelDimValue;
        private TrackBar dimValueSlider;
        /// <summary>
        /// Designer container of the form's components; DisposeComponents disposes it and what is
        /// registered in it, and allows for it being null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// After printing it holds a bitmap the size of the primary screen, which is what the plan
        /// test reads back.
        /// </summary>
        private Bitmap m_memImage;           // in memory constructed image vor label updates

        // recent position update in case of ActorXStop-Event
        ValueType m_lastPosition;
        bool m_cmdSent;
        CSiennaAMDU m_dimmer;
        #endregion

        #region constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public DeviceBlueprint()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            //
            // set app specific ilcon and ressources
            //
            this.Icon = (Icon)ResourceHelper.GetAppIcon();
            // Runs after InitializeComponent so the resource picture replaces any background the
            // designer set; bckgImage can replace it again later.
            this.listView1.BackgroundImage = (Image)ResourceHelper.GetBlueprintImage();

            // No drag is in progress when the window opens; a bool field already starts false, so
            // this states the start value rather than changing it.
            m_itemDrag = false;

            // toolStripProgressBar kleiner Balken
            toolStripProgressBar1.Visible = false;

            // context menu entries
            refreshToolStripMenuItem.Text = ResourceHelper.GetString("c_refresh_device_txt");
            // Both refresh entries share one resource key; refreshToolStripMenuItem2 is not given
            // a caption here and keeps its designer text.
            refreshToolStripMenuItem1.Text = ResourceHelper.GetString("c_refresh_device_txt");

            // One rename caption goes to all five rename entries, one per context menu, so
            // changing that resource string renames them together.
            umbenennenToolStripMenuItem1.Text = ResourceHelper.GetString("c_rename_caption");
            umbenennenToolStripMenuItem2.Text = ResourceHelper.GetString("c_rename_caption");
            umbenennenToolStripMenuItem3.Text = ResourceHelper.GetString("c_rename_caption");
            umbenennenToolStripMenuItem4.Text = ResourceHelper.GetString("c_rename_caption");
            renameToolStripMenuItem.Text = ResourceHelper.GetString("c_rename_caption");

            // The delete key is shared by four entries, mirroring the rename entries above.
            löschenToolStripMenuItem1.Text = ResourceHelper.GetString("c_delete_txt");
            löschenToolStripMenuItem2.Text = ResourceHelper.GetString("c_delete_txt");
            löschenToolStripMenuItem3.Text = ResourceHelper.GetString("c_delete_txt");
            deleteToolStripMenuItem.Text = ResourceHelper.GetString("c_delete_txt");

            // Configure, reset, address and switch-position entries exist once for each device
            // menu that offers them, and each group reads a single key.
            cfgToolStripMenuItem1.Text = ResourceHelper.GetString("c_configure");
            cfgToolStripMenuItem2.Text = ResourceHelper.GetString("c_configure");
            cfgToolStripMenuItem3.Text = ResourceHelper.GetString("c_configure");

            resetToolStripMenuItem1.Text = ResourceHelper.GetString("c_reset_txt");
            resetToolStripMenuItem2.Text = ResourceHelper.GetString("c_reset_txt");
            resetToolStripMenuItem.Text = ResourceHelper.GetString("c_reset_txt");

            addrToolStripMenuItem1.Text = ResourceHelper.GetString("c_changeAddr_txt");
            addrToolStripMenuItem2.Text = ResourceHelper.GetString("c_changeAddr_txt");

            swPosToolStripMenuItem1.Text = ResourceHelper.GetString("c_changeswPos_txt");
            swPosToolStripMenuItem2.Text = ResourceHelper.GetString("c_changeswPos_txt");
            swPosToolStripMenuItem3.Text = ResourceHelper.GetString("c_changeswPos_txt");

            // The new-configuration caption also labels generateDomainToolStripMenuItem, so all
            // three entries show the same text.
            wohnungAnlegenToolStripMenuItem.Text = ResourceHelper.GetString("c_new_cfg_txt");
            wohnungAnlegenToolStripMenuItem1.Text = ResourceHelper.GetString("c_new_cfg_txt");
            generateDomainToolStripMenuItem.Text = ResourceHelper.GetString("c_new_cfg_txt");

            // The control caption and the on and off captions come from separate keys, so each can
            // be translated on its own.
            steuernToolStripMenuItem.Text = ResourceHelper.GetString("c_control");
            einToolStripMenuItem.Text = ResourceHelper.GetString("c_on_txt");
            ausToolStripMenuItem.Text = ResourceHelper.GetString("c_off_txt");

            // Up, down and stop each appear on two items that share a key, one of them with the 1
            // suffix.
            aufToolStripMenuItem.Text = ResourceHelper.GetString("c_up_txt");
            aufToolStripMenuItem1.Text = ResourceHelper.GetString("c_up_txt");
            abToolStripMenuItem.Text = ResourceHelper.GetString("c_down_txt");
            abToolStripMenuItem1.Text = ResourceHelper.GetString("c_down_txt");
            stopToolStripMenuItem.Text = ResourceHelper.GetString("c_stop_txt");
            stopToolStripMenuItem1.Text = ResourceHelper.GetString("c_stop_txt");

            // The brighter and darker entries use keys with the txt_ prefix, unlike the c_ keys
            // around them, so both spellings must exist in the resources.
            dimValueToolStripMenuItem.Text = ResourceHelper.GetString("c_dim_value_txt");
            hellerToolStripMenuItem.Text = ResourceHelper.GetString("txt_dim_up");
            dunklerToolStripMenuItem.Text = ResourceHelper.GetString("txt_dim_down");

            // Set-position and pulse each appear twice, with the suffixed and unsuffixed items
            // taking the same key.
            setPositionToolStripMenuItem1.Text = ResourceHelper.GetString("c_setPosition_txt");
            pulseToolStripMenuItem1.Text = ResourceHelper.GetString("c_pulse_txt");
            setPositionToolStripMenuItem.Text = ResourceHelper.GetString("c_setPosition_txt");
            pulseToolStripMenuItem.Text = ResourceHelper.GetString("c_pulse_txt");

            setThresholdToolStripMenuItem.Text = ResourceHelper.GetString("c_threshold_txt");

            // Properties appears on three menus; a new device menu needs its own line here or it
            // keeps the designer caption.
            eigenschaftenToolStripMenuItem1.Text = ResourceHelper.GetString("c_device_properties");
            eigenschaftenToolStripMenuItem2.Text = ResourceHelper.GetString("c_device_properties");
            propertiesToolStripMenuItem.Text = ResourceHelper.GetString("c_device_properties");

            // Timer value appears twice; temperature and offset appear only once each.
            timerValToolStripMenuItem.Text = ResourceHelper.GetString("c_timer_val_txt");
            timerValToolStripMenuItem1.Text = ResourceHelper.GetString("c_timer_val_txt");
            tempValToolStripMenuItem.Text = ResourceHelper.GetString("c_temp_val_txt");
            offsetToolStripMenuItem.Text = ResourceHelper.GetString("c_offset_val_txt");

            CalibrateToolStripMenuItem.Text = ResourceHelper.GetString("c_calibrate_txt");

            // menu file items
            bauplanToolStripMenuItem.Text = ResourceHelper.GetString("c_menu_blueprint_txt");
            // neuToolStripMenuItem shows the load caption; in the plan tests it reads a picture
            // chosen in a file dialog, and the window then takes the file's name as its caption.
            neuToolStripMenuItem.Text = ResourceHelper.GetString("c_blueprint_load_txt");
            // The default-plan entry; in the plan tests choosing it sets the window caption from
            // the resources and leaves the project without a plan picture of its own.
            standardToolStripMenuItem.Text = ResourceHelper.GetString("c_default_blueprint_txt");
            printToolStripMenuItem.Text = ResourceHelper.GetString("c_print_txt");
            schließenToolStripMenuItem.Text = ResourceHelper.GetString("c_project_close_txt");

            // learn mode items
            activateLearnModeToolStripMenuItem.Text = ResourceHelper.GetString("c_learn_mode_active");
            // Learn-mode captions, followed by two delete-channel entries that share one key.
            deactivateLearnModeToolStripMenuItem.Text = ResourceHelper.GetString("c_learn_mode_deactive");
            resetChannelToolStripMenuItem.Text = ResourceHelper.GetString("c_delete_RF_channel");
            resetChannelToolStripMenuItem1.Text = ResourceHelper.GetString("c_delete_RF_channel");

            // domain label
            labelActiveDomain.Text = ResourceHelper.GetString("c_no_active_domain");

            // In the plan test this box is checked before a module is dropped onto the plan.
            ModecheckBox.Text = ResourceHelper.GetString("c_move_mode_txt");
            // Its click starts bckgWorkerUpdateDevices, which is how the plan tests drive a
            // refresh of all modules.
            button1.Text = ResourceHelper.GetString("c_btn_Update_txt");

            // init blueprint: load picture files (32x32 and 16x16)
            LoadIconsLarge();
            // Icon loading runs last; an exception from either loader leaves the constructor, so
            // the window is never created.
            LoadIconsSmall();
        }
        #endregion

        #region properties
        /// <summary>
        /// Plain get and set with no null check; the constructor never assigns the field behind it.
        /// </summary>
        public CDeviceView devView
        {
            get { return m_DeviceView; }
            set { m_DeviceView = value; }
        }

        /// <summary>
        /// Hands out listView1 itself, so callers select and read its items directly, as the tests
        /// do.
        /// </summary>
        public ListView blueprintView
        {
            get { return listView1; }
        }

        /// <summary>
        /// Hands out listView2; after a project is reopened, the plan test finds there only the
        /// module that is not placed on the plan.
        /// </summary>
        public ListView iconListView
        {
            get { return listView2; }
        }

        public bool niConnected
        {
            get { return m_niConnected; }
            set { m_niConnected = value; }
        }

        /// <summary>
        /// Stored and returned only; nothing in this class acts on it.
        /// </summary>
        public bool refreshReqd
        {
            get { return m_refreshReqd; }
            set { m_refreshReqd = value; }
        }

        /// <summary>
        /// Reads and writes listView1.BackgroundImage directly, so setting it replaces the
        /// constructor's default picture.
        /// </summary>
        public Image bckgImage
        {
            get { return listView1.BackgroundImage; }
            set { listView1.BackgroundImage = value; }
        }

        /// <summary>
        /// Reads and writes labelActiveDomain.Text, whose start value comes from the constructor.
        /// </summary>
        public string domainTxt
        {
            get { return labelActiveDomain.Text; }
            set { labelActiveDomain.Text = value; }
        }

        /// <summary>
        /// Maps to the window caption; the plan tests see it become the loaded picture's file name
        /// without extension, and later the name of the opened apartment.
        /// </summary>
        public string nameTxt
        {
            get { return this.Text; }
            set { this.Text = value; }
        }
        #endregion

        /// <summary>
        /// Disposes the designer container if there is one; the local copy means the field is read
        /// once for both the null test and the call.
        /// </summary>
        private void DisposeComponents()
        {
            IContainer container = components;
            if (container != null)
            {
                container.Dispose();
            }
        }
    }
}
