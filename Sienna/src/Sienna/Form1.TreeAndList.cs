/*
 * Wires the project tree, the device list, the toolbar buttons and the item context menus to the
 * device view. A mouse down in either control records where the click happened, hides the value
 * sliders and picks a context menu from the clicked object's type. Menu commands then find their
 * node through GetMenuNode. Renaming, deleting and activating a list entry all update the model
 * first and then ask m_DeviceView to rebuild the tree or list. Find and add run on background
 * workers that are allowed to start only while no data read or other device worker is active.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WelsaTro;

namespace Sienna
{
    public partial class Form1 : Form
    {
        #region tree and list

        /// <summary>
        /// Only nodes without a parent are locked; every other node may be renamed in place.
        /// </summary>
        private void treeView1_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // the root label is the element name of the project file
            e.CancelEdit = (e.Node.Parent == null);
        }

        /// <summary>
        /// Label is null when editing ends without a change, so nothing happens then. An empty
        /// label cancels the edit, and the tree shows the old text again.
        /// </summary>
        private void treeView1_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (e.Label != null)
            {
                if (e.Label.Length > 0)
                    RenameNode(e.Node, e.Label);
                else
                    e.CancelEdit = true;
            }
        }

        /// <summary>
        /// The separator is appended so that only real descendants match. Collapsing "Root\Dom1"
        /// moves a selection of "Root\Dom1\Grp" up to Dom1, but leaves "Root\Dom10" and Dom1 itself
        /// alone.
        /// </summary>
        private void treeView1_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            // the selection moves up to the collapsed node, the list follows it
            if (treeView1.SelectedNode != null && treeView1.SelectedNode.FullPath.StartsWith(e.Node.FullPath + treeView1.PathSeparator))
            {
                treeView1.SelectedNode = e.Node;
                m_DeviceView.FillListView(e.Node);
            }
        }

        private void treeView1_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // replaces the <dummy> child by the node's children
            m_DeviceView.RefreshTreeView(e.Node);
        }

        /// <summary>
        /// The node is selected first, so GetMenuNode and later menu commands refer to it; the
        /// children are refreshed before the list is filled from them.
        /// </summary>
        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            treeView1.SelectedNode = e.Node;
            m_DeviceView.RefreshTreeView(e.Node);
            m_DeviceView.FillListView(e.Node);
        }

        /// <summary>
        /// Runs before the click. Clearing the menu means a click on empty space opens none, and a
        /// click on a node sets the menu before the control opens it.
        /// </summary>
        private void treeView1_MouseDown(object sender, MouseEventArgs e)
        {
            TreeNode node = treeView1.GetNodeAt(e.X, e.Y);
            m_listViewClick = false;
            treeView1.ContextMenuStrip = null;
            HideValueSliders();
            if (node != null)
            {
                UpdateContextMenu(node.Tag, false);
            }
        }

        /// <summary>
        /// e.Item is the index of the edited item. "Küche\r\n" is stored as "Küche", and a label of
        /// only "\r" becomes empty, so the edit is cancelled.
        /// </summary>
        private void listView1_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            if (e.Label != null)
            {
                string label = e.Label.TrimEnd('\r', '\n');  // Mono's label editor hands over the Return
                if (label.Length > 0)
                    RenameNode((TreeNode)listView1.Items[e.Item].Tag, label);
                else
                    e.CancelEdit = true;
            }
        }

        /// <summary>
        /// Assumes one selected item; a leaf module does nothing. Expand raises BeforeExpand, which
        /// refreshes the children before the list is filled.
        /// </summary>
        private void listView1_ItemActivate(object sender, EventArgs e)
        {
            // opens a domain, group or device set like a click on its tree node
            TreeNode node = (TreeNode)listView1.SelectedItems[0].Tag;
            if (node.Nodes.Count > 0)
            {
                treeView1.SelectedNode = node;
                node.Expand();
                m_DeviceView.FillListView(node);
            }
        }

        /// <summary>
        /// Items are matched by neuron id. When the hovered item is not a CLonDevice, current is
        /// null and every item turns black.
        /// </summary>
        private void listView1_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
        {
            // all channels of the module under the mouse are shown in red
            CLonDevice current = ((TreeNode)e.Item.Tag).Tag as CLonDevice;
            foreach (ListViewItem item in listView1.Items)
            {
                CLonDevice device = ((TreeNode)item.Tag).Tag as CLonDevice;
                item.ForeColor = (current != null && device != null && device.nid.Equals(current.nid)) ? Color.FromArgb(197, 55, 47) : Color.Black;
            }
        }

        /// <summary>
        /// The list counterpart of treeView1_MouseDown; here m_listViewClick becomes true, so menu
        /// commands act on the selected list item.
        /// </summary>
        private void listView1_MouseDown(object sender, MouseEventArgs e)
        {
            ListViewItem item = listView1.GetItemAt(e.X, e.Y);
            m_listViewClick = true;
            listView1.ContextMenuStrip = null;
            HideValueSliders();
            if (item != null)
            {
                UpdateContextMenu(((TreeNode)item.Tag).Tag, true);
            }
        }

        /// <summary>
        /// Removes the red highlight that listView1_ItemMouseHover leaves on the module's channels.
        /// </summary>
        private void listView1_MouseLeave(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listView1.Items)
            {
                item.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// The checks run in order, so an actuator that allows both a dim value and a position gets
        /// only the dim slider. Only the left button counts.
        /// </summary>
        private void listView1_MouseUp(object sender, MouseEventArgs e)
        {
            // a click on a dimmer, shutter or thermostat shows its slider
            ListViewItem item = listView1.GetItemAt(e.X, e.Y);
            if (item != null && e.Button == MouseButtons.Left)
            {
                object device = ((TreeNode)item.Tag).Tag;
                if (device is CSiennaActuator && ((CSiennaActuator)device).dimValueSet_allowed)
                {
                    ShowDimValueSlider(item.Bounds.X, item.Bounds.Y, (CSiennaActuator)device);
                    // Only a CSiennaAMDU is refreshed from the bus, and a click while the worker
                    // is still busy shows the slider without a refresh.
                    if (device is CSiennaAMDU && m_niConnected && !bckgWorkerRefreshDimmer.IsBusy)
                    {
                        m_dimmer = (CSiennaAMDU)device;
                        bckgWorkerRefreshDimmer.RunWorkerAsync(device);
                    }
                }
                else if (device is CSiennaActuator && ((CSiennaActuator)device).set_pos_allowed)
                {
                    ShowPositionTrackbar(item.Bounds.X, item.Bounds.Y, (CSiennaActuator)device);
                }
                else if (device is CSiennaSensor && ((CSiennaSensor)device).tempSet_allowed)
                {
                    ShowTempValueSlider(item.Bounds.X, item.Bounds.Y, (CSiennaSensor)device);
                }
            }
        }

        /// <summary>
        /// Hides all three sliders and their labels, whichever is showing.
        /// </summary>
        private void HideValueSliders()
        {
            dimValueSlider.Visible = false;
            labelDimValue.Visible = false;
            tempValueSlider.Visible = false;
            labelTempValue.Visible = false;
            positiontrackBar.Visible = false;
            labelPosition.Visible = false;
        }

        // chooses the context menu of a tree node or list item by what it stands for
        private void UpdateContextMenu(object nodeTag, bool lView)
        {
            if (nodeTag is CSiennaNode)
            {
                CSiennaNode siennaNode = (CSiennaNode)nodeTag;
                if (siennaNode.m_nodeType.Equals("Domain"))
                    UpdateDomainContextMenu(siennaNode, lView);
                else if (siennaNode.m_nodeType.Equals("Group"))
                    UpdateGroupContextMenu(siennaNode, lView);
                else if (siennaNode.m_nodeType.Equals("DevGroup"))
                    UpdateDevGroupContextMenu(siennaNode, lView);
            }
            else if (nodeTag.GetType().Name.Equals("CLonDevice"))
            {
                if (lView)
                    listView1.ContextMenuStrip = DevcontextMenuStrip;
                else
                    treeView1.ContextMenuStrip = DevcontextMenuStrip;
            }
            else if (lView && nodeTag is CSiennaActuator)
                UpdateActuatorContextMenu((CSiennaActuator)nodeTag);
            else if (lView && nodeTag is CSiennaSensor)
                UpdateSensorContextMenu((CSiennaSensor)nodeTag);
            else if (lView && nodeTag is CSiennaGateway)
                UpdateGatewayContextMenu((CSiennaGateway)nodeTag);
        }

        // the node a context menu was opened on, in the list or in the tree
        private TreeNode GetMenuNode()
        {
            if (m_listViewClick)
                return (TreeNode)listView1.SelectedItems[0].Tag;
            return treeView1.SelectedNode;
        }

        // domains, groups and device sets keep their names in the name arrays, modules in their label
        private void RenameNode(TreeNode node, string label)
        {
            if (node.Tag is CSiennaNode)
            {
                ((CSiennaNode)node.Tag).nodeLabel = label;
                m_DeviceView.m_devMgr.UpdateNameArrays((CSiennaNode)node.Tag);
            }
            else
            {
                ((CLonDevice)node.Tag).device_label = label;
            }
            node.Text = label;
            m_DeviceView.RefreshListView(treeView1.SelectedNode);
        }

        /// <summary>
        /// Compares against the localized text, so the flag is set only when exactly that message
        /// is shown.
        /// </summary>
        private void toolStripStatusLabelMessages_TextChanged(object sender, EventArgs e)
        {
            // an open blueprint window shows the same request for a refresh
            if (OwnedForms.Length > 0 && toolStripStatusLabelMessages.Text.Equals(ResourceHelper.GetString("status_refresh_reqd")))
            {
                m_viewBlueprint.refreshReqd = true;
            }
        }

        #endregion

        #region buttons

        private void buttonInsertModule_Click(object sender, EventArgs e)
        {
            // while on, a service pin message inserts its module; a second click ends it
            m_insertModule = !m_insertModule;
            buttonInsertModule.ForeColor = m_insertModule ? Color.FromArgb(197, 55, 47) : SystemColors.ControlText;
        }

        /// <summary>
        /// MessageBox.Show blocks here while messages keep flowing, so the flag is true only while
        /// the box is open. OK and Cancel both clear it.
        /// </summary>
        private void buttonActivate_Click(object sender, EventArgs e)
        {
            // secure activation without a chosen domain: the domain of the first module to answer becomes active
            m_domainActivate = true;
            m_domainNode = null;
            MessageBox.Show(ResourceHelper.GetString("c_trigger_hello"), ResourceHelper.GetCaption(), MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
            m_domainActivate = false;
        }

        private void buttonAddDevices_Click(object sender, EventArgs e)
        {
            StartDeviceWorker(bckgWorkerAddDevices);
        }

        private void buttonFindDevices_Click(object sender, EventArgs e)
        {
            StartDeviceWorker(bckgWorkerFindDevices);
        }

        // the completion handlers of both workers enable the buttons again
        private void StartDeviceWorker(BackgroundWorker worker)
        {
            if (!CSiennaDeviceMgr.m_dataRead && !CSiennaDeviceMgr.m_gateway_refresh_active && !bckgWorkerUpdateDevices.IsBusy
                && !bckgWorkerFindDevices.IsBusy && !bckgWorkerAddDevices.IsBusy)
            {
                foreach (Button button in new Button[] { buttonFindDevices, buttonAddDevices, buttonUpdateDevices, buttonInsertModule, buttonActivate })
                {
                    button.Enabled = false;
                    button.ForeColor = SystemColors.GrayText;
                }
                Cursor = Cursors.WaitCursor;
                worker.RunWorkerAsync();
            }
            else
            {
                MessageBox.Show(ResourceHelper.GetString("error_data_read_active"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion

        #region context menu items

        /// <summary>
        /// Nothing is deleted during a data read. After RemoveDevice, a parent that is no longer in
        /// any TreeView has TreeView null, so the root is selected instead.
        /// </summary>
        private void löschenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CSiennaDeviceMgr.m_dataRead == false)
            {
                TreeNode node = GetMenuNode();
                DialogResult result = MessageBox.Show(m_DeviceView.GetDeleteMsgTxt(node.Tag),
                                         ResourceHelper.GetString("c_verify_delete_caption"),
                                         MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                if (result == DialogResult.Yes)
                {
                    // the list goes on with the parent node, or with the root when the parent went with the module
                    TreeNode parent = node.Parent;
                    m_DeviceView.RemoveDevice(node.Tag, false);
                    m_DeviceView.RefreshTreeView(m_rootNode);
                    treeView1.SelectedNode = (parent.TreeView != null) ? parent : m_rootNode;
                    UpdateDisplayMethod();
                }
            }
            else
            {
                MessageBox.Show(ResourceHelper.GetString("error_data_read_active"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// BeginEdit leads to the AfterLabelEdit handlers above, which do the actual rename.
        /// </summary>
        private void umbenennenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_listViewClick)
                listView1.SelectedItems[0].BeginEdit();
            else
                treeView1.SelectedNode.BeginEdit();
        }

        private void umbenennen1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            umbenennenToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Takes the device from the selected list item rather than from GetMenuNode. Without a
        /// connection it tells demo mode apart from a network error.
        /// </summary>
        private void resetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_niConnected)
            {
                CSiennaDevice device = (CSiennaDevice)((TreeNode)listView1.SelectedItems[0].Tag).Tag;
                DialogResult result = MessageBox.Show(ResourceHelper.GetString("c_verify_reset"),
                                        ResourceHelper.GetString("c_verify_reset_caption"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    m_DeviceView.m_devMgr.HardResetDevice(device);
                    toolStripStatusLabelMessages.ForeColor = Color.Black;
                    toolStripStatusLabelMessages.Text = ResourceHelper.GetString("status_cmd_complete");
                }
            }
            else
            {
                if (m_programMode == ProgramMode.DEMO)
                    MessageBox.Show(ResourceHelper.GetString("status_demo_mode"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageBox.Show(ResourceHelper.GetString("status_ni_error"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void eigenschaftenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowDeviceDetails();
        }

        private void nidToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowDeviceDetails();
        }

        // properties of a module as the blueprint shows them; a LON node of another system shows only its name, type and neuron id
        private void ShowDeviceDetails()
        {
            try
            {
                Devicedetails dlg = new Devicedetails();
                TreeNode node = GetMenuNode();
                CLonDevice lonDevice = (CLonDevice)node.Tag;
                CSiennaDevice obj = node.Tag as CSiennaDevice;

                if (obj != null)
                {
                    DeviceBlueprint.FillDeviceDetails(dlg, m_DeviceView, obj);
                }
                else
                {
                    dlg.Label = lonDevice.device_label;
                    dlg.LabelEdit = true;
                    dlg.Type += " " + lonDevice.device_name;
                    dlg.NeuronId += " " + m_DeviceView.GetNeuronId(lonDevice);
                }
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    RenameNode(node, dlg.Label);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.TargetSite.Name + "::" + ResourceHelper.GetString("error_display"), ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        /// <summary>
        /// F5 is ignored while the update button is disabled, which StartDeviceWorker does during a
        /// find or add run.
        /// </summary>
        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
                hilfeToolStripMenuItem_Click(sender, e);
            else if (e.KeyCode == Keys.F5 && buttonUpdateDevices.Enabled)
                buttonUpdateDevices_Click(sender, e);
        }
    }
}
