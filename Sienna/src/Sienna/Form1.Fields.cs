/*
 * Holds the main window's controls and state, and its setup and teardown. The tree lists the
 * project, and the list shows the children of the selected tree node. Context menus, value sliders
 * and background workers act on the node or item last clicked. The flags and references declared
 * here are written by the event handlers and read by others later: m_listViewClick picks the
 * menu's node, m_niConnected gates bus commands, and m_viewBlueprint marks the blueprint window.
 * The constructor restores the network interface and project of the last session, and
 * SaveUserSettings writes both back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using WelsaTro;

namespace Sienna
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        #region fields

        /// <summary>
        /// Container of the designer's non-visual components; Dispose releases it only when
        /// disposing is true.
        /// </summary>
        private System.ComponentModel.Container components;
        /// <summary>
        /// The left panel holds treeView1 and the right panel holds listView1.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainer1;
        /// <summary>
        /// Each node's Tag is the model object it shows: a CSiennaNode for a domain, group or
        /// device set, or a module object for a device.
        /// </summary>
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.ImageList imageListSmall;
        private System.Windows.Forms.Label labelPosition;
        /// <summary>
        /// The three sliders and their labels come up over a clicked list item in
        /// listView1_MouseUp; HideValueSliders hides all of them on any mouse down in the tree or
        /// list.
        /// </summary>
        private System.Windows.Forms.TrackBar positiontrackBar;
        private System.Windows.Forms.Label labelTempValue;
        private System.Windows.Forms.TrackBar tempValueSlider;
        private System.Windows.Forms.Label labelDimValue;
        private System.Windows.Forms.TrackBar dimValueSlider;
        private System.Windows.Forms.RichTextBox logScreen;
        /// <summary>
        /// Each item's Tag is the TreeNode it shows, and the model object sits in that node's Tag.
        /// </summary>
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ImageList imageListLarge;
        private System.Windows.Forms.MenuStrip menuStripProject;
        private System.Windows.Forms.ToolStripMenuItem projektToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem öffnenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem schließenToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem speichernToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem speichernUnterToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem beendenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ansichtToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem geographischToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem statusfensterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem werkzeugeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createDeviceListToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkStatusToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openAlarmLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hilfeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
        private System.Windows.Forms.ToolStripMenuItem ActivateProductToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
        private System.Windows.Forms.ToolStripMenuItem infoToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStripStatusPanel;
        /// <summary>
        /// Internal, so code elsewhere in the assembly can set these status texts directly.
        /// </summary>
        internal System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelLocation;
        /// <summary>
        /// Watched by toolStripStatusLabelMessages_TextChanged, which passes a refresh request on
        /// to an open blueprint window.
        /// </summary>
        internal System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelMessages;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// StartDeviceWorker disables these five buttons together and grays their text while a find
        /// or add worker runs.
        /// </summary>
        private System.Windows.Forms.Button buttonInsertModule;
        private System.Windows.Forms.Button buttonActivate;
        private System.Windows.Forms.Label labelActiveDomain;
        private System.Windows.Forms.Button buttonUpdateDevices;
        private System.Windows.Forms.Button buttonAddDevices;
        private System.Windows.Forms.Button buttonFindDevices;
        /// <summary>
        /// StartDeviceWorker starts find or add only while none of these three workers is busy.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bckgWorkerUpdateDevices;
        private System.ComponentModel.BackgroundWorker bckgWorkerAddDevices;
        private System.ComponentModel.BackgroundWorker bckgWorkerFindDevices;
        /// <summary>
        /// Menu for items whose Tag is exactly of type CLonDevice, in both the tree and the list.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip DevcontextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem löschenToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem umbenennenToolStripMenuItem2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem nidToolStripMenuItem;
        /// <summary>
        /// The sensor, actuator and gateway menus are chosen through UpdateContextMenu for list
        /// items only.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip SensorcontextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem tempValToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendCmdToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem löschenToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem umbenennenToolStripMenuItem3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem cfgToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem resetToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem resetChanneltoolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem timerValToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem OffsetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CalibrateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addrToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem pT1000ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pt1000ParameterToolStripMenuItem;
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
        private System.Windows.Forms.ToolStripMenuItem hellerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dunklerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setPositionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pulseToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendCmdToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem löschenToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem umbenennenToolStripMenuItem4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem cfgToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem resetToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem timerValToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem addrToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem swPosToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem setThresholdToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setRuntimeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dimmerSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wohnungAnlegenToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem eigenschaftenToolStripMenuItem2;
        /// <summary>
        /// The domain, group and device-set menus are chosen by the node type string of a
        /// CSiennaNode.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip DomaincontextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem aktivierentoolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem umbenennentoolStripMenuItem5;
        private System.Windows.Forms.ContextMenuStrip GrpcontextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem commTestToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem umbenennentoolStripMenuItem6;
        private System.Windows.Forms.ContextMenuStrip DevgrpcontextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem umbenennentoolStripMenuItem7;
        private System.Windows.Forms.ContextMenuStrip ControlcontextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem einToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem ausToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem aufToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem abToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem stopToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem dimValueToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem setPositionToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem pulseToolStripMenuItem1;
        private System.Windows.Forms.ContextMenuStrip GatewayContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem renameToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripMenuItem cfgToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem resetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pLChannelsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rFChannelsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rFLearnModeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem activateLearnModeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deactivateLearnModeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetChannelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem swPosToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem generateDomainToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.ToolStripMenuItem propertiesToolStripMenuItem;
        private System.ComponentModel.BackgroundWorker bcgWorkerRefreshDevice;
        /// <summary>
        /// Started from listView1_MouseUp with the clicked dimmer as its argument, only when
        /// connected and not already busy.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bckgWorkerRefreshDimmer;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem umbenennenToolStripMenuItem1;
        private System.Windows.Forms.Timer timerStatusChecker;
        private System.ComponentModel.BackgroundWorker bckgWorkerStatusCheck;
        private System.Windows.Forms.Timer timerPeriodicOn;
        private System.Windows.Forms.Timer timerPeriodicOff;
        private System.ComponentModel.BackgroundWorker backgroundWorkerCommTest;

        /// <summary>
        /// Owns the tree and list contents and the device manager, m_devMgr, that the handlers
        /// call.
        /// </summary>
        private CDeviceView m_DeviceView;
        /// <summary>
        /// Compared with ProgramMode.DEMO to pick which message explains a missing network
        /// connection.
        /// </summary>
        private ProgramMode m_programMode;
        /// <summary>
        /// Bus commands such as a reset and the dimmer refresh run only while this is true.
        /// </summary>
        private bool m_niConnected;
        /// <summary>
        /// Read from and written back to UserSettings, so the next start opens the same project.
        /// </summary>
        private string m_currentProject;
        private string m_networkInterface;
        private StreamWriter m_sw;
        /// <summary>
        /// Open blueprint window, or null; the hidden OwnedForms reports it only while it is not
        /// disposed.
        /// </summary>
        private DeviceBlueprint m_viewBlueprint;
        /// <summary>
        /// Fallback selection after a delete removes the selected node's parent from the tree.
        /// </summary>
        private TreeNode m_rootNode;
        /// <summary>
        /// Set to null together with m_domainActivate when activation starts without a chosen
        /// domain.
        /// </summary>
        private TreeNode m_domainNode;
        /// <summary>
        /// True only while the activation message box in buttonActivate_Click is open.
        /// </summary>
        private bool m_domainActivate;
        /// <summary>
        /// Toggled by buttonInsertModule_Click; the button text is red while it is true.
        /// </summary>
        private bool m_insertModule;
        /// <summary>
        /// True when the last mouse down fell on the list and false when it fell on the tree;
        /// GetMenuNode uses it to pick which selection a menu command acts on.
        /// </summary>
        private bool m_listViewClick;
        /// <summary>
        /// The dimmer that bckgWorkerRefreshDimmer was last started for.
        /// </summary>
        private CSiennaAMDU m_dimmer;
        private Process m_adobe_process;
        private Process m_notepad_process;

        #endregion

        public Form1()
        {
            // Creates every control before the icon is set on the form.
            InitializeComponent();
            Icon = (Icon)ResourceHelper.GetAppIcon();

            // network interface and project of the last session
            m_networkInterface = UserSettings.Default.NetworkInterface;
            m_currentProject = UserSettings.Default.CurrentProject;
        }

        /// <summary>
        /// Stores the current interface and project so the next Form1 constructor reads them back;
        /// Save persists the values for the current user.
        /// </summary>
        private void SaveUserSettings()
        {
            UserSettings.Default.NetworkInterface = m_networkInterface;
            UserSettings.Default.CurrentProject = m_currentProject;
            UserSettings.Default.Save();
        }

        // the code reads OwnedForms as "the blueprint window is open"; Mono also counts an open MessageBox
        public new Form[] OwnedForms
        {
            get { return (m_viewBlueprint != null && !m_viewBlueprint.IsDisposed) ? new Form[] { m_viewBlueprint } : new Form[0]; }
        }

        /// <summary>
        /// When disposing is false (finalizer path), only the base class runs and the components
        /// are left alone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
