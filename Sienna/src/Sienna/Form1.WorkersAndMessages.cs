/*
 * Finishes the form's background jobs and brings device-network callbacks onto the UI thread. Each
 * BackgroundWorker runs a device-manager call in DoWork on a worker thread and sends status text
 * through ProgressChanged. Its RunWorkerCompleted then reports an error, reports a cancellation,
 * or redraws the tree, list and blueprint views, and finally re-enables the command buttons. The
 * public *Method handlers can be called from any thread: when InvokeRequired they re-invoke
 * themselves through Control.Invoke, so their bodies run on the UI thread. Timers start the status
 * check and the periodic ON/OFF switching only when no command is in progress, and the connection
 * routines set the same program mode on the form, CSiennaDeviceMgr and DeviceBlueprint before
 * loading a project file through PreloadConfigData.
 */
#define XMLDATA
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.IO;
using WelsaTro;

namespace Sienna
{
    public partial class Form1 : Form
    {
        #region event handling
        /// <summary>
        /// Runs on the UI thread after the add-devices worker ends. An error shows a modal box, a
        /// cancellation only sets the status text, and success redraws the views, enables the
        /// geographic menu item and checks for mixed device types. The button re-enabling after the
        /// if/else runs in all three cases, so the form is never left with its commands disabled,
        /// whatever the outcome.
        /// </summary>
        private void bckgWorkerAddDevices_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                string caption = ResourceHelper.GetCaption();
                string msg = ResourceHelper.GetString("error_addDevices");
                DialogResult result = MessageBox.Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (e.Cancelled)
            {
                // A cancelled run leaves the tree and list exactly as they were before the run.
                toolStripStatusLabelMessages.Text = ResourceHelper.GetString("status_refresh_cancelled");
            }
            else
            {
                // The root is refreshed first and the selected node second, so that both the whole
                // tree and the branch shown in the list view pick up the new device data.
                m_DeviceView.RefreshTreeView(m_rootNode);
                m_DeviceView.RefreshTreeView(treeView1.SelectedNode);
                m_DeviceView.RefreshListView(treeView1.SelectedNode);
                treeView1.Refresh();
                listView1.Refresh();
                geographischToolStripMenuItem.Enabled = true;
                if (OwnedForms.Length > 0)    // this means the blueprint window is open
                {
                    m_viewBlueprint.refreshReqd = false; // already just did the refresh
                }
                // The check runs only after the views are redrawn, so it sees the device set that
                // was just added.
                m_DeviceView.m_devMgr.CheckForMixedDeviceTypes();
            }
            buttonFindDevices.Enabled = true;
            buttonFindDevices.ForeColor = SystemColors.ControlText;
            buttonAddDevices.Enabled = true;
            buttonAddDevices.ForeColor = SystemColors.ControlText;
            buttonUpdateDevices.Enabled = true;
            buttonUpdateDevices.ForeColor = SystemColors.ControlText;
            // Insert Module is re-enabled only when a domain is active and its id_low is non-zero.
            // UpdateDisplayMethod treats an id_low of 0 as "no active domain", so in that case the
            // button keeps its current state.
            if (CSiennaDeviceMgr.m_domainActivated && CSiennaDeviceMgr.m_activeDomain.id_low > 0)
            {
                buttonInsertModule.Enabled = true;
                buttonInsertModule.ForeColor = SystemColors.ControlText;
            }
            buttonActivate.Enabled = true;
            buttonActivate.ForeColor = SystemColors.ControlText;
            // The cursor is reset in every outcome, including error and cancellation.
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Runs on the worker thread, so no control is touched here. The worker is passed on to
        /// RefreshAllDevices, which can report progress through it; those updates arrive in
        /// bckgWorkerUpdateDevices_ProgressChanged on the UI thread.
        /// </summary>
        private void bckgWorkerUpdateDevices_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            m_DeviceView.m_devMgr.RefreshAllDevices(worker);
        }

        private void bckgWorkerUpdateDevices_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // A percentage of zero leaves the bar at its last value. This lets the worker send
            // text-only updates such as ReportProgress(0, "message") without resetting the bar.
            if (e.ProgressPercentage > 0)
            {
                toolStripProgressBar1.Value = e.ProgressPercentage; // as a percentage
            }
            // A null UserState casts to a null string. Both null and empty text are skipped below,
            // so the label keeps its previous message.
            string txt = (string)e.UserState;
            if (!string.IsNullOrEmpty(txt))
            {

                // The colour is reset to black because other paths, such as PreloadConfigData,
                // paint this label red.
                toolStripStatusLabelMessages.ForeColor = Color.Black;
                toolStripStatusLabelMessages.Text = txt;
            }
        }

        /// <summary>
        /// Has the same three-way structure as the add-devices completion. On success it also
        /// rebuilds the location text in the status bar, and in every outcome it hides the progress
        /// bar after re-enabling the buttons.
        /// </summary>
        private void bckgWorkerUpdateDevices_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            string location;
            if (e.Error != null)
            {
                string caption = ResourceHelper.GetCaption();
                string msg = ResourceHelper.GetString("error_refresh");
                DialogResult result = MessageBox.Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (e.Cancelled)
            {
                toolStripStatusLabelMessages.Text = ResourceHelper.GetString("status_refresh_cancelled");
            }
            else
            {
                m_DeviceView.RefreshTreeView(m_rootNode);
                m_DeviceView.RefreshTreeView(treeView1.SelectedNode);
                m_DeviceView.RefreshListView(treeView1.SelectedNode);
                treeView1.Refresh();
                listView1.Refresh();
                if (treeView1.SelectedNode != null)
                {
                    // The location text is built from the node's path: the location prefix text is
                    // replaced with a space, and then each comma gets a trailing space, so a path
                    // segment "A,B" is shown as "A, B".
                    location = treeView1.SelectedNode.FullPath.Replace(ResourceHelper.GetLocationTxt(), " ");
                    location = location.Replace(",", ", ");
                }
                else
                {
                    // With nothing selected, the location label is cleared rather than left on an
                    // old path.
                    location = "";
                }
                toolStripStatusLabelLocation.Text = location;
                if (OwnedForms.Length > 0)    // this means the blueprint window is open
                {
                    m_viewBlueprint.refreshReqd = false; // already just did the refresh
                }
                // we just got new device data so now check for mixed types
                m_DeviceView.m_devMgr.CheckForMixedDeviceTypes();
            }
            buttonAddDevices.Enabled = true;
            buttonAddDevices.ForeColor = SystemColors.ControlText;
            buttonFindDevices.Enabled = true;
            buttonFindDevices.ForeColor = SystemColors.ControlText;
            buttonUpdateDevices.Enabled = true;
            buttonUpdateDevices.ForeColor = SystemColors.ControlText;
            if (CSiennaDeviceMgr.m_domainActivated && CSiennaDeviceMgr.m_activeDomain.id_low > 0)
            {
                buttonInsertModule.Enabled = true;
                buttonInsertModule.ForeColor = SystemColors.ControlText;
            }
            buttonActivate.Enabled = true;
            buttonActivate.ForeColor = SystemColors.ControlText;
            // The progress bar is hidden only here, once the run has finished in any outcome.
            toolStripProgressBar1.Visible = false;
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// The RunWorkerAsync argument must be the CSiennaDevice to refresh. The worker is passed
        /// along so that RefreshDevice can send status text to
        /// bcgWorkerRefreshDevice_ProgressChanged.
        /// </summary>
        private void bcgWorkerRefreshDevice_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            CSiennaDevice device = (CSiennaDevice)e.Argument;
            m_DeviceView.m_devMgr.RefreshDevice(worker, device);
        }

        private void bcgWorkerRefreshDevice_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            string txt = (string)e.UserState;
            if (!string.IsNullOrEmpty(txt))
            {
                toolStripStatusLabelMessages.ForeColor = Color.Black;
                toolStripStatusLabelMessages.Text = txt;
            }
        }

        /// <summary>
        /// Unlike the bulk handlers, success here goes through UpdateDisplayMethod, which also
        /// updates the location, the active-domain label and the blueprint. This runs on the UI
        /// thread, so UpdateDisplayMethod runs its body directly. No buttons or cursor are changed
        /// here.
        /// </summary>
        private void bcgWorkerRefreshDevice_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                string caption = ResourceHelper.GetCaption();
                string msg = ResourceHelper.GetString("error_refresh");
                DialogResult result = MessageBox.Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (e.Cancelled)
            {
                toolStripStatusLabelMessages.Text = ResourceHelper.GetString("status_refresh_cancelled");
            }
            else
            {
                UpdateDisplayMethod();
            }
        }

        /// <summary>
        /// Makes the same RefreshDevice call as bcgWorkerRefreshDevice_DoWork, but its completion
        /// handler only updates the dimmer slider instead of the whole display.
        /// </summary>
        private void bckgWorkerRefreshDimmer_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            CSiennaDevice device = (CSiennaDevice)e.Argument;
            m_DeviceView.m_devMgr.RefreshDevice(worker, device);
        }

        private void bckgWorkerRefreshDimmer_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

        }

        private void bckgWorkerRefreshDimmer_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                string caption = ResourceHelper.GetCaption();
                string msg = ResourceHelper.GetString("error_refresh");
                DialogResult result = MessageBox.Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (e.Cancelled)
            {
                toolStripStatusLabelMessages.Text = ResourceHelper.GetString("status_refresh_cancelled");
            }
            else
            {
                // The slider changes only when it is visible and m_dimmer is set. m_dimmer is read
                // into a local so that the null check and the use see the same reference. It is
                // then cleared, so a later completion does not apply the same brightness again.
                // For example, a brightness of 40 sets the slider to 40, and m_dimmer becomes
                // null.
                if (dimValueSlider.Visible)
                {
                    CSiennaAMDU dimmer = m_dimmer;
                    if (dimmer != null)
                    {
                        dimValueSlider.Value = dimmer.brightness;
                        m_dimmer = null;
                    }
                }
            }
        }

        /// <summary>
        /// CheckOnlineStatus's result is stored in e.Result. The completion handler shows its
        /// string form as a popup when that string is not empty.
        /// </summary>
        private void bckgWorkerStatusCheck_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            e.Result = m_DeviceView.m_devMgr.CheckOnlineStatus(worker);
        }

        private void bckgWorkerStatusCheck_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private void bckgWorkerStatusCheck_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The order of the checks matters. Reading RunWorkerCompletedEventArgs.Result throws
            // when Error is set or the run was cancelled, so Result is read only after both checks
            // pass. Errors and cancellations produce no message.
            if (e.Error == null && !e.Cancelled && e.Result.ToString().Length > 0)
            {
                // A new popup is created for each status check that returns non-empty text.
                SiennaMsgBox popOutMessage = new SiennaMsgBox();
                popOutMessage.caption = ResourceHelper.GetCaption();
                popOutMessage.message = e.Result.ToString();
                popOutMessage.Show();
            }
        }
        #endregion
        #region Background Worker Event Handling
        /// <summary>
        /// Sends one switching command, built by the ON/OFF timers, on the worker thread. Its
        /// progress and completion handlers do nothing.
        /// </summary>
        private void backgroundWorkerCommTest_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            central_cmd_struct command = (central_cmd_struct)e.Argument;
            m_DeviceView.m_devMgr.PeriodicSwitching(command);
        }

        private void backgroundWorkerCommTest_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private void backgroundWorkerCommTest_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        #endregion

        #region InterThreadCalls
        #region Log Msg
        /// <summary>
        /// This delegate matches UpdateLogScreenMethod's signature so that Invoke can re-enter the
        /// method on the UI thread.
        /// </summary>
        public delegate void UpdateLogScreenDelegate(System.String text, Color textColor);
        public void UpdateLogScreenMethod(System.String text, Color textColor)
        {
            // Messages are dropped entirely while the log is hidden. Both connection routines hide
            // logScreen once they finish.
            if (logScreen.Visible)
            {
                if (this.InvokeRequired)
                {
                    UpdateLogScreenDelegate d = new UpdateLogScreenDelegate(UpdateLogScreenMethod);
                    // Invoke blocks the calling thread until the UI thread has appended the text.
                    this.Invoke(d, new object[]{text,textColor});
                }
                else
                {
                    // When appending would exceed MaxLength, the log is cleared and restarted with
                    // a black header. For example, with MaxLength 1000, TextLength 990 and a
                    // 20-character text, 1010 > 1000, so the log is cleared, "MESSAGE LOG" is
                    // written, and then the text is appended directly after it.
                    if ((text.Length + logScreen.TextLength) > logScreen.MaxLength)
                    {
                        logScreen.Clear();
                        logScreen.SelectionColor = Color.Black;
                        logScreen.AppendText("MESSAGE LOG");
                        logScreen.ScrollToCaret();
                    }
                    // SelectionColor is set before AppendText so that only the newly appended text
                    // takes this colour.
                    logScreen.SelectionColor = textColor;
                    logScreen.AppendText(text);
                    logScreen.ScrollToCaret();
                }
            }
        }
        #endregion
        #region Refresh Display
        public delegate void RefreshDisplayDelegate(nv_update_struct nvData, bool update);
        /// <summary>
        /// Called with a network-variable update. When update is true, the device manager applies
        /// nvData first, and a false return from UpdateActuators abandons the redraw entirely.
        /// </summary>
        public void RefreshDisplayMethod(nv_update_struct nvData, bool update)
        {

            if (this.InvokeRequired)
            {
                RefreshDisplayDelegate d = new RefreshDisplayDelegate(RefreshDisplayMethod);
                this.Invoke(d, new object[] { nvData, update });
            }
            else
            {
                if (update)
                {
                    if (m_DeviceView.m_devMgr.UpdateActuators(nvData) == false)    // scrap this one
                        return;
                }
                // Redraws the selected branch, or falls back to the root when nothing is selected.
                // When both are null, only the blueprint step below can run.
                if (treeView1.SelectedNode != null)
                {
                    m_DeviceView.RefreshTreeView(treeView1.SelectedNode);
                    m_DeviceView.RefreshListView(treeView1.SelectedNode);
                }
                else if (m_rootNode != null)
                {
                    m_DeviceView.RefreshTreeView(m_rootNode);
                    m_DeviceView.RefreshListView(m_rootNode);
                }
                // only need to update device icons - the form already displays fine
                if (OwnedForms.Length > 0)
                {
                    // Only the icons are refreshed, using the blueprint window's own view and icon
                    // list.
                    m_DeviceView.RefreshBlueprint(m_viewBlueprint.blueprintView, m_viewBlueprint.iconListView);
                }
            }
        }
        #endregion
        #region ServicePinMsg
        public delegate void ServicePinMsgDelegate(nid_struct neuronId);
        /// <summary>
        /// Handles a service-pin message in one of three modes. In domain-activation mode it
        /// activates the chosen domain or the message's domain. In insert mode it adds the sending
        /// device and rebuilds the views. Otherwise it only shows the sender. Any exception is
        /// shown in a message box and not rethrown.
        /// </summary>
        public void ServicePinMsgMethod(nid_struct neuronId)
        {
            if (this.InvokeRequired)
            {
                ServicePinMsgDelegate d = new ServicePinMsgDelegate(ServicePinMsgMethod);
                this.Invoke(d, new object[]{neuronId});
            }
            else
            {
                try
                {
                    // Here is where we update the tree if a new Sienna device has been inserted
                    // need to put them in our hashtable
                    // update the tree
                    // AND
                    // if we are in Domain Activation mode then we need to see if this message
                    // comes from the active domain.  If so need to grab it and do the port assignment
                    if (m_domainActivate)
                    {
                        // m_domainNode is the domain node the user picked. Its Tag is cast to
                        // CSiennaNode, and a failed cast is caught by the handler below.
                        TreeNode myNode = m_domainNode;
                        if (myNode != null)    // we have selected a particular domain to become the active one
                        {
                            CSiennaNode inNode = (CSiennaNode)myNode.Tag;
                            // Only a message from the chosen domain activates it. Messages from
                            // other domains are ignored while in this mode.
                            if (m_DeviceView.m_devMgr.CompareMsgDomain(neuronId, inNode))    // this is the domain we want to activate
                            {
                                if (m_DeviceView.m_devMgr.ActivateDomain(inNode))
                                {
                                    // After a successful activation, the domain is highlighted,
                                    // the list is redrawn from the root, and an open blueprint
                                    // window receives the current active-domain label text.
                                    HighlightActiveDomain();
                                    m_DeviceView.RefreshListView(m_rootNode);
                                    if (OwnedForms.Length > 0)    // this means the blueprint window is open
                                    {
                                        m_viewBlueprint.domainTxt = labelActiveDomain.Text;
                                    }
                                }
                            }
                        }
                        else // we have NOT selected the active domain, just grab the first one to show up as active
                        {
                            // get domain for the message in order to check it against the collection
                            sienna_domain msgDomain;
                            // With no domain chosen, the message's own domain is looked up. A null
                            // node from GetMsgDomainNode means the domain has no node, and nothing
                            // is activated.
                            sienna_domain myDomain = m_DeviceView.m_devMgr.GetMsgDomain(neuronId);
                            msgDomain = myDomain;
                            // we know that the Node displaying the name of the domain was
                            // placed in the DeviceDomainInfo object's tag
                            CSiennaNode thisInfo = GetMsgDomainNode(myDomain);
                            if (thisInfo != null)    // while the neuronids are different the domains are the same so activate it
                            {
                                if (m_DeviceView.m_devMgr.ActivateDomain(thisInfo))
                                {
                                    HighlightActiveDomain();
                                    m_DeviceView.RefreshListView(m_rootNode);
                                    if (OwnedForms.Length > 0)    // this means the blueprint window is open
                                    {
                                        m_viewBlueprint.domainTxt = labelActiveDomain.Text;
                                    }
                                }
                            }
                        }
                    }
                    else if (m_insertModule) // "point and click" to insert a module
                    {
                        // will only be able to insert another "like" node
                        bool inserted = m_DeviceView.m_devMgr.InsertNewDevice(neuronId);
                        // m_rootNode is replaced with the root returned by FillTreeView, so that
                        // later refreshes start from it. The list is then filled from that same
                        // root.
                        TreeNode myNode = m_DeviceView.FillTreeView();
                        m_rootNode = myNode;
                        m_DeviceView.FillListView(myNode);
                        // Walks each top-level node's children through AddNodesRecursive. The same
                        // loop follows FillTreeView in PreloadConfigData.
                        for (int i = 0; i < (int)treeView1.Nodes.Count; i++)
                        {
                            TreeNodeCollection childNodes = treeView1.Nodes[i].Nodes;
                            m_DeviceView.AddNodesRecursive(childNodes);
                        }
                        // The selection returns to the root whether or not the insert succeeded.
                        treeView1.SelectedNode = m_rootNode;
                        // Update and Activate are enabled only when InsertNewDevice reports that a
                        // device was added.
                        if (inserted)
                        {
                            buttonUpdateDevices.Enabled = true;
                            buttonUpdateDevices.ForeColor = SystemColors.ControlText;
                            buttonActivate.Enabled = true;
                            buttonActivate.ForeColor = SystemColors.ControlText;
                        }
                        // The insert result is passed on here, while the plain notification branch
                        // below always passes false.
                        m_DeviceView.ShowServicePinMsgSender(neuronId, treeView1.Nodes, inserted);
                    }
                    else    // just alert user that a module has been added or demo device selected
                    {
                        m_DeviceView.ShowServicePinMsgSender(neuronId, treeView1.Nodes, false);
                    }
                }
                catch (Exception err)
                {
                    // The message is prefixed with the name of the method that threw (TargetSite)
                    // and then the send-command error text. The exception is not rethrown, so the
                    // caller that used Invoke continues normally.
                    DialogResult result = MessageBox.Show(err.TargetSite.Name + "::" + ResourceHelper.GetString("error_sendCmd"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        #endregion
        #region ReportValue
        public delegate void ReportValueDelegate(nv_update_struct nvData);
        /// <summary>
        /// Forwards a reported value to the device view on the UI thread. ReportCurrent,
        /// ReportDimValue, ReportMotorPosition, ReportActualTemperature and ReportSetTemperature
        /// follow the same pattern, each with its own CDeviceView handler.
        /// </summary>
        public void ReportValueMethod(nv_update_struct nvData)
        {
            if (this.InvokeRequired)
            {
                ReportValueDelegate d = new ReportValueDelegate(ReportValueMethod);
                this.Invoke(d, new object[]{nvData});
            }
            else
            {
                m_DeviceView.OnReportValue(nvData);
            }
        }
        #endregion
        #region ReportCurrent
        public delegate void ReportCurrentDelegate(nv_update_struct nvData);
        public void ReportCurrentMethod(nv_update_struct nvData)
        {
            if (this.InvokeRequired)
            {
                ReportCurrentDelegate d = new ReportCurrentDelegate(ReportCurrentMethod);
                this.Invoke(d, new object[]{nvData});
            }
            else
            {
                m_DeviceView.OnReportCurrent(nvData);
            }
        }
        #endregion
        #region ReportDimmerValue
        public delegate void ReportDimValueDelegate(nv_update_struct nvData);
        public void ReportDimValueMethod(nv_update_struct nvData)
        {
            if (this.InvokeRequired)
            {
                ReportDimValueDelegate d = new ReportDimValueDelegate(ReportDimValueMethod);
                this.Invoke(d, new object[] { nvData });
            }
            else
            {
                m_DeviceView.OnReportDimValue(nvData);
            }
        }
        #endregion
        #region ReportMotorPosition
        public delegate void ReportMotorPositionDelegate(nv_update_struct nvData);
        public void ReportMotorPositionMethod(nv_update_struct nvData)
        {
            if (this.InvokeRequired)
            {
                ReportMotorPositionDelegate d = new ReportMotorPositionDelegate(ReportMotorPositionMethod);
                this.Invoke(d, new object[]{nvData});
            }
            else
            {
                m_DeviceView.OnReportMotorPosition(nvData);
            }
        }
        #endregion
        #region ReportMotorAngle
        public delegate void ReportMotorAngleDelegate(nv_update_struct nvData);
        public void ReportMotorAngleMethod(nv_update_struct nvData)
        {
            if (this.InvokeRequired)
            {
                ReportMotorAngleDelegate d = new ReportMotorAngleDelegate(ReportMotorAngleMethod);
                this.Invoke(d, new object[]{nvData});
            }
        }
        #endregion
        #region ReportActualTemperature
        public delegate void ReportActualTemperatureDelegate(nv_update_struct nvData);
        public void ReportActualTemperatureMethod(nv_update_struct nvData)
        {
            if (this.InvokeRequired)
            {
                ReportActualTemperatureDelegate d = new ReportActualTemperatureDelegate(ReportActualTemperatureMethod);
                this.Invoke(d, new object[]{nvData});
            }
            else
            {
                m_DeviceView.OnReportActualTemperature(nvData);
            }
        }
        #endregion
        #region ReportSetTemperature
        public delegate void ReportSetTemperatureDelegate(nv_update_struct nvData);
        public void ReportSetTemperatureMethod(nv_update_struct nvData)
        {
            if (this.InvokeRequired)
            {
                ReportSetTemperatureDelegate d = new ReportSetTemperatureDelegate(ReportSetTemperatureMethod);
                this.Invoke(d, new object[]{nvData});
            }
            else
            {
                m_DeviceView.OnReportSetTemperature(nvData);
            }
        }
        #endregion
        #region UpdateEventId
        public delegate void UpdateEventIdDelegate(nv_update_struct nvData);
        /// <summary>
        /// Stores the event id reported for a device address. addr_g indexes eventIdArray directly,
        /// so a later report for the same address overwrites the earlier id. An address beyond the
        /// array's length throws IndexOutOfRangeException on the UI thread, and Invoke passes that
        /// exception back to the caller.
        /// </summary>
        public void UpdateEventIdMethod(nv_update_struct nvData)
        {
            if (this.InvokeRequired)
            {
                UpdateEventIdDelegate d = new UpdateEventIdDelegate(UpdateEventIdMethod);
                this.Invoke(d, new object[] { nvData });
            }
            else
            {
                byte eventId = nvData.event_id;
                int deviceAddr = nvData.addr_g;
                m_DeviceView.m_devMgr.eventIdArray[deviceAddr] = eventId;
            }
        }
        #endregion
        #region UpdateDisplay
        public delegate void UpdateDisplayDelegate();
        /// <summary>
        /// Redraws everything after a refresh, in this order: the tree from the root, a check of
        /// the selection, the selected branch and the list, the location text, the blueprint and
        /// the status text. Last, it sets the active-domain label and the Insert Module button from
        /// the state left by CheckForActiveDomain.
        /// </summary>
        public void UpdateDisplayMethod()
        {
            if (this.InvokeRequired)
            {
                UpdateDisplayDelegate d = new UpdateDisplayDelegate(UpdateDisplayMethod);
                // The empty argument array matches the delegate's lack of parameters.
                this.Invoke(d, new object[] { });
            }
            else
            {
                m_DeviceView.RefreshTreeView(m_rootNode);
                // A node whose TreeView is null is no longer attached to treeView1 after the root
                // refresh. Resetting the selection to the root means the branch and list redraw
                // below work on a live node.
                if (treeView1.SelectedNode != null && treeView1.SelectedNode.TreeView == null)
                {
                    treeView1.SelectedNode = m_rootNode;  // Mono keeps a selected node that the refresh removed
                }
                m_DeviceView.RefreshTreeView(treeView1.SelectedNode);
                m_DeviceView.RefreshListView(treeView1.SelectedNode);
                treeView1.Refresh();
                listView1.Refresh();
                string location;
                if (treeView1.SelectedNode != null)
                {
                    location = treeView1.SelectedNode.FullPath.Replace(ResourceHelper.GetLocationTxt(), " ");
                    location = location.Replace(",", ", ");
                }
                else
                {
                    location = "";
                }
                
                if (OwnedForms.Length > 0)    // this means the blueprint window is open
                {
                    // Unlike RefreshDisplayMethod, this also runs after a user-started refresh, so
                    // an open blueprint window gets the new icons.
                    m_DeviceView.RefreshBlueprint(m_viewBlueprint.blueprintView, m_viewBlueprint.iconListView);
                }
                toolStripStatusLabelLocation.Text = location;
                toolStripStatusLabelMessages.ForeColor = Color.Black;
                toolStripStatusLabelMessages.Text = ResourceHelper.GetString("status_refresh_done");
                // The static m_domainActivated and m_activeDomain are read only after
                // CheckForActiveDomain has run.
                m_DeviceView.m_devMgr.CheckForActiveDomain();
                if (CSiennaDeviceMgr.m_domainActivated == false)
                {
                    // With no activated domain, the label says so, Insert Module is greyed out,
                    // and an open blueprint window shows the same text.
                    labelActiveDomain.Text = ResourceHelper.GetString("c_no_active_domain");
                    buttonInsertModule.Enabled = false;
                    buttonInsertModule.ForeColor = SystemColors.GrayText;
                    if (OwnedForms.Length > 0)    // this means the blueprint window is open
                    {
                        m_viewBlueprint.domainTxt = ResourceHelper.GetString("c_no_active_domain");
                    }
                }
                else
                {
                    // An activated domain with an id_low of 0 is shown as no active domain and
                    // Insert Module is disabled. Unlike the branch above, this case still
                    // highlights the domain and copies the label to the blueprint.
                    if (CSiennaDeviceMgr.m_activeDomain.id_low == 0)
                    {
                        labelActiveDomain.Text = ResourceHelper.GetString("c_no_active_domain");
                        buttonInsertModule.Enabled = false;
                        buttonInsertModule.ForeColor = SystemColors.GrayText;
                    }
                    else
                    {
                        string str = m_DeviceView.GetDomainName(CSiennaDeviceMgr.m_activeDomain);
                        // The label is the resource prefix followed by the domain name from the
                        // device view.
                        labelActiveDomain.Text = ResourceHelper.GetString("c_active_domain") + str;
                    }
                    HighlightActiveDomain();
                    if (OwnedForms.Length > 0)    // this means the blueprint window is open
                    {
                        m_viewBlueprint.domainTxt = labelActiveDomain.Text;
                    }
                }
            }
        }
        #endregion
        #region ExplicitMsg
        public delegate void ExplicitMsgDelegate(exp_msg_struct expData);
        /// <summary>
        /// Runs the same domain-activation steps as ServicePinMsgMethod, driven by an explicit
        /// message. Outside activation mode, explicit messages change nothing here.
        /// </summary>
        public void ExplicitMsgMethod(exp_msg_struct expData)
        {
            if (this.InvokeRequired)
            {
                ExplicitMsgDelegate d = new ExplicitMsgDelegate(ExplicitMsgMethod);
                this.Invoke(d, new object[]{expData});
            }
            else
            {
                try
                {
                    if (m_domainActivate)
                    {
                        TreeNode myNode = m_domainNode;
                        if (myNode != null)    // we have selected a particular domain to become the active one
                        {
                            CSiennaNode inNode = (CSiennaNode)myNode.Tag;
                            // This overload of CompareMsgDomain takes the explicit-message data
                            // rather than a neuron id.
                            if (m_DeviceView.m_devMgr.CompareMsgDomain(expData, inNode))    // this is the domain we want to activate
                            {
                                if (m_DeviceView.m_devMgr.ActivateDomain(inNode))
                                {
                                    HighlightActiveDomain();
                                    m_DeviceView.RefreshListView(m_rootNode);
                                    if (OwnedForms.Length > 0)    // this means the blueprint window is open
                                    {
                                        m_viewBlueprint.domainTxt = labelActiveDomain.Text;
                                    }
                                }
                            }
                        }
                        else // we have NOT selected the active domain, just grab the first one to show up as active
                        {
                            // we know that the Node displaying the name of the domain was
                            // placed in the DeviceDomainInfo object's tag
                            CSiennaNode thisInfo = GetMsgDomainNode(expData);
                            if (thisInfo != null)    // while the neuron ids are different the domains are the same
                            {
                                if (m_DeviceView.m_devMgr.ActivateDomain(thisInfo))
                                {
                                    HighlightActiveDomain();
                                    m_DeviceView.RefreshListView(m_rootNode);
                                    if (OwnedForms.Length > 0)    // this means the blueprint window is open
                                    {
                                        m_viewBlueprint.domainTxt = labelActiveDomain.Text;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception err)
                {
                    DialogResult result = MessageBox.Show(err.TargetSite.Name + "::" + ResourceHelper.GetString("error_sendCmd"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        #endregion

        #endregion

        #region DialogueCallbacks

        /// <summary>
        /// Starts the online-status check only when no command is in progress and none of the six
        /// listed workers is busy. This also keeps RunWorkerAsync from throwing
        /// InvalidOperationException on a busy worker. A skipped tick is not queued; the next tick
        /// tries again.
        /// </summary>
        private void StatusChecker_Tick(object sender, EventArgs e)
        {
            // need to check to make sure nothing else is going on
            // as running this on its own thread 
            if (!CSiennaDeviceMgr.m_dataRead && // don't do this test when a command is being issued
                !bckgWorkerUpdateDevices.IsBusy &&  // we're not in the middle of a data update
                !bckgWorkerFindDevices.IsBusy &&   // or discovery
                !bckgWorkerAddDevices.IsBusy &&    // or adding devices
                !bcgWorkerRefreshDevice.IsBusy &&    // or refreshing a device
                !bckgWorkerRefreshDimmer.IsBusy &&    // or refreshing a device
                !bckgWorkerStatusCheck.IsBusy)    // or it's already running
            {
                bckgWorkerStatusCheck.RunWorkerAsync();    // else go ahead
            }
        }

        /// <summary>
        /// A one-shot OFF step. It sends OFF through the comm-test worker if no command is running
        /// and that worker is idle, then stops its own timer. Because Stop always runs, a skipped
        /// OFF is not retried until the ON tick restarts the timer.
        /// </summary>
        private void timerPeriodicOff_Tick(object sender, EventArgs e)
        {
            central_cmd_struct command = new central_cmd_struct(); // dummy
            // Only cmd is set on this command; the other fields keep the values of a newly created
            // central_cmd_struct.
            command.cmd = (byte)SiennaDeviceUtils.GetCmdValue("OFF");
            if (!CSiennaDeviceMgr.m_dataRead && !backgroundWorkerCommTest.IsBusy)
            {
                backgroundWorkerCommTest.RunWorkerAsync(command);
            }
            timerPeriodicOff.Stop();
        }

        /// <summary>
        /// Sends ON under the same idle checks, then starts the OFF timer if it is not already
        /// running, so each ON is followed by one OFF after that timer's interval.
        /// </summary>
        private void timerPeriodicOn_Tick(object sender, EventArgs e)
        {
            central_cmd_struct command = new central_cmd_struct(); // dummy
            command.cmd = (byte)SiennaDeviceUtils.GetCmdValue("ON");
            if (!CSiennaDeviceMgr.m_dataRead && !backgroundWorkerCommTest.IsBusy)
            {
                backgroundWorkerCommTest.RunWorkerAsync(command);
            }
            if (!timerPeriodicOff.Enabled)
            {
                timerPeriodicOff.Start();
            }

        }
        #endregion

        /// <summary>
        /// Loads a project from an XML file. If ImportFromXml returns false, nothing on the form
        /// changes. On success, it sets the current project, activates a domain, rebuilds the tree,
        /// loads any blueprint image, and sets the window title and status text.
        /// </summary>
        private void PreloadConfigData(string fileName)
        {
            // this means that we read at least one device from the file
            if (m_DeviceView.m_devMgr.ImportFromXml(fileName))
            {
                m_currentProject = fileName;
                // The result of ActivateDomain only decides whether the active domain is
                // highlighted; the tree is rebuilt either way.
                bool ok = m_DeviceView.m_devMgr.ActivateDomain();
                TreeNode myNode = m_DeviceView.FillTreeView();
                m_rootNode = myNode;
                treeView1.SelectedNode = myNode;
                if (ok)
                {
                    HighlightActiveDomain();
                }
                // The location label is shown in dark red with the root-node text, because the
                // root is now selected.
                toolStripStatusLabelLocation.ForeColor = Color.FromArgb(120, 33, 37);
                toolStripStatusLabelLocation.Text = ResourceHelper.GetRootNodeTxt();
                // need to refresh the display - manually call
                // Force the display
                for (int i = 0; i < (int)treeView1.Nodes.Count; i++)
                {
                    TreeNodeCollection childNodes = treeView1.Nodes[i].Nodes;
                    m_DeviceView.AddNodesRecursive(childNodes);
                }
                // see if there is an associated image
                LoadBlueprintImage();
                // The title is the caption, " Demo:  " or ":  ", and then the project name. When
                // m_currentProject has no dot, GetProjectName returns null, and concatenation
                // treats null as an empty string, giving a title that ends in ":  ".
                if (m_programMode == ProgramMode.DEMO)
                {
                    this.Text = ResourceHelper.GetCaption() + " Demo:  " + GetProjectName(); 
                }
                else
                {
                    this.Text = ResourceHelper.GetCaption() + ":  " + GetProjectName(); 
                }
                toolStripStatusLabelMessages.ForeColor = Color.FromArgb(197, 55, 47);
                // The status text is red: a demo notice in demo mode, otherwise a prompt that a
                // refresh is required.
                if (m_programMode == ProgramMode.DEMO)
                {
                    toolStripStatusLabelMessages.Text = ResourceHelper.GetString("status_demo_version");
                }
                else
                {
                    toolStripStatusLabelMessages.Text = ResourceHelper.GetString("status_refresh_reqd");
                }
            }
        }

        /// <summary>
        /// Asks the user for a network interface. Cancelling the dialog exits the application. OK
        /// creates a new CDeviceView for treeView1 and listView1, and then either loads the demo
        /// file or opens the chosen interface.
        /// </summary>
        private void ShowNetworkInterfaceDialog()
        {
            m_niConnected = false;
            ChooseNetworkInterface networkDialog = new ChooseNetworkInterface();
            if (networkDialog.ShowDialog() == DialogResult.OK)
            {
                m_DeviceView = new CDeviceView(m_sw, treeView1, listView1);
                // Only the exact string "Demo Version" selects demo mode here.
                if (networkDialog.networkDevice.Equals("Demo Version"))
                {
                    m_currentProject = "";
                    m_niConnected = false;
                    m_programMode = ProgramMode.DEMO;
                    CSiennaDeviceMgr.m_programMode = ProgramMode.DEMO;
                    DeviceBlueprint.m_programMode = ProgramMode.DEMO;
                    // The demo file name comes from resources and is resolved against the startup
                    // folder. If the file is missing, demo mode starts with an empty tree.
                    string str = Path.Combine(Application.StartupPath, ResourceHelper.GetString("c_demo_file"));
                    if (File.Exists(str))
                    {
                        PreloadConfigData(str);
                    }
                }
                else
                {
                    // If the interface cannot be opened, the mode falls back to demo with a
                    // warning, but no demo file is loaded here. The Find and Add buttons are
                    // enabled only when the interface opens.
                    m_niConnected = m_DeviceView.m_devMgr.OpenNetworkInterface(networkDialog.networkDevice);
                    m_currentProject = "";
                    m_networkInterface = networkDialog.networkDevice;
                    if (m_niConnected)
                    {
                        m_programMode = ProgramMode.NORMAL;
                        CSiennaDeviceMgr.m_programMode = ProgramMode.NORMAL;
                        DeviceBlueprint.m_programMode = ProgramMode.NORMAL;
                        buttonFindDevices.Enabled = true;
                        buttonFindDevices.ForeColor = SystemColors.ControlText;
                        buttonAddDevices.Enabled = true;
                        buttonAddDevices.ForeColor = SystemColors.ControlText;
                    }
                    else
                    {
                        m_programMode = ProgramMode.DEMO;
                        CSiennaDeviceMgr.m_programMode = ProgramMode.DEMO;
                        DeviceBlueprint.m_programMode = ProgramMode.DEMO;
                        string caption = ResourceHelper.GetCaption();
                        string msg = ResourceHelper.GetString("error_ni_connect");
                        DialogResult result = MessageBox.Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                // The log is hidden after connecting, so UpdateLogScreenMethod drops messages from
                // then on.
                logScreen.Hide();
            }
            else
            {
                // Cancelling the interface choice ends the program.
                Application.Exit();
            }

        }

        /// <summary>
        /// Reconnects to the stored m_networkInterface without showing a dialog, then reloads
        /// m_currentProject. A new CDeviceView is created first, so device data from the previous
        /// view is not carried over.
        /// </summary>
        private void ConnectNetworkInterface()
        {
            m_niConnected = false;
            m_DeviceView = new CDeviceView(m_sw, treeView1, listView1);
            // test to see if this is the DEMO "Device"
            if (!(m_networkInterface.Equals("Demo") || m_networkInterface.Equals("demo")))
            {
                m_niConnected = m_DeviceView.m_devMgr.OpenNetworkInterface(m_networkInterface);
                if (m_niConnected)
                {
                    m_programMode = ProgramMode.NORMAL;
                    CSiennaDeviceMgr.m_programMode = ProgramMode.NORMAL;
                    DeviceBlueprint.m_programMode = ProgramMode.NORMAL;
                    buttonFindDevices.Enabled = true;
                    buttonFindDevices.ForeColor = SystemColors.ControlText;
                    buttonAddDevices.Enabled = true;
                    buttonAddDevices.ForeColor = SystemColors.ControlText;
                }
                else
                {
                    m_programMode = ProgramMode.DEMO;
                    CSiennaDeviceMgr.m_programMode = ProgramMode.DEMO;
                    DeviceBlueprint.m_programMode = ProgramMode.DEMO;
                    string caption = ResourceHelper.GetCaption();
                    string msg = ResourceHelper.GetString("error_ni_connect");
                    DialogResult result1 = MessageBox.Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                // The project is reloaded even when the connection failed and demo mode was set. A
                // relative name is joined to the startup folder with a backslash, so "proj.xml"
                // becomes StartupPath + "\proj.xml".
                if (!string.IsNullOrEmpty(m_currentProject))
                {
                    string str;
                    if (Path.IsPathRooted(m_currentProject))
                    {
                        str = m_currentProject;
                    }
                    else
                    {
                        str = Application.StartupPath + "\\" + m_currentProject;
                    }
                    if (File.Exists(str))
                    {
                        PreloadConfigData(str);
                    }
                }
            }
            else // definitely demo mode
            {
                m_niConnected = false;
                m_programMode = ProgramMode.DEMO;
                CSiennaDeviceMgr.m_programMode = ProgramMode.DEMO;
                DeviceBlueprint.m_programMode = ProgramMode.DEMO;
                string str;
                // In demo mode, an empty project name loads the demo file from resources, a rooted
                // path is used as it is, and any other name is resolved against the startup
                // folder.
                if (string.IsNullOrEmpty(m_currentProject))
                {
                    str = Application.StartupPath + "\\" + ResourceHelper.GetString("c_demo_file");
                }
                else if (Path.IsPathRooted(m_currentProject))
                {
                    str = m_currentProject;
                }
                else
                {
                    str = Application.StartupPath + "\\" + m_currentProject;
                }
                if (File.Exists(str))
                {
                    PreloadConfigData(str);
                }
            }
            logScreen.Hide();
        }

        /// <summary>
        /// Returns the text after the last directory separator when m_currentProject contains a dot
        /// anywhere, and otherwise returns null. On Windows, "C:\p\site.xml" gives "site.xml",
        /// "site.xml" gives "site.xml", "site" gives null, and "C:\a.b\site" gives "site", because
        /// the dot is searched across the whole path.
        /// </summary>
        private string GetProjectName()
        {
            string projectName = null;
            int dotLoc = m_currentProject.LastIndexOf(".");
            if (dotLoc >= 0)
            {
                int backslash = m_currentProject.LastIndexOf(Path.DirectorySeparatorChar);
                if (backslash >= 0)
                {
                    projectName = m_currentProject.Substring(backslash + 1);
                }
                else
                {
                     projectName = m_currentProject;
                }
            }
            return projectName;
        }
    }
}
