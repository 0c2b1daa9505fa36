/*
 * Starts the Windows Forms application and runs the main window's project lifecycle. At load it
 * refuses to run beside another instance, opens a log file under the user's application-data
 * folder, moves the current directory into a project folder under the user's documents, and
 * connects to a network interface or asks for one. Menu handlers open, save, close and export
 * projects as XML through m_DeviceView and its m_devMgr, which hold the device data that the tree
 * view mirrors; timers, a background worker and an owned blueprint window share that state.
 * m_currentProject links the handlers: when it is empty no file is known yet, and the save and
 * close paths test and reset it to decide whether to prompt.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Xml;
using Sienna;

namespace Sienna
{
    /// <summary>
    /// Entry point holder; it only configures the Windows Forms runtime and hands control to the
    /// main window's message loop.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment for COM-based parts such as the common
        /// file dialogs used by the menu handlers below.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // This must run before any window is created, which is why it comes before
            // Application.Run.
            Application.SetCompatibleTextRenderingDefault(false);
            // Hooked before Run so that exceptions thrown on the UI thread during the message loop
            // reach AppUtils.OnUnhandled rather than the default error dialog.
            Application.ThreadException += AppUtils.OnUnhandled;
            // Blocks until the message loop ends, for example after Application.Exit in the close
            // or exit handlers.
            Application.Run(new Form1());
        }
    }

    public partial class Form1 : Form
    {
        #region program startup functions

        /// <summary>
        /// Runs once when the main window first loads. Its steps are ordered: the instance check
        /// can end the program before any file is touched, the log and working directory are set up
        /// next, and the network interface step runs last.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // Make sure we run only one instance of the program
            Process[] pryInstances;
            // The list includes this process itself, so a count above one means another copy with
            // the same process name is already running.
            pryInstances = System.Diagnostics.Process.GetProcessesByName(ResourceHelper.GetProcessName());

            if (pryInstances.Length > 1)
            {
                MessageBox.Show(ResourceHelper.GetString("c_multiple_instance"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Exit is asked for and the return skips all setup, so a second instance never
                // opens or truncates the shared log file.
                Application.Exit();
                return;
            }

            // set up the log
            try
            {
                String sLogFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                // Same folder layout as the alarm log dialog uses, so both find files under
                // ApplicationData\CompanyName\ProductName.
                sLogFolder += "\\" + Application.CompanyName + "\\" + Application.ProductName;

                if (!Directory.Exists(sLogFolder))
                {
                    Directory.CreateDirectory(sLogFolder);
                }
                // FileMode.Create truncates any earlier log.txt, so each run starts a fresh log;
                // FileShare.Read lets other programs read the file while this process holds it
                // open for writing.
                System.IO.StreamWriter logStream = new StreamWriter(new FileStream(sLogFolder + "\\" + "log.txt", FileMode.Create, FileAccess.ReadWrite, FileShare.Read));
                m_sw = logStream;
                // With AutoFlush every write reaches the file at once, so the log stays readable
                // from outside while the program runs.
                logStream.AutoFlush = true;

                // use the project folder in the user's documents as the current directory
                String sProjectFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                // The project folder mirrors the log folder's layout but lives under the user's
                // documents; the open and save dialogs start from the current directory set here.
                sProjectFolder += "\\" + Application.CompanyName + "\\" + Application.ProductName;
                
                if (!Directory.Exists(sProjectFolder))
                {
                    Directory.CreateDirectory(sProjectFolder);
                }

                // Checked again after the create step, so SetCurrentDirectory is only attempted on
                // a folder that is known to exist.
                if (Directory.Exists(sProjectFolder))
                {
                    Directory.SetCurrentDirectory(sProjectFolder);
                }
            }
            catch (Exception exc)
            {
                // Any failure in log or folder setup is reported and loading goes on; m_sw is
                // assigned only if the stream was opened.
                MessageBox.Show(exc.TargetSite.Name + "::" + ResourceHelper.GetString("error_stream"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Retrieve the network interface
            try
            {
                // If no value was set in the user file, show the dialog to let the user select one
                if (string.IsNullOrEmpty(m_networkInterface))
                {
                    // An empty stored interface name means none was chosen before, so the user is
                    // asked instead of a connection being attempted.
                    ShowNetworkInterfaceDialog();
                }
                else  // make the connection to the network interface
                {
                    // A stored name is used directly for the connection without showing the
                    // dialog.
                    ConnectNetworkInterface();
                }
            }
            catch (Exception exc)
            {
                String sError = exc.TargetSite.Name + "::" + ResourceHelper.GetString("error_preload");
                // Shows the exception's own message for failures of either interface branch;
                // loading still finishes afterwards.
                MessageBox.Show(exc.Message.ToString(), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        /// <summary>
        /// Decides whether the window may close. Only when m_DeviceView exists is the user asked to
        /// save and are the interface and log stream shut; SaveUserSettings runs at the end of
        /// every path except a cancelled Save As.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_DeviceView != null)
            {
                // verify if not saved, and if data was not updated either
                if (treeView1.Nodes.Count > 0)
                {
                    // Yes saves through Save As, No closes without saving, Cancel keeps the window
                    // open.
                    DialogResult res = MessageBox.Show(ResourceHelper.GetString("c_verify_save"), ResourceHelper.GetCaption(), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        
                    if (res == DialogResult.Yes)
                    {
                        // The project name is cleared before Save As so its emptiness afterwards
                        // shows whether the dialog was accepted:
                        // speichernUnterToolStripMenuItem_Click assigns m_currentProject only on
                        // OK, so after a cancel it is still empty.
                        String sPrevProject = m_currentProject;
                        m_currentProject = "";
                        speichernUnterToolStripMenuItem_Click(sender, e);
                        if (m_currentProject.Length == 0)
                        {
                            // the Save As dialog was cancelled, keep the form open
                            m_currentProject = sPrevProject;
                            // Setting Cancel stops the close, and the return also skips
                            // SaveUserSettings for this attempt.
                            e.Cancel = true;
                            return;
                        }
                        if (m_niConnected)
                        {
                            // The interface is closed only if a connection was made, as recorded
                            // in m_niConnected.
                            m_DeviceView.m_devMgr.CloseNetworkInterface();
                        }
                        // Flushed and closed here because the stream stays open for the whole run;
                        // nothing writes to it after this point on a completed close.
                        m_sw.Flush();
                        m_sw.Close();

                    }
                    else if (res == DialogResult.No)
                    {
                        if (m_niConnected)
                        {
                            m_DeviceView.m_devMgr.CloseNetworkInterface();
                        }
                        m_sw.Flush();
                        m_sw.Close();

                    }
                    else if (res == DialogResult.Cancel)
                    {
                        // The Cancel answer keeps the window open but still falls through to
                        // SaveUserSettings below.
                        e.Cancel = true;
                    }
                }
                else if (treeView1.Nodes.Count == 0)
                {
                   
                    // With an empty tree there is nothing to save, so no prompt is shown.
                    if (m_niConnected)
                    {
                        m_DeviceView.m_devMgr.CloseNetworkInterface();
                    }
                    m_sw.Flush();
                    m_sw.Close();
                    // Only this empty-tree branch also calls CloseAlarmLog and CloseCommTestLog.
                    m_DeviceView.m_devMgr.CloseAlarmLog();
                    m_DeviceView.m_devMgr.CloseCommTestLog();
                }
            }
    
            // Reached for every close attempt except the cancelled Save As above, including when
            // m_DeviceView is null.
            SaveUserSettings();
        }
        /// <summary>
        /// Runs after the window has closed: asks the help and log viewer processes to close, ends
        /// the application, then deletes temporary images.
        /// </summary>
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
           // HasExited is checked first so CloseMainWindow is only sent to a process still
           // running; CloseMainWindow sends a close request to the main window rather than killing
           // the process.
           if (m_adobe_process != null && !(m_adobe_process.HasExited))
           {
               m_adobe_process.CloseMainWindow();
           }
           // Cleared so the handle is not used again after this point.
           m_adobe_process = null;
           if (m_notepad_process != null && !(m_notepad_process.HasExited))
           {
               m_notepad_process.CloseMainWindow();
           }
           m_notepad_process = null;

           // Exit posts the request to end the message loop; the rest of this method still runs
           // before the handler returns.
           Application.Exit();

           // delete the temporary image files created to store (union) Blueprint images
           for (int i = 0; i < 100; i++)
           {
               // Names run tmpImage0.jpg, tmpImage1.jpg and so on in the startup folder; at most
               // 100 indices are checked.
               String sImageFile = Application.StartupPath + "\\tmpImage" +Convert.ToString(i)+".jpg";
               if (File.Exists(sImageFile))
               {
                   try
                   {
                       // A file that cannot be deleted is skipped silently and the loop moves on
                       // to the next index.
                       File.Delete(sImageFile);
                   }
                   catch(Exception exc)
                   {
                       String sSite = exc.TargetSite.Name;
                   }
               }
               else
               {
                   // The loop stops at the first missing index, so with tmpImage0.jpg and
                   // tmpImage2.jpg present only tmpImage0.jpg is deleted.
                   break;
               }
           }
        }
        #endregion

        #region context menu functions

        /// <summary>
        /// Sets the project menu items each time the menu opens, so their state follows the current
        /// tree, data-read flag and periodic timer.
        /// </summary>
        private void menuStripProject_MenuActivate(object sender, EventArgs e)
        {
            // Both save items depend on the tree having at least one node.
            if (treeView1.Nodes.Count > 0) // if there are nodes then we have data to save
            {
                speichernUnterToolStripMenuItem.Enabled = true;
                speichernToolStripMenuItem.Enabled = true;
            }
            else
            {
                speichernUnterToolStripMenuItem.Enabled = false;
                speichernToolStripMenuItem.Enabled = false;
            }

            // Opening another project is blocked while device data is being read or the periodic
            // timer runs, since opening clears the arrays those operations use.
            if (!CSiennaDeviceMgr.m_dataRead && !timerPeriodicOn.Enabled)
            {
                öffnenToolStripMenuItem.Enabled = true;
            }
            else
            {
                öffnenToolStripMenuItem.Enabled = false;
            }

            // Close also needs a known project file, so with nothing open or only an unsaved tree
            // the item stays disabled.
            if (!string.IsNullOrEmpty(m_currentProject) && !(CSiennaDeviceMgr.m_dataRead) && !timerPeriodicOn.Enabled)
            {
                schließenToolStripMenuItem.Enabled = true;
            }
            else
            {
                schließenToolStripMenuItem.Enabled = false;
            }
        }
        /// <summary>
        /// Refreshes the tools menu as it opens: the alarm items are shown only when the device
        /// manager reports at least one alarm-logging device.
        /// </summary>
        private void werkzeugeToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            if(m_DeviceView.m_devMgr.GetAlarmLoggingDevices().Count < 1)
            {
                checkStatusToolStripMenuItem.Visible = false;
                openAlarmLogToolStripMenuItem.Visible = false;
            }
            else
            {
                checkStatusToolStripMenuItem.Visible = true;
                openAlarmLogToolStripMenuItem.Visible = true;
            }
            // Status monitoring can be started only while a domain is activated; the item stays
            // visible but disabled otherwise.
            if(CSiennaDeviceMgr.m_domainActivated)
            {
                checkStatusToolStripMenuItem.Enabled = true;
            }
            else
            {
                checkStatusToolStripMenuItem.Enabled = false;
            }
        }
        
        /* file handling functions */
        private void öffnenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Stays null until a file is picked; the whole project is replaced only after the
            // dialog returns OK.
            String sFilename = null;

            // display a File Open dialog
            try
            {
                OpenFileDialog opf = new OpenFileDialog();
                opf.DefaultExt = "xml";
                opf.RestoreDirectory = true;
                // Starts in the current directory, which Form1_Load set to the project folder when
                // that step succeeded.
                opf.InitialDirectory = Directory.GetCurrentDirectory();
                opf.Title = ResourceHelper.GetString("c_open_project");

                opf.Filter = "Xml files (*.xml)|*.xml|Text files (*.txt)|*.txt|All files (*.*)|*.*";
                if (opf.ShowDialog() == DialogResult.OK)
                {
                    // Clear any work on the current tree view
                    sFilename = opf.FileName;

                    // Everything tied to the previous project is cleared before import: both name
                    // and data arrays, the status timer, the device index, the alarm and
                    // communication logs, and both periodic timers.
                    m_DeviceView.m_devMgr.ClearAllArrays();
                    m_DeviceView.m_devMgr.ClearNameArrays();
                    checkStatusToolStripMenuItem.Checked = false;
                    timerStatusChecker.Enabled = false;
                    CSiennaDeviceMgr.m_device_index = 0;
                    m_DeviceView.m_devMgr.CloseAlarmLog();
                    timerPeriodicOn.Enabled = false;
                    timerPeriodicOff.Enabled = false;
                    m_DeviceView.m_devMgr.CloseCommTestLog();

                    // All three device buttons are greyed first; they are enabled again at the end
                    // only if a network interface is connected.
                    buttonUpdateDevices.Enabled = false;
                    Color colorU = System.Drawing.SystemColors.GrayText;
                    buttonUpdateDevices.ForeColor = colorU;
                    buttonInsertModule.Enabled = false;
                    Color colorIM = System.Drawing.SystemColors.GrayText;
                    buttonInsertModule.ForeColor = colorIM;
                    buttonActivate.Enabled = false;
                    Color colorA = System.Drawing.SystemColors.GrayText;
                    buttonActivate.ForeColor = colorA;

                    if(CSiennaDeviceMgr.m_domainActivated)
                    {
                        // A domain still active from the previous project is deactivated before
                        // the new file is read, and an open blueprint window is given the same
                        // no-domain text.
                        m_DeviceView.m_devMgr.DeactivateDomain();
                        labelActiveDomain.Text = ResourceHelper.GetString("c_no_active_domain");
                        if (this.OwnedForms.Length > 0)
                        {
                            m_viewBlueprint.domainTxt = ResourceHelper.GetString("c_no_active_domain");
                        }
                    }

                    // Read the selected file and add information to the tree view
                    bool bValid = m_DeviceView.ImportFromXml(sFilename);

                    // The detail list is cleared whether or not the import succeeded.
                    listView1.Clear();

                    // If the file is not valid the old data is already cleared but
                    // m_currentProject keeps its previous value and the tree is not refilled.
                    if (bValid)
                    {
                        // Set only for a valid file, so later saves write back to the file that
                        // was opened.
                        m_currentProject = sFilename;

                        // Create an updated set of networks and devices for the indicated domain
                        bool bActivated = m_DeviceView.m_devMgr.ActivateDomain();

                        // The tree is built from m_devMgr after ActivateDomain, so it reflects the
                        // networks and devices of the domain just activated.
                        TreeNode rootNode = m_DeviceView.FillTreeView();
                        m_rootNode = rootNode;

                        treeView1.SelectedNode = rootNode;

                        if (bActivated)
                        {
                            // The active-domain highlight is applied only when activation
                            // succeeded; otherwise the tree is shown without it.
                            HighlightActiveDomain();
                        }

                        if (this.OwnedForms.Length > 0)
                        {
                            // An open blueprint window is only flagged for refresh here; it
                            // redraws from the new data when it handles that flag.
                            m_viewBlueprint.refreshReqd = true;
                        }

                        Color colorM = System.Drawing.Color.FromArgb(197, 55, 47);
                        toolStripStatusLabelMessages.ForeColor = colorM;

                        // The status message tells a normal user that a refresh is needed, while
                        // the demo mode shows its own notice instead.
                        if (m_programMode == ProgramMode.NORMAL)
                        {
                            toolStripStatusLabelMessages.Text = ResourceHelper.GetString("status_refresh_reqd");

                        }
                        else
                        {
                            toolStripStatusLabelMessages.Text = ResourceHelper.GetString("status_demo_version");
                        }

                        Color colorL = System.Drawing.Color.FromArgb(120, 33, 37);
                        toolStripStatusLabelLocation.ForeColor = colorL;
                        toolStripStatusLabelLocation.Text = ResourceHelper.GetRootNodeTxt();

                        // update the tree node's tag info from the information known by m_devMgr
                        for (int i = 0; i < treeView1.Nodes.Count; i++)
                        {
                            TreeNode node = treeView1.Nodes[i];
                            TreeNodeCollection nodeCol = node.Nodes;
                            // Only the children of each top-level node are passed, so the tags of
                            // the top-level nodes themselves are not rewritten here.
                            m_DeviceView.AddNodesRecursive(nodeCol);
                        }

                        // A root with no child nodes means the file produced no area to show,
                        // which is only warned about; the project stays open.
                        if (m_rootNode.Nodes.Count == 0)
                        {
                            MessageBox.Show(ResourceHelper.GetString("error_no_active_area"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }


                        // Runs after the tree is filled so that the image belongs to the project
                        // just loaded.
                        LoadBlueprintImage();

                        if (m_programMode == ProgramMode.NORMAL)
                        {
                            this.Text = ResourceHelper.GetCaption() + ":  " + GetProjectName();
                        }
                        else
                        {
                            this.Text = ResourceHelper.GetCaption() + " Demo:  " + GetProjectName();
                        }
                            
                    }

                    // Re-enables the three device buttons greyed above, but only with a connected
                    // interface; without one they stay disabled.
                    if(m_niConnected)
                    {
                        buttonInsertModule.Enabled = true;
                        Color colorUs = System.Drawing.SystemColors.ControlText;
                        buttonInsertModule.ForeColor = colorUs;
                        buttonActivate.Enabled = true;
                        Color colorAs = System.Drawing.SystemColors.ControlText;
                        buttonActivate.ForeColor = colorAs;
                        buttonUpdateDevices.Enabled = true;
                        Color colorUr = System.Drawing.SystemColors.ControlText;
                        buttonUpdateDevices.ForeColor = colorUr;
                    }
                }
            }
            catch (Exception exc)
            {
                // Any failure in the steps above ends up here; state cleared before the failure
                // stays cleared.
                MessageBox.Show(exc.TargetSite.Name + "::" + ResourceHelper.GetString("error_fileopen"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        // Update the Blueprint background image(s) if applicable
        // (Öffnen and the project reopened at start); an open plan window shows it at once
        private void LoadBlueprintImage()
        {
            // Copies the project's background image to a free temporary file, loads that copy into
            // m_DeviceView and, if the blueprint window is open, gives the image to it.
            String sTmpFolder = null;
            int iPiece = 0;
            String sTmpFile = null;
            String sImageFile = GetImageFileName();

            // An empty name from GetImageFileName means the project has no image and nothing is
            // changed.
            if (sImageFile.Length > 0)
            {
                // Copy the file to a temporary file in the application data folder
                String sLocalFile = "";

                sTmpFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                // Path.Combine joins the three parts with the system separator, giving the same
                // ApplicationData folder as the log file.
                sTmpFolder = Path.Combine(sTmpFolder, Application.CompanyName, Application.ProductName);
                if (!Directory.Exists(sTmpFolder))
                {
                    Directory.CreateDirectory(sTmpFolder);
                }
                iPiece = 0;

                // Looks for the first index with no existing file: with tmpImage0 and tmpImage1
                // present, the search settles on tmpImage2 with the source file's extension.
                while (true)
                {
                    sLocalFile = Path.Combine(sTmpFolder, "tmpImage" + Convert.ToString(iPiece) + Path.GetExtension(sImageFile));
                    if (File.Exists(sLocalFile))
                    {
                        iPiece++;
                    }
                    else
                    {
                        iPiece++;
                        break;
                    }
                }
                sTmpFile = sLocalFile;
                // Overwrite is allowed, though the chosen name was just found free.
                File.Copy(sImageFile, sTmpFile,true);

                // Image.FromFile keeps its file locked while the image exists, so loading the copy
                // leaves the lock on the temporary file rather than on the project's image.
                m_DeviceView.m_blueprintImage = Image.FromFile(sTmpFile);

                m_DeviceView.m_imageFile = sTmpFile;

                // The blueprint name is the file name without folder or extension: for
                // C:\plans\floor.jpg, iPos points at the last backslash and iExt at the dot,
                // giving floor.
                int iPos = sImageFile.LastIndexOf(Path.DirectorySeparatorChar);
                int iExt = sImageFile.LastIndexOf(".");
                if (iPos >= 0)
                {
                    DeviceBlueprint.m_name = sImageFile.Substring(iPos + 1, (iExt - iPos - 1));
                }
                else
                {
                    DeviceBlueprint.m_name = sImageFile.Substring(0, (iExt - 1));
                }

                // An owned form is taken to be the blueprint window, so an open one shows the new
                // image at once.
                if (this.OwnedForms.Length > 0)
                {
                    m_viewBlueprint.bckgImage = m_DeviceView.m_blueprintImage;
                }
            }
        }
        /// <summary>
        /// Closes the current project after asking whether to save it. Yes saves to the known file
        /// first, No discards changes, and Cancel leaves everything as it is.
        /// </summary>
        private void schließenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult res;
            Exception exc = null;
            try
            {
                // prompt to verify if the tree is to be saved
                res = MessageBox.Show(ResourceHelper.GetString("c_verify_save"), ResourceHelper.GetCaption(), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                if (res == DialogResult.Yes)
                {
                    // Saving goes through the normal save handler, which prompts for a file name
                    // only if none is known yet.
                    speichernToolStripMenuItem_Click(sender, e);
                    Color colorMs = System.Drawing.Color.Black;
                    toolStripStatusLabelMessages.ForeColor = colorMs;
                    toolStripStatusLabelMessages.Text = "";
                }
                else if (res == DialogResult.Cancel)
                {
                    return;
                }

                // From here all project state is reset: device arrays, root label, image, active
                // domain, tree, list, buttons, caption and status texts.
                m_DeviceView.m_devMgr.ClearAllArrays();
                m_DeviceView.m_devMgr.ClearNameArrays();
                m_DeviceView.m_devMgr.rootNodeLabel = ResourceHelper.GetRootNodeTxt();
                m_DeviceView.m_imageFile = "";
                // The blueprint image reference is dropped together with the temporary file name.
                m_DeviceView.m_blueprintImage = null;

                if (CSiennaDeviceMgr.m_domainActivated)
                {
                    m_DeviceView.m_devMgr.DeactivateDomain();
                }
                treeView1.Nodes.Clear();

                listView1.Items.Clear();
                buttonActivate.Enabled = false; ;
                Color colorA = System.Drawing.SystemColors.GrayText;
                buttonActivate.ForeColor = colorA;

                buttonUpdateDevices.Enabled = false;
                Color colorU = System.Drawing.SystemColors.GrayText;
                buttonUpdateDevices.ForeColor = colorU;

                // Clearing the name makes the next save ask for a file again.
                m_currentProject = "";
                if (m_programMode == ProgramMode.NORMAL)
                {
                    this.Text = ResourceHelper.GetCaption();
                }
                else
                {
                    this.Text = ResourceHelper.GetCaption() + " Demo";
                }
                labelActiveDomain.Text = ResourceHelper.GetString("c_no_active_domain");
                if (this.OwnedForms.Length > 0)
                {
                    m_viewBlueprint.domainTxt = ResourceHelper.GetString("c_no_active_domain");
                }
                Color colorM = System.Drawing.Color.Black;
                toolStripStatusLabelMessages.ForeColor = colorM;
                toolStripStatusLabelMessages.Text = "";

                Color colorL = System.Drawing.Color.FromArgb(120, 33, 37);
                toolStripStatusLabelLocation.ForeColor = colorL;
                toolStripStatusLabelLocation.Text = ResourceHelper.GetRootNodeTxt();

                if (this.OwnedForms.Length > 0)
                {
                    // The blueprint window is closed rather than cleared, so reopening it builds a
                    // new one from empty data.
                    m_viewBlueprint.Close();
                }
 
                // Monitoring and periodic timers are stopped and the logs closed, matching the
                // reset done when opening a project.
                checkStatusToolStripMenuItem.Checked = false;
                timerStatusChecker.Enabled = false;
                m_DeviceView.m_devMgr.CloseAlarmLog();
                CSiennaDeviceMgr.m_device_index = 0;
                timerPeriodicOn.Enabled = false;
                timerPeriodicOff.Enabled = false;
                m_DeviceView.m_devMgr.CloseCommTestLog();
            }

            catch (Exception ex)
            {
                exc = ex;
                MessageBox.Show(exc.TargetSite.Name + "::" + ResourceHelper.GetString("error_fileclose"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Writes the tree to m_currentProject as XML, asking for a file first when none is known.
        /// It then stores the blueprint image next to the project or removes an old one.
        /// </summary>
        private void speichernToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog svf = null;

            int i;
            string fname = null;
            Exception exc = null;
            try
            {
                // If no project file is known yet, ask the user for one
                // Otherwise, save to the project's Xml file
                if (m_currentProject.Length == 0)
                {
                    // Only an empty project name leads to this dialog; Save As sets the name
                    // beforehand so this branch is skipped for it.
                    svf = new SaveFileDialog();
                    svf.DefaultExt = "xml";
                    svf.RestoreDirectory = true;
                    svf.InitialDirectory = Directory.GetCurrentDirectory();
                    svf.Title = ResourceHelper.GetString("c_save_project");

                    svf.Filter = "Xml files (*.xml)|*.xml|Text files (*.txt)|*.txt|All files (*.*)|*.*";
                    if (svf.ShowDialog() == DialogResult.OK)
                    {
                        fname = svf.FileName;
                        m_currentProject = fname;
                    }
                    else
                    {
                        // Cancelling returns before anything is written and leaves
                        // m_currentProject empty.
                        return;
                    }
                }

                // update the tree node's tag info from the information known by m_devMgr
                for (i = 0; i < treeView1.Nodes.Count; i++)
                {
                    TreeNode node = treeView1.Nodes[i];
                    TreeNodeCollection nodeCol = node.Nodes;
                    m_DeviceView.AddNodesRecursive(nodeCol);
                }

                // and a call into XmlUtil module to write the tree
                CXmlUtil.exportToXml(treeView1, m_currentProject, CSiennaDeviceMgr.m_activeDomain, false);
                
                // The caption is updated after the export so it shows the name of the file just
                // written.
                if (m_programMode == ProgramMode.NORMAL)
                {
                    this.Text = ResourceHelper.GetCaption() + ":  " + GetProjectName();
                }
                else
                {
                    this.Text = ResourceHelper.GetCaption() + " Demo:  " + GetProjectName();
                }
                
                // Save any image information
                if (m_DeviceView.m_imageFile.Length > 0)
                {
                    // are we saving with a different name
                    int iPos = m_currentProject.LastIndexOf(".");
                    // Without a dot in the project path no image copy is made.
                    if (iPos >= 0)
                    {
                        String sStripped = m_currentProject.Substring(0, iPos);
                        int iExt = m_DeviceView.m_imageFile.LastIndexOf(".");
                        string sExt = m_DeviceView.m_imageFile.Substring(iExt);
                        sStripped = sStripped + sExt;
                        // The image copy takes the project's name and the image's extension:
                        // project C:\p\site.xml with image tmpImage0.jpg gives C:\p\site.jpg,
                        // overwritten if present.
                        File.Copy(m_DeviceView.m_imageFile, sStripped,true);
                    }
                }
                else
                {
                    // When the project has no image, any file that GetImageFileName returns and
                    // that exists is deleted.
                    String sUnwanted = GetImageFileName();
                    if (File.Exists(sUnwanted))
                    {
                        File.Delete(sUnwanted);
                    }
                }
            }

            catch (Exception ex)
            {
                exc = ex;
                MessageBox.Show(exc.TargetSite.Name + "::" + ResourceHelper.GetString("error_save"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Question);
            }
        }
        /// <summary>
        /// Save As: lets the user pick a new file name and then saves through the normal save
        /// handler.
        /// </summary>
        private void speichernUnterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // this is the Save As option to give a project a specific file name
            try
            {
                SaveFileDialog svf = new SaveFileDialog();
                svf.DefaultExt = "xml";
                svf.RestoreDirectory = true;
                svf.InitialDirectory = Directory.GetCurrentDirectory();
                svf.Title = ResourceHelper.GetString("c_save_project");

                svf.Filter = "Xml files (*.xml)|*.xml|Text files (*.txt)|*.txt|All files (*.*)|*.*";
                if (svf.ShowDialog() == DialogResult.OK)
                {
                    string fname = svf.FileName;
                    // The name is set before the save handler runs, so that handler skips its own
                    // dialog; on cancel m_currentProject is not touched, which Form1_FormClosing
                    // depends on.
                    m_currentProject = fname;
                    speichernToolStripMenuItem_Click(sender, e);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.TargetSite.Name + "::" + ResourceHelper.GetString("error_save"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }


        }
        private void beendenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Ends the message loop; the closing handlers still run for the main window.
            Application.Exit();
        }

        /* Blueprint handling functions */
        private void geographischToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The blueprint window is opened only while no device data read is running; otherwise
            // the user is told to wait.
            if (!CSiennaDeviceMgr.m_dataRead)
            {
                // No owned forms means no blueprint window is open yet, so a new one is built;
                // otherwise the open one is brought forward.
                if (this.OwnedForms.Length == 0)
                {
                    DeviceBlueprint viewBlueprint = new DeviceBlueprint();
                    m_viewBlueprint = viewBlueprint;
                    viewBlueprint.devView = m_DeviceView;
                    m_viewBlueprint.niConnected = m_niConnected;
                    if (this.toolStripStatusLabelMessages.Text.Equals(ResourceHelper.GetString("status_refresh_reqd")))
                    {
                        // The refresh flag is derived from the status text, so the new window
                        // knows if the tree still needs updating.
                        m_viewBlueprint.refreshReqd = true;
                    }

                    Image img = m_DeviceView.m_blueprintImage;
                    if (img != null)
                    {
                        m_viewBlueprint.bckgImage = img;
                    }
                    m_viewBlueprint.domainTxt = labelActiveDomain.Text;

                    // Adding it as an owned form makes OwnedForms.Length nonzero, which the open,
                    // close and image handlers test before touching m_viewBlueprint.
                    AddOwnedForm(m_viewBlueprint);
                    m_viewBlueprint.Visible = true;
                    m_viewBlueprint.Enabled = true;
                    // The program mode is set on the blueprint type rather than on the instance,
                    // so it holds for every blueprint window.
                    DeviceBlueprint.m_programMode = m_programMode;
                }
                else
                {
                    // An open window gets the current connection state and domain text again,
                    // since these may have changed since it was opened.
                    m_viewBlueprint.niConnected = m_niConnected;
                    m_viewBlueprint.domainTxt = labelActiveDomain.Text;
                    m_viewBlueprint.Activate();
                    m_viewBlueprint.WindowState = FormWindowState.Maximized;
                    DeviceBlueprint.m_programMode = m_programMode;
                }
            }
            else
            {
                MessageBox.Show(ResourceHelper.GetString("error_data_read_active"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #endregion

        #region help and support functions

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show(ResourceHelper.GetProgramName() + ResourceHelper.GetProgramVersion() + ResourceHelper.GetCopyright(), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// Keeps two menu items and the log window in step: setting the other item's Checked fires
        /// its handler, which sets this item to the value it already has, so no further event
        /// follows.
        /// </summary>
        private void statusfensterToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            if(statusfensterToolStripMenuItem.Checked)
            {
                logScreen.Show();
                showLogToolStripMenuItem.Checked = true;
            }
            else
            {
                logScreen.Hide();
                showLogToolStripMenuItem.Checked = false;
            }
        }
        private void showLogToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            if (showLogToolStripMenuItem.Checked)
            {
                logScreen.Show();
                statusfensterToolStripMenuItem.Checked = true;
            }
            else
            {
                logScreen.Hide();
                statusfensterToolStripMenuItem.Checked = false;
            }
        }
        private void clearLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // After clearing, the header text is written again so the log window always starts
            // with it.
            logScreen.Clear();
            logScreen.AppendText("MESSAGE LOG");
        }
        private void saveLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog svf = new SaveFileDialog();
                svf.DefaultExt = "xml";
                svf.RestoreDirectory = true;
                svf.InitialDirectory = Directory.GetCurrentDirectory();
                svf.Title = ResourceHelper.GetString("c_save_messageLog");

                // Only text files are offered, and the log is written as plain text so formatting
                // in the rich text box is dropped.
                svf.Filter = "Text files (*.txt)|*.txt";
                if (svf.ShowDialog() == DialogResult.OK)
                {
                    string fname = svf.FileName;
                    logScreen.SaveFile(fname, RichTextBoxStreamType.PlainText);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.TargetSite.Name + "::" + ResourceHelper.GetString("error_save"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Shows the license key dialog. If the product is already activated, the user must confirm
        /// first; otherwise the dialog opens at once.
        /// </summary>
        private void ActivateProductToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LicenseKey licenseKey = new LicenseKey();
            bool bActivated = ChooseNetworkInterface.m_activated;

            if (bActivated)
            {
                DialogResult result = MessageBox.Show(ResourceHelper.GetString("txt_product_activate"), ResourceHelper.GetCaption(), MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

                if (result == DialogResult.OK)
                {
                    licenseKey.ShowDialog();
                }
            }
            else
            {
                licenseKey.ShowDialog();
            }
            // Disposed after the modal dialog returns, whether or not it was shown.
            licenseKey.Dispose();
        }
        private void hilfeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The help document is expected in the startup folder under a name taken from the
                // resources.
                String sHelpDoc = Application.StartupPath + "\\" + ResourceHelper.GetString("c_help_file");

                if (File.Exists(sHelpDoc))
                {
                    // The file opens in its associated program; the process is kept so
                    // Form1_FormClosed can close it, and the null check there covers a Start that
                    // returns no process.
                    m_adobe_process = System.Diagnostics.Process.Start(sHelpDoc);
                }
                else
                {
                    MessageBox.Show(ResourceHelper.GetString("error_no_help_file"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.TargetSite.Name + "::" + ResourceHelper.GetString("error_help_file_open"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        /// <summary>
        /// Exports a device list as text: tree tags are first updated from m_devMgr, as before
        /// saving, so the list matches the device manager's data.
        /// </summary>
        private void createDeviceListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog svf = new SaveFileDialog();
                svf.DefaultExt = "xml";
                svf.RestoreDirectory = true;
                svf.InitialDirectory = Directory.GetCurrentDirectory();
                svf.Title = ResourceHelper.GetString("c_save_deviceList");

                svf.Filter = "Text files (*.txt)|*.txt";
                if (svf.ShowDialog() == DialogResult.OK)
                {
                    string fname = svf.FileName;

                    // update the tree node's tag info from the information known by m_devMgr
                    for (int i = 0; i < treeView1.Nodes.Count; i++)
                    {
                        TreeNode node = treeView1.Nodes[i];
                        TreeNodeCollection nodeCol = node.Nodes;
                        m_DeviceView.AddNodesRecursive(nodeCol);
                    }

                    // and a call into XmlUtil module to write the tree
                    CXmlUtil.exportDeviceList(treeView1, fname);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.TargetSite.Name + "::" + ResourceHelper.GetString("error_save"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region device function handlers
        
        /* menu item handlers */
        private void OnMonitorOnlineStatus(object sender, EventArgs e)
        {
            // The status timer and the alarm log are switched together, so the alarm log is open
            // exactly while monitoring runs.
            if (checkStatusToolStripMenuItem.Checked)
            {
                timerStatusChecker.Enabled = true;
                m_DeviceView.m_devMgr.OpenAlarmLog();
            }
            else
            {
                timerStatusChecker.Enabled = false;
                m_DeviceView.m_devMgr.CloseAlarmLog();
            }
        }
        private void openAlarmLogToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                OpenFileDialog opf = new OpenFileDialog();
                opf.DefaultExt = "txt";
                opf.RestoreDirectory = true;

                // Starts in the application-data folder where log.txt is written, falling back to
                // the current directory if it does not exist.
                string logFilePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                logFilePath += "\\" + Application.CompanyName + "\\" + Application.ProductName;

                if (Directory.Exists(logFilePath))
                {
                    opf.InitialDirectory = logFilePath;
                }
                else
                {
                    opf.InitialDirectory = Directory.GetCurrentDirectory();
                }
                opf.Title = ResourceHelper.GetString("c_open_alarm_log_txt");
                opf.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
                if (opf.ShowDialog() == DialogResult.OK)
                {
                    // open the log file for review with its associated application
                    string fname = opf.FileName;

                    // Opens the chosen file with its associated program; the process is kept so
                    // the window close can close it too.
                    m_notepad_process = System.Diagnostics.Process.Start(fname);

                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.TargetSite.Name + "::" + ResourceHelper.GetString("error_log_file_open"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Starts the device update on the background worker. Nothing starts while device data is
        /// being read, a gateway refresh is active, or the worker is still busy.
        /// </summary>
        private void buttonUpdateDevices_Click(object sender, EventArgs e)
        {
            Exception ex = null;
            try
            {
                // The IsBusy test matters because RunWorkerAsync throws if the worker is still
                // running.
                if (!CSiennaDeviceMgr.m_dataRead && !CSiennaDeviceMgr.m_gateway_refresh_active && !bckgWorkerUpdateDevices.IsBusy)
                {
                    // Buttons that would start competing device operations are greyed before the
                    // worker starts; this handler does not enable them again.
                    buttonAddDevices.Enabled = false;
                    Color colorA = System.Drawing.SystemColors.GrayText;
                    buttonAddDevices.ForeColor = colorA;

                    buttonInsertModule.Enabled = false;
                    Color colorI = System.Drawing.SystemColors.GrayText;
                    buttonInsertModule.ForeColor = colorI;

                    buttonFindDevices.Enabled = false;
                    Color colorF = System.Drawing.SystemColors.GrayText;
                    buttonFindDevices.ForeColor = colorF;

                    buttonActivate.Enabled = false;
                    Color colorU = System.Drawing.SystemColors.GrayText;
                    buttonActivate.ForeColor = colorU;

                    // The progress bar starts at zero and the wait cursor is set before the update
                    // runs on the worker thread.
                    toolStripProgressBar1.Value = 0;
                    toolStripProgressBar1.Visible = true;
                    Cursor = Cursors.WaitCursor;
                    bckgWorkerUpdateDevices.RunWorkerAsync();
                }
                else
                {
                    // The same message is shown for all three blocking conditions.
                    MessageBox.Show(ResourceHelper.GetString("error_data_read_active"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            }
            catch (Exception exc)
            {
                ex = exc;
                MessageBox.Show(ex.TargetSite.Name + "::" + ResourceHelper.GetString("error_refresh"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
    }
}
