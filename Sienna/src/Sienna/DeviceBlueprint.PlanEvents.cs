/*
 * Event handlers for a blueprint form that shows devices as items in two list views. listView1
 * holds devices placed on a floor-plan background image at stored coordinates, and listView2 holds
 * grouped devices that have not been placed. Load and Activated both ask m_DeviceView to fill the
 * two lists and then set the status text. The mode checkbox switches between a placement mode,
 * where items are dragged between the lists, and an operating mode, where clicks on actuators and
 * sensors send commands or open value controls. The mouse handlers share m_cmdSent and
 * m_lastPosition, so that a sensor press sent on MouseDown is followed by one release on MouseUp
 * or MouseLeave.
 */
using System;
using System.Text;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using SIClassLibrary;
using WelsaTro;

namespace Sienna
{
    public partial class DeviceBlueprint : Form
    {
        #region EventHandlers
        /// <summary>
        /// Runs each time the form gains focus, so both lists are filled again to show changes made
        /// in other windows. m_fillErrorShown stops a failing fill from showing the error box on
        /// every reactivation; the box can appear again only after a fill has succeeded.
        /// </summary>
        private void DeviceBlueprint_Activated(object sender, EventArgs e)
        {
            // When not connected, the button is left as it is here rather than disabled.
            if (m_niConnected)
            {
                this.button1.Enabled = true;
                this.button1.ForeColor = SystemColors.ControlText;
            }

            bool result = m_DeviceView.PopulateBlueprint(listView1, listView2);

            // On failure the mode checkbox, label editing and caption are left as they were.
            if (result == false)
            {
                if (!m_fillErrorShown)
                {
                    m_fillErrorShown = true;
                    MessageBox.Show(ResourceHelper.GetString("error_blueprintfill"),
                                    ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                // Clearing the flag lets the next failed fill show its error box again.
                m_fillErrorShown = false;
                if (m_refreshReqd)
                {
                    this.toolStripStatusLabel1.ForeColor = System.Drawing.Color.FromArgb(197, 55, 47);
                    this.toolStripStatusLabel1.Text = ResourceHelper.GetString("status_refresh_reqd"); 
                }
                else
                {
                    this.toolStripStatusLabel1.ForeColor = System.Drawing.Color.Black;
                    // Unlike Load, Activated also puts the status line back to the root text when
                    // no refresh is needed, which clears older warnings.
                    this.toolStripStatusLabel1.Text = ResourceHelper.GetRootNodeTxt();
                }

                this.ModecheckBox.Visible = true;
                this.listView1.LabelEdit = true;
                this.Text = m_name;

                // The demo check runs after the refresh check, so the demo text replaces the
                // refresh warning whenever both apply.
                if (m_programMode == ProgramMode.DEMO)
                {
                    this.toolStripStatusLabel1.ForeColor = System.Drawing.Color.FromArgb(197, 55, 47);
                    this.toolStripStatusLabel1.Text = ResourceHelper.GetString("status_demo_version");
                }
            }
        }

        /// <summary>
        /// First fill of the lists when the form opens. The error box is shown without the
        /// m_fillErrorShown guard, and the status label is only changed for a required refresh or
        /// demo mode.
        /// </summary>
        private void DeviceBlueprint_Load(object sender, EventArgs e)
        {
            if (m_niConnected)
            {
                this.button1.Enabled = true;
                this.button1.ForeColor = SystemColors.ControlText;
            }

            bool result = m_DeviceView.PopulateBlueprint(listView1, listView2);

            if (result == false)
            {
                MessageBox.Show(ResourceHelper.GetString("error_blueprintfill"),
                                ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                if (m_refreshReqd)
                {
                    this.toolStripStatusLabel1.ForeColor = System.Drawing.Color.FromArgb(197, 55, 47);
                    this.toolStripStatusLabel1.Text = ResourceHelper.GetString("status_refresh_reqd"); 
                }

                this.ModecheckBox.Visible = true;
                this.listView1.LabelEdit = true;
                this.Text = m_name;

                if (m_programMode == ProgramMode.DEMO)
                {
                    this.toolStripStatusLabel1.ForeColor = System.Drawing.Color.FromArgb(197, 55, 47);
                    this.toolStripStatusLabel1.Text = ResourceHelper.GetString("status_demo_version");
                }
            }
        }

        #region acitonHandlers
        private void DeviceBlueprint_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling keeps the form open while the background device read runs; the user has
            // to close it again after the read finishes.
            if (this.bckgWorkerUpdateDevices.IsBusy)
            {
                e.Cancel = true;
                MessageBox.Show(ResourceHelper.GetString("error_data_read_active"),
                                ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void ModecheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Checked means placement mode: m_itemDrag lets the ItemDrag handlers start drags, the
            // panel with the unplaced list is shown, and the refresh button is disabled while
            // items are moved.
            if (this.ModecheckBox.CheckState == CheckState.Checked)
            {
                this.m_itemDrag = true;
                this.splitContainer1.Panel1Collapsed = false;
                this.listView2.Visible = true;
                this.button1.Enabled = false;
                this.button1.ForeColor = SystemColors.GrayText;
            }
            else
            {
                this.m_itemDrag = false;
                this.splitContainer1.Panel1Collapsed = true;
                this.listView2.Visible = false;
                // Leaving placement mode re-enables refresh only when connected, matching Load and
                // Activated.
                if (m_niConnected)
                {
                    this.button1.Enabled = true;
                    this.button1.ForeColor = SystemColors.ControlText;
                }
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // A refresh starts only when the static read flag is clear and the worker is idle.
            // Disabling the button before RunWorkerAsync, together with the IsBusy test, keeps a
            // second click from starting the busy worker, which BackgroundWorker would reject with
            // an exception.
            if (CSiennaDeviceMgr.m_dataRead == false && this.bckgWorkerUpdateDevices.IsBusy == false)
            {
                this.toolStripStatusLabel1.ForeColor = System.Drawing.Color.Black;
                this.toolStripStatusLabel1.Text = ResourceHelper.GetString("status_refreshing");
                // The progress bar starts at 0 on each refresh.
                this.toolStripProgressBar1.Value = 0;
                this.toolStripProgressBar1.Visible = true;
                this.toolStripProgressBar1.Enabled = true;
 
                this.button1.Enabled = false;
                this.button1.ForeColor = SystemColors.GrayText;
                this.Cursor = Cursors.WaitCursor;

                this.bckgWorkerUpdateDevices.RunWorkerAsync();
            }
            else
            {
                MessageBox.Show(ResourceHelper.GetString("error_data_read_active"),
                 ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            
        }

        private void listView1_DragDrop(object sender, DragEventArgs e)
        {
            // Handles drops from either list, so an item dragged within the plan and one dragged
            // from listView2 both end up here.
            ListViewItem draggedItem = (ListViewItem)e.Data.GetData(typeof(ListViewItem));

            Point cp = new Point(e.X, e.Y);
            // e.X and e.Y are screen coordinates. Example: a drop at screen (500,300) on a list
            // whose client origin is at screen (100,80) gives (400,220).
            Point targetPoint = listView1.PointToClient(cp);

            if (e.Effect == DragDropEffects.Move)
            {
                // Removing and then adding moves the item from whichever list owns it into
                // listView1. The device's posX and posY get the same point, so the placement is
                // stored with the device and not only with the item.
                draggedItem.Remove();
                listView1.Items.Add(draggedItem);
                draggedItem.Position = targetPoint;
                CSiennaDevice dev = (CSiennaDevice)draggedItem.Tag;
                dev.posX = targetPoint.X;
                dev.posY = targetPoint.Y;
            }
        }

        private void listView1_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts whatever the source allows; drags started in this form only allow Move, so
            // the drop handlers act on them.
            e.Effect = e.AllowedEffect;
        }

        private void listView1_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = e.AllowedEffect;
        }

        private void listView1_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
        {
            // Highlights every item tied to the hovered device. An item matches when group_addr,
            // domain_id_low and both selectors are equal, and either element_addr is equal or the
            // hovered device's element_addr is 0. In that case every element of the group matches.
            // The hovered item always matches itself, and all other items are set back to black.
            CSiennaDevice current = (CSiennaDevice)e.Item.Tag;
            CSiennaDevice tagCurrent;

            for (int j = 0; j < listView1.Items.Count; j++)
            {
                ListViewItem item = listView1.Items[j];
                tagCurrent = (CSiennaDevice)item.Tag;

                if (current.group_addr == tagCurrent.group_addr &&
                    current.domain_id_low == tagCurrent.domain_id_low &&
                    current.nv_selector_hi == tagCurrent.nv_selector_hi &&
                    current.nv_selector_lo == tagCurrent.nv_selector_lo &&
                    (current.element_addr == tagCurrent.element_addr || current.element_addr == 0))
                {
                    item.ForeColor = Color.FromArgb(197, 55, 47);
                }
                else
                {
                    item.ForeColor = Color.Black;
                }
            }
        }

        private void listView1_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // The value controls and the context menu are hidden on every press, so clicking
                // anywhere closes an open slider or trackbar before the new item is handled.
                ListViewItem item = listView1.GetItemAt(e.X, e.Y);
                listView1.ContextMenuStrip = null;
                dimValueSlider.Visible = false;
                labelDimValue.Visible = false;
                tempValueSlider.Visible = false;
                labelTempValue.Visible = false;
                positionTrackBar.Visible = false;
                labelPos.Visible = false;
                if (item != null)
                {
                    item.Selected = true;  // Mono selects the clicked item only after this handler
                    // a left click works the module unless modules are being positioned
                    bool leftClick = (e.Button == MouseButtons.Left && m_itemDrag == false);
                    Rectangle bounds = item.Bounds;
                    // Types are tested in the order actuator, sensor, gateway. Other device types
                    // only get the hidden controls and no context menu.
                    if (item.Tag is CSiennaActuator)
                    {
                        CSiennaActuator actuator = (CSiennaActuator)item.Tag;
                        UpdateActuatorContextMenu(actuator);
                        // The first allowed capability wins: dimming, then position, then
                        // switching. Example: an actuator with both dimValueSet_allowed and
                        // on_allowed gets only the slider.
                        if (leftClick && actuator.dimValueSet_allowed)
                        {
                            ShowDimValueSlider(bounds.X, bounds.Y, actuator);
                            // For a CSiennaAMDU dimmer the current value is read in the
                            // background, and only when connected and no such read is already
                            // running. m_dimmer records which dimmer that read belongs to.
                            if (actuator is CSiennaAMDU && m_niConnected && !bckgWorkerRefreshDimmer.IsBusy)
                            {
                                m_dimmer = (CSiennaAMDU)actuator;
                                bckgWorkerRefreshDimmer.RunWorkerAsync(actuator);
                            }
                        }
                        else if (leftClick && actuator.set_pos_allowed)
                            ShowPositionTrackbar(bounds.X, bounds.Y, actuator);
                        else if (leftClick && actuator.on_allowed)
                            SendSwitchCommand();
                    }
                    else if (item.Tag is CSiennaSensor)
                    {
                        CSiennaSensor sensor = (CSiennaSensor)item.Tag;
                        UpdateSensorContextMenu(sensor);
                        if (leftClick && sensor.tempSet_allowed)
                            ShowTempValueSlider(bounds.X, bounds.Y, sensor);
                        else if (leftClick)
                        {
                            // the release follows in MouseUp or MouseLeave
                            m_lastPosition = e.Location;
                            // true sends the press. m_cmdSent records that a release is still
                            // owed, and m_lastPosition keeps the press point for a release sent on
                            // MouseLeave.
                            m_DeviceView.SendCommand(item, listView1, listView2, true, m_lastPosition);
                            m_cmdSent = true;
                        }
                    }
                    else if (item.Tag is CSiennaGateway)
                        UpdateGatewayContextMenu((CSiennaGateway)item.Tag);
                }
            }
            catch (Exception ex)
            {
                // Any failure while sending is reported with the name of the method that threw.
                MessageBox.Show(ex.TargetSite.Name + "::" + ResourceHelper.GetString("error_sendCmd"),
                                ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void listView1_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                // Uses the selected item, which MouseDown has just selected, because MouseLeave
                // carries no item.
                if (listView1.SelectedItems.Count > 0)
                {
                    ListViewItem item = listView1.SelectedItems[0];
                    if (item != null && m_cmdSent)
                    {
                        // The release goes out at the press position, since the pointer is no
                        // longer over the list. Clearing m_cmdSent stops MouseUp from sending a
                        // second release.
                        m_DeviceView.SendCommand(item, listView1, listView2, false, m_lastPosition);
                        m_cmdSent = false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.TargetSite.Name + "::" + ResourceHelper.GetString("error_sendCmd"),
                                ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void listView1_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (listView1.SelectedItems.Count > 0)
                {
                    ListViewItem item = listView1.SelectedItems[0];
                    // Only a left-button release answers a press, because sensor presses are only
                    // sent on a left click.
                    if (item != null && m_cmdSent && e.Button == MouseButtons.Left)
                    {
                        Point p = e.Location;
                        // The release uses the point where the button came up, not the press
                        // point.
                        m_DeviceView.SendCommand(item, listView1, listView2, false, p);
                        m_cmdSent = false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.TargetSite.Name + "::" + ResourceHelper.GetString("error_sendCmd"),
                                ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void listView1_MouseMove(object sender, MouseEventArgs e)
        {
            ListViewItem current;
            CSiennaDevice currentObject;
            int i;
            ListViewItem currentMouseOver = listView1.GetItemAt(e.X, e.Y);

            // Over empty space every item goes back to black.
            if (currentMouseOver == null)
            {
                for (i = 0; i < listView1.Items.Count; i++)
                {
                    ListViewItem item = listView1.Items[i];
                    item.ForeColor = Color.Black;
                }
            }
            else
            {
                currentObject = (CSiennaDevice)currentMouseOver.Tag;

                // Over an item, matching items are coloured with the same rule as the hover
                // handler. Items that do not match are not reset here, so earlier highlights stay
                // until the pointer moves over empty space or the hover handler runs.
                for (i = 0; i < listView1.Items.Count; i++)
                {
                    current = listView1.Items[i];
                    CSiennaDevice sd = (CSiennaDevice)current.Tag;

                    if (currentObject.group_addr == sd.group_addr &&
                        currentObject.domain_id_low == sd.domain_id_low &&
                        currentObject.nv_selector_hi == sd.nv_selector_hi &&
                        currentObject.nv_selector_lo == sd.nv_selector_lo &&
                        (currentObject.element_addr == sd.element_addr || currentObject.element_addr == 0))
                    {
                        current.ForeColor = Color.FromArgb(197, 55, 47);
                    }
                }
            }
        }

        private void listView1_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Selecting an item colours all matching items with the same rule as the hover
            // handler.
            if (e.IsSelected)
            {
                CSiennaDevice currentObject = (CSiennaDevice)e.Item.Tag;

                CSiennaDevice tagObject;

                for (int j = 0; j < listView1.Items.Count; j++)
                {
                    ListViewItem item = listView1.Items[j];
                    tagObject = (CSiennaDevice)item.Tag;

                    if (currentObject.group_addr == tagObject.group_addr &&
                        currentObject.domain_id_low == tagObject.domain_id_low &&
                        currentObject.nv_selector_hi == tagObject.nv_selector_hi &&
                        currentObject.nv_selector_lo == tagObject.nv_selector_lo &&
                        (currentObject.element_addr == tagObject.element_addr || currentObject.element_addr == 0))
                    {
                        item.ForeColor = Color.FromArgb(197, 55, 47);
                    }
                }
            }
            else
            {
                // Deselecting turns only the deselected item black; other items coloured for it
                // stay coloured.
                e.Item.ForeColor = Color.Black;
            }
            
        }

        private void listView1_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {	
	        //Get the item being edited, and 
	        //set its text to the new label.
            if (listView1.SelectedItems.Count > 0)
            {
    	        ListViewItem item = listView1.SelectedItems[0];
    	        string newlabel;
	        
                //If the user cancels the editing, the label will be null.
 	            //Otherwise, it will curently contain the string the user entered.
    	        newlabel = e.Label;
                // Edits are possible because Load and Activated turn on LabelEdit.
                if (newlabel != null)
                {
                    newlabel = newlabel.TrimEnd('\r', '\n');  // Mono's label editor hands over the Return
                    // Example: "Hall\r\n" becomes "Hall" and is stored, while a bare "\n" becomes
                    // empty and the edit is cancelled, so the old text stays.
                    if (newlabel.Length > 0)
                    {
                        // The new text goes into the device's device_label, and RefreshDisplay
                        // brings the other views in line with it.
                        CLonDevice dev = (CLonDevice)(CSiennaDevice)item.Tag;
                        dev.device_label = newlabel;
                        m_DeviceView.RefreshDisplay();
                    }
                    else
                    {
                        e.CancelEdit = true;
                    }
                }
            }
        }

        private void listView1_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Drags start only with the left button and only in placement mode.
            if (e.Button == MouseButtons.Left && m_itemDrag == true)
            {
                DoDragDrop(e.Item, DragDropEffects.Move);
            }
        }

        private void listView2_DragDrop(object sender, DragEventArgs e)
        {
            ListViewItem draggedItem = (ListViewItem)e.Data.GetData(typeof(ListViewItem));

            if (e.Effect == DragDropEffects.Move)
            {
                draggedItem.Remove();
                CSiennaDevice dev;
                // The second subitem holds the group name, which is used as the key to put the
                // item back into its group.
                string grpName = draggedItem.SubItems[1].Text;
                draggedItem.Group = listView2.Groups[grpName];        // set group to old one
                dev = (CSiennaDevice)draggedItem.Tag;
                // A device sent back to the unplaced list loses its plan coordinates, which are
                // reset to 0,0.
                dev.posX = 0;
                dev.posY = 0;
                listView2.Items.Add(draggedItem);
                // The group is set before the item is added, and SetGroups then applies the
                // grouping to the whole list again.
                m_DeviceView.SetGroups(listView2);
            }
        }

        private void listView2_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.AllowedEffect;
        }

        private void listView2_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (e.Button == MouseButtons.Left && m_itemDrag == true)
            {
                // A device whose domain is not active cannot be dragged out of the unplaced list,
                // except in demo mode.
                if (((CSiennaDevice)((ListViewItem)e.Item).Tag).domainIsActive == false
                    && m_programMode != ProgramMode.DEMO)
                {
                    MessageBox.Show(ResourceHelper.GetString("status_device_domain_inactive"),
                                ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    DoDragDrop(e.Item, DragDropEffects.Move);
                }
            }
        }
        #endregion //acitonHandlers

        #region MenuItemHandlers

        private void neuToolStripMenuItem_Click (object sender, System.EventArgs e)
        {
            Exception ex = null;

            try
            {
                openFileDialog1.InitialDirectory = Directory.GetCurrentDirectory();
                openFileDialog1.Title = ResourceHelper.GetString("c_import_blueprint");
                openFileDialog1.Filter = "JPEG files (*.jpg)|*.jpg|" + "BMP files (*.bmp)|*.bmp|" + "TIFF files (*.tiff)|" + "*.tiff|" + "PNG files (*.png)|*.png|" + "GIF files (*.gif)|*.gif";

                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // The view's image and path are cleared before anything is read, so a failure
                    // later in the import leaves the view with no custom image.
                    m_DeviceView.m_blueprintImage = null;
                    m_DeviceView.m_imageFile = "";

                    string fileName = openFileDialog1.FileName;
                    string appDataFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    // The copy lives in a per-user folder under the application data path, made
                    // from the company and product names.
                    appDataFolder = Path.Combine(appDataFolder, Application.CompanyName, Application.ProductName);

                    if (!Directory.Exists(appDataFolder))
                    {
                        Directory.CreateDirectory(appDataFolder);
                    }

                    int ctr = 0;
                    string targetName;

                    // Finds the first unused name. Example: if tmpImage0.jpg and tmpImage1.jpg
                    // exist, the copy becomes tmpImage2.jpg. The .jpg extension is used whatever
                    // the source format.
                    while (true)
                    {
                        targetName = Path.Combine(appDataFolder, @"tmpImage" + Convert.ToString(ctr) + @".jpg");
                        if (!File.Exists(targetName))
                        {
                            break;
                        }
                        ctr++;
                    }

                    File.Copy(fileName, targetName, true);

                    // This image is loaded only to read its size.
                    Image tmpimg = Image.FromFile(targetName);
                    float width = (float)tmpimg.Width;
                    float height = (float)tmpimg.Height;
                    Rectangle resApp = Screen.PrimaryScreen.WorkingArea;
                    // Both tolerances are 0, so the check asks for exactly the size of the working
                    // area. Example: a 1920x1080 image on a 1920x1040 working area shows the
                    // message.
                    float delta1 = (resApp.Width * 0f);
                    float delta2 = (resApp.Height * 0f);

                    bool blocked1 = false;
                    bool blocked2 = false;
                    if (width > ((float)resApp.Width + delta1) || width <
                        ((float)resApp.Width - delta1))
                        blocked1 = true;

                    if (height > ((float)resApp.Height + delta2) || height <
                        ((float)resApp.Height - delta2))
                        blocked2 = true;
 
                    // The size message is only a notice; the image is loaded as the background
                    // either way.
                    if (blocked1 || blocked2)
                    {
                        MessageBox.Show(ResourceHelper.GetString("error_wrong_image_size"),
                                         ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    listView1.BackgroundImage = Image.FromFile(targetName);

                 
                    m_DeviceView.m_blueprintImage = listView1.BackgroundImage;
                    // The view stores the path the user picked, not the copy in the data folder.
                    m_DeviceView.m_imageFile = fileName;

                    // The caption is the text between the last separator and the last dot.
                    // Example: C:\plans\floor1.jpg gives "floor1", and m_name keeps it for
                    // Activated and Load.
                    int start = fileName.LastIndexOf(Path.DirectorySeparatorChar);
                    int ende = fileName.LastIndexOf(".");
                    if (start >= 0)
                    {
                        this.Text = fileName.Substring(start + 1, ende - start - 1);
                        m_name = Text;
                    }
                    else
                    {
                        this.Text = fileName.Substring(0, ende - 1);
                        m_name = Text;
                    }

                }
            }

            catch (Exception ex1)
            {
                ex = ex1;
                MessageBox.Show(ex.Message, ResourceHelper.GetCaption(),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void standardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Exception ex = null;

            try
            {
                // Puts back the built-in blueprint image. The view's image and path are cleared,
                // so only this form shows the built-in picture, and the caption goes back to the
                // default text.
                listView1.BackgroundImage = (Image)ResourceHelper.GetBlueprintImage();
                m_DeviceView.m_blueprintImage = null;
                m_DeviceView.m_imageFile = "";
                m_name = ResourceHelper.GetString("txt_blueprint_caption");
                Text = ResourceHelper.GetString("txt_blueprint_caption");
            }
            catch (Exception ex1)
            {
                ex = ex1;
                MessageBox.Show(ex.TargetSite.Name, ResourceHelper.GetCaption(),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Prints a capture of the whole primary screen, not just this form, on one landscape
            // page.
            PrintDocument printDoc = new PrintDocument();
            PrintDialog printPopUp = new PrintDialog();
            printPopUp.Document = printDoc;
            
            if (printPopUp.ShowDialog() == DialogResult.OK)
            {
                printDoc.DocumentName = ResourceHelper.GetString("txt_doc_name");                
                printDoc.DefaultPageSettings.Landscape = true;
                // Margins are in hundredths of an inch, so 50 means half an inch on each side.
                Margins currMargins = new Margins(50, 50, 50, 50);
                printDoc.DefaultPageSettings.Margins = currMargins;

                // SendWait waits until the key has been handled, so the clipboard is read after
                // PrtSc has put the screen shot there.
                SendKeys.SendWait("{PRTSC}");
                IDataObject clipboard = Clipboard.GetDataObject();
                // m_memImage is shared with PrintAPage, so it has to be set before Print is
                // called.
                m_memImage = (clipboard != null) ? (Bitmap)clipboard.GetData("Bitmap") : null;
                if (m_memImage == null)
                {
                    // no screen shot on the clipboard (Mono): take the screen as PrtSc would
                    Rectangle screen = Screen.PrimaryScreen.Bounds;
                    m_memImage = new Bitmap(screen.Width, screen.Height);
                    using (Graphics g = Graphics.FromImage(m_memImage))
                        g.CopyFromScreen(screen.Location, Point.Empty, screen.Size);
                }

                printDoc.PrintPage += new PrintPageEventHandler(PrintAPage);
                printDoc.Print();
            }
        }

        private void PrintAPage(object sender, PrintPageEventArgs e)
        {
            if (m_memImage != null)
            {
                Rectangle currentBounds = e.MarginBounds;

                // The image starts at the top-left of the margin area, and each side is limited to
                // the margin size. DrawImage stretches the image to fill that rectangle. Example:
                // a 1920x1080 capture in a 1000x750 margin area is drawn at 1000x750, scaled on
                // each axis separately.
                Rectangle imageBounds = new Rectangle((int)currentBounds.X,
                (int)currentBounds.Y,
                (int)Math.Min(m_memImage.Width, (int)currentBounds.Width),
                (int)Math.Min(m_memImage.Height, (int)currentBounds.Height));

 
                e.Graphics.DrawImage (m_memImage, imageBounds);
            }
        }

        private void schließenToolStripMenuItem_Click (object sender, EventArgs e)
	    {
		    // Closing still goes through FormClosing, which cancels it while a device read is
		    // running.
		    Close();
	    }

        private void umbenennenToolStripMenuItem_Click (object sender, EventArgs e)
	    {
		    if (listView1.SelectedItems.Count > 0)
		    {
			    // Opens the in-place editor; the result is handled by listView1_AfterLabelEdit.
			    listView1.SelectedItems[0].BeginEdit();
		    }
	    }

        private void löschenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Deletion is refused while the static read flag shows a device read in progress.
            if (CSiennaDeviceMgr.m_dataRead == false)
            {

                ListViewItem item = listView1.SelectedItems[0];
                DialogResult result;

                // The confirmation text comes from the view and depends on the selected device.
                result = MessageBox.Show(m_DeviceView.GetDeleteMsgTxt(item.Tag),
                                         ResourceHelper.GetString("c_verify_delete_caption"),
                                         MessageBoxButtons.YesNo, MessageBoxIcon.Error);

                if (result == DialogResult.Yes)
                {
                    // The item is removed from the list, then the device from the view, and then
                    // both lists are filled again.
                    item.Remove();
                    m_DeviceView.RemoveDevice(item.Tag, true);
                    m_DeviceView.PopulateBlueprint(listView1, listView2); // nach dem Loeschen aktualisieren
                    // After the delete, the static flag tells whether any domain is still active,
                    // and the label shows when none is.
                    if (CSiennaDeviceMgr.m_domainActivated == false)
                    {
                        this.labelActiveDomain.Text = ResourceHelper.GetString("c_no_active_domain"); 
                    }
                        
                }
            }
            else
            {
                MessageBox.Show(ResourceHelper.GetString("error_data_read_active"),
                                 ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void eigenschaftenToolStripMenuItem_Click(object sender, EventArgs e)
	    {
            Exception ex = null;
            try
            {
		        Devicedetails dlg = new Devicedetails();
                ListViewItem item = listView1.SelectedItems[0];

		        CSiennaDevice obj = (CSiennaDevice)item.Tag;

                // The dialog picture is taken from imageList32 by the device's image_id.
                dlg.Picture = imageList32.Images[((CLonDevice)obj).image_id];
                FillDeviceDetails(dlg, m_DeviceView, obj);
 
		        // On OK the edited label goes to both the list item and the device; RefreshDisplay
		        // brings the other views in line.
		        if (dlg.ShowDialog() == DialogResult.OK)
		        {
			        item.Text = dlg.Label;
			        ((CLonDevice)obj).device_label = dlg.Label;
                    m_DeviceView.RefreshDisplay();
		        }
            }
            catch (Exception ex1)
            {
                ex = ex1;
                MessageBox.Show(ex.TargetSite.Name + "::" + ResourceHelper.GetString("error_display"), ResourceHelper.GetCaption(),
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
	    }

        // fills the properties dialog of a module (also used by the main window)
        internal static void FillDeviceDetails(Devicedetails dlg, CDeviceView devView, CSiennaDevice obj)
        {
            // Each dialog field already holds its caption text, and the device value is appended
            // after a space.
            String typeName = obj.GetType().Name;
            dlg.Label = ((CLonDevice)obj).device_label;
            dlg.LabelEdit = true;

            string s = dlg.Type;
            dlg.Type = s + " " + ((CLonDevice)obj).device_name;
            s = dlg.State;
            dlg.State = s + " " + obj.GetDeviceStatus();
            dlg.DisplayChannelVis = devView.DisplayChannelVis(obj);

            // ChannelData's static fields are set only for devices whose channel display is
            // visible; otherwise they keep what an earlier call left there.
            if (devView.DisplayChannelVis(obj) == true)
            {
                ChannelData.m_channels = devView.m_devMgr.GetGatewayChannels(obj);
                ChannelData.m_max_gateway_channels = SiennaDeviceUtils.GetMaxGatewayChannels(typeName);
            }

            dlg.NonStdPropertyVis = devView.NonStdPropertyVis(obj);
            dlg.NonStdProperty = devView.GetNonStdProperty(obj);

            s = dlg.NeuronId;
            dlg.NeuronId = s + " " + devView.GetNeuronId((CLonDevice)obj);

            // The domain id reads nv_selector_hi.domain_id_low.nv_selector_lo. Example: 1, 2 and 3
            // give "1.2.3".
            s = dlg.DomainId;
            s = s + " " + Convert.ToString(obj.nv_selector_hi);
            s = s + "." + Convert.ToString(obj.domain_id_low);
            dlg.DomainId = s + "." + Convert.ToString(obj.nv_selector_lo);

            s = dlg.GroupId;
            // The gateway group address shows the gateway text; any other group_addr is used as an
            // index into AppUtils.GrpNameArray.
            if (obj.group_addr == SiennaDeviceUtils.GetGatewayGAddr())
            {
                dlg.GroupId = s + " " + ResourceHelper.GetString("c_gateway_devices");
            }
            else
            {
                dlg.GroupId = s + " " + AppUtils.GrpNameArray[obj.group_addr];
            }

            s = dlg.ElementId;
            // The RF and serial gateway element addresses show their names; any other element_addr
            // is shown as a number.
            if (obj.element_addr == SiennaDeviceUtils.GetRFGatewayEAddr())
            {
                dlg.ElementId = s + " " + ResourceHelper.GetString("c_RF_gateways");
            }
            else if (obj.element_addr == SiennaDeviceUtils.GetSerialGatewayEAddr())
            {
                dlg.ElementId = s + " " + ResourceHelper.GetString("c_SERIAL_gateways");
            }
            else
            {
                dlg.ElementId = s + " " + Convert.ToString(obj.element_addr);
            }
            
            s = dlg.SWTypeNum;
            dlg.SWTypeNum = s + " " + Convert.ToString(obj.sw_type);

            s = dlg.SWVersNum;
            dlg.SWVersNum = s + " " + devView.GetSWVersion(obj);

            s = dlg.HWVersNum;
            dlg.HWVersNum = s + " " + Convert.ToString(obj.hw_ver);

            s = dlg.HWTypeNum;
            dlg.HWTypeNum = s + " " + obj.GetHwType();
        }

        private void resetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A hard reset is sent only when connected and only after the user confirms it.
            if (m_niConnected == true)
            {
                CSiennaDevice device = (CSiennaDevice)listView1.SelectedItems[0].Tag;

                DialogResult result = MessageBox.Show(ResourceHelper.GetString("c_verify_reset"),
                                        ResourceHelper.GetString("c_verify_reset_caption"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    m_DeviceView.m_devMgr.HardResetDevice(device);
                    this.toolStripStatusLabel1.ForeColor = System.Drawing.Color.Black;
                    this.toolStripStatusLabel1.Text = ResourceHelper.GetString("status_cmd_complete");
                }
            }
            else
            {
                // Without a connection, demo mode gets a notice and any other mode gets a
                // connection error.
                if (m_programMode == ProgramMode.DEMO)
                {
                    MessageBox.Show(ResourceHelper.GetString("status_demo_mode"), ResourceHelper.GetCaption(), 
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(ResourceHelper.GetString("status_ni_error"), ResourceHelper.GetCaption(), 
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    #endregion //MenuItemHandlers


}
#endregion //EventHandlers
}
