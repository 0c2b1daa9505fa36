/*
 * Event handlers that turn the main form's menu clicks, slider and button mouse events, and
 * background-worker callbacks into calls on m_DeviceView.m_devMgr. Most handlers get their device
 * the same way: the selected list view item's Tag is a TreeNode, and that node's Tag is the device
 * object. After a successful command, the handlers redraw the tree and list views from the node's
 * parent. The connection flag m_niConnected and m_programMode decide whether the dimmer and
 * communication-test dialogs open at all. The worker handlers rebuild the device tree and list
 * once a device search finishes, then re-enable the search buttons.
 */
using Microsoft.Win32;
using WelsaTro;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

namespace Sienna
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		///<summary>
		///Handles the Details component's menu selection by displaying the Dimmer Settings form
		///and passing the current state values as arguments
		///</summary>
		private void dimmerSettingsToolStripMenuItem_Click(
			Object sender,
			EventArgs e)
		{
			// Any exception, including the one from SelectedItems[0] when nothing is selected, is
			// caught below and shown as the name of the method that threw plus a generic
			// send-command error.
			try
			{
				// The dialog opens only while connected; otherwise a demo-mode notice or a
				// connection error box is shown and nothing is sent.
				if (m_niConnected)
				{
					DimmerSettings dimmerDlg = new DimmerSettings();
					int swSwitch;
					// The list item's Tag holds a TreeNode, and that node's Tag holds the device;
					// both casts throw if the selection holds anything else.
					CSiennaDevice node = (CSiennaDevice)((TreeNode)listView1.SelectedItems[0].Tag).Tag;
					// Matches the exact runtime class name, so subclasses of CSiennaAMDRU and all
					// other dimmer types fall through and no dialog is shown.
					if (node.GetType().Name.Equals("CSiennaAMDRU"))
					{
						int dimSpeed = ((CSiennaAMDRU)node).dimSpeed;
						int dimSpeedFactor = ((CSiennaAMDRU)node).dimSpeedFactor;
						int dimCurve = ((CSiennaAMDRU)node).dimCurve;
						swSwitch = ((CSiennaAMDRU)node).sw_switch;
						int minDimLimit = ((CSiennaAMDRU)node).minDimLimit;
						int maxDimLimit = ((CSiennaAMDRU)node).maxDimLimit;

						// The dialog's mode, speed and curve check boxes are decoded from the
						// device's sw_switch, dimSpeedFactor and dimCurve values; all three curve
						// options are enabled or disabled together by the same sw_switch test.
						dimmerDlg.ChkdMode2 = SiennaDeviceUtils.Auto1Setting(swSwitch);
						dimmerDlg.ChkdMode3 = SiennaDeviceUtils.Auto2Setting(swSwitch);
						dimmerDlg.ChkdMode4 = SiennaDeviceUtils.LEdgeSetting(swSwitch);
						dimmerDlg.ChkdSpeed1 = SiennaDeviceUtils.Speed1Setting(dimSpeedFactor);
						dimmerDlg.ChkdSpeed2 = SiennaDeviceUtils.Speed2Setting(dimSpeedFactor);
						dimmerDlg.ChkdCurve1 = SiennaDeviceUtils.Curve1Setting(dimCurve);
						dimmerDlg.ChkdCurve2 = SiennaDeviceUtils.Curve2Setting(dimCurve);
						dimmerDlg.ChkdCurve3 = SiennaDeviceUtils.Curve3Setting(dimCurve);
						dimmerDlg.EnableCurve1 = SiennaDeviceUtils.DimCurveEnabled(swSwitch);
						dimmerDlg.EnableCurve2 = SiennaDeviceUtils.DimCurveEnabled(swSwitch);
						dimmerDlg.EnableCurve3 = SiennaDeviceUtils.DimCurveEnabled(swSwitch);
						// The speed is handed over twice, as a number and as the text shown in the
						// speed box.
						dimmerDlg.dimSpeed = ((CSiennaAMDRU)node).dimSpeed;
						dimmerDlg.txtSpeedValue = Convert.ToString(dimSpeed);
						dimmerDlg.dimLowerLimit = ((CSiennaAMDRU)node).minDimLimit;
						dimmerDlg.dimUpperLimit = ((CSiennaAMDRU)node).maxDimLimit;
						dimmerDlg.onWoCurve = ((CSiennaAMDRU)node).on_wo_curve;
						dimmerDlg.offWoCurve = ((CSiennaAMDRU)node).off_wo_curve;

						// ShowDialog blocks until the dialog closes; only OK writes settings back,
						// so Cancel leaves the device untouched.
						DialogResult result = dimmerDlg.ShowDialog();
						if (result == DialogResult.OK)
						{
							// Each value starts at 0, so when no box in a group is checked, mode
							// and curve are sent as 0.
							byte mode = 0, speed = 0, curve = 0;
							int dimspeed = 0;
							byte dimUpperlimit = 0, dimLowerlimit = 0;
							bool onWOcurve, offWOcurve;

							// The first checked box wins, so Mode2..Mode4 map to 1..3; if Mode2
							// and Mode3 were both checked, mode would be 1.
							if (dimmerDlg.ChkdMode2)
								mode = 1;
							else if (dimmerDlg.ChkdMode3)
								mode = 2;
							else if (dimmerDlg.ChkdMode4)
								mode = 3;

							// Speed1 yields the same 0 as the default, so speed becomes 1 only
							// when Speed1 is unchecked and Speed2 is checked.
							if (dimmerDlg.ChkdSpeed1)
								speed = 0;
							else if (dimmerDlg.ChkdSpeed2)
								speed = 1;

							// Curve1..Curve3 map to 1..3 in order, first checked box first.
							if (dimmerDlg.ChkdCurve1)
								curve = 1;
							else if (dimmerDlg.ChkdCurve2)
								curve = 2;
							else if (dimmerDlg.ChkdCurve3)
								curve = 3;

							dimspeed = dimmerDlg.dimSpeed;
							// The limits are narrowed to bytes; in C#'s default unchecked context
							// a value above 255 wraps, for example 300 becomes 44.
							dimUpperlimit = (byte)dimmerDlg.dimUpperLimit;
							dimLowerlimit = (byte)dimmerDlg.dimLowerLimit;
							onWOcurve = dimmerDlg.onWoCurve;
							offWOcurve = dimmerDlg.offWoCurve;

							// The device manager takes curve before speed, which differs from the
							// order these locals were filled in.
							m_DeviceView.m_devMgr.SetDimmerParameters(node, mode, curve, speed, dimspeed, dimLowerlimit, dimUpperlimit, onWOcurve, offWOcurve);
						}
					}
				}
				else
				{
					// not connected
					if (m_programMode == ProgramMode.DEMO)
						MessageBox.Show(ResourceHelper.GetString("status_demo_mode"), ResourceHelper.GetCaption(),
							MessageBoxButtons.OK, MessageBoxIcon.Information);
					else
						MessageBox.Show(ResourceHelper.GetString("status_ni_error"), ResourceHelper.GetCaption(),
							MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (Exception ex)
			{
				// TargetSite.Name is the method where the exception was raised, which may be
				// deeper than this handler.
				MessageBox.Show(ex.TargetSite.Name + "::" + ResourceHelper.GetString("error_sendCmd"), ResourceHelper.GetCaption(),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		///<summary>
		///Handles the Details component's menu selection by displaying the PL Channels form
		///and passing the current state values as arguments
		///</summary>
		private void pLChannelsToolStripMenuItem_Click(
			Object sender,
			EventArgs e)
		{
			try
			{
				// The dialog gets the device's channel list, the device view and the owning
				// device, so it can work on the channels itself while it is open.
				DetailsPLChannels channelDlg = new DetailsPLChannels();
				ArrayList channels;
				CSiennaDevice node = (CSiennaDevice)((TreeNode)listView1.SelectedItems[0].Tag).Tag;
				// The selected device must be a CSiennaGateway that is also a CSiennaRFE; any
				// other device throws InvalidCastException, which is caught below.
				CSiennaRFE dev = (CSiennaRFE)((CSiennaGateway)node);

				channels = new ArrayList();
				// The list built just above is replaced by the one the device returns.
				channels = dev.GetChannelData();

				channelDlg.pl_channels = channels;
				channelDlg.devView = m_DeviceView;
				channelDlg.owner = node;

				// The dialog result is not checked, so the display is refreshed however the dialog
				// was closed.
				DialogResult result = channelDlg.ShowDialog();
				// A form shown with ShowDialog is hidden, not disposed, when it closes, so it is
				// disposed here explicitly.
				channelDlg.Dispose();
				UpdateDisplayMethod();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.TargetSite.Name + "::" + ResourceHelper.GetString("error_display"), ResourceHelper.GetCaption(),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		///<summary>
		///Handles the Details component's menu selection by displaying the RF Channels form
		///and passing the current state values as arguments
		///</summary>
		private void rFChannelsToolStripMenuItem_Click(
			Object sender,
			EventArgs e)
		{
			try
			{
				// Follows the same steps as the PL channel handler, but fills the dialog from
				// GetRFChannelData.
				DetailsRFChannels channelDlg = new DetailsRFChannels();
				ArrayList channels;
				CSiennaDevice node = (CSiennaDevice)((TreeNode)listView1.SelectedItems[0].Tag).Tag;
				CSiennaRFE dev = (CSiennaRFE)((CSiennaGateway)node);

				ArrayList vchs = new ArrayList();
				vchs = dev.GetChannelData();

				channels = new ArrayList();
				// Only this RF list reaches the dialog.
				channels = dev.GetRFChannelData();

				channelDlg.rf_channels = channels;
				channelDlg.devView = m_DeviceView;
				channelDlg.owner = node;

				DialogResult result = channelDlg.ShowDialog();
				channelDlg.Dispose();
				UpdateDisplayMethod();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.TargetSite.Name + "::" + ResourceHelper.GetString("error_display"), ResourceHelper.GetCaption(),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void rFLearnModeToolStripMenuItem_Click(
			Object sender,
			EventArgs e)
		{
			try
			{
				// Sends the fixed group and address values 16 and 8 to the selected device; only
				// the target device varies between calls.
				CSiennaDevice node = (CSiennaDevice)((TreeNode)listView1.SelectedItems[0].Tag).Tag;
				byte group = 16;
				byte address = 8;

				m_DeviceView.m_devMgr.SetRotarySwitches(node, group, address);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.TargetSite.Name + "::" + ResourceHelper.GetString("error_display"), ResourceHelper.GetCaption(),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		///<summary>
		///Event handlers for Details component's menu selections that provide control to actuator channels
		///</summary>
		private void einToolStripMenuItem_Click(
			Object sender,
			EventArgs e)
		{
			try
			{
				// The actuator handlers below share one shape: take the selected device, look up
				// the command byte by name, send it, and refresh only when the send reports
				// success.
				TreeNode node = (TreeNode)listView1.SelectedItems[0].Tag;
				bool bRet = false;
				CSiennaDevice item = (CSiennaDevice)node.Tag;
				// GetCmdValue maps the command name to its code, which is narrowed to a byte for
				// the wire.
				bRet = m_DeviceView.m_devMgr.SendCommand(item, (byte)(SiennaDeviceUtils.GetCmdValue("ON")));

				if (bRet)
				{
					// Both views are rebuilt from the parent node, which holds the selected device
					// among its siblings, so the device's row shows its new state.
					m_DeviceView.RefreshTreeView(node.Parent);
					m_DeviceView.RefreshListView(node.Parent);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.TargetSite.Name + "::" + ResourceHelper.GetString("error_sendCmd"), ResourceHelper.GetCaption(),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void ausToolStripMenuItem_Click(
			Object sender,
			EventArgs e)
		{
			try
			{
				TreeNode node = (TreeNode)listView1.SelectedItems[0].Tag;
				bool bRet = false;
				CSiennaDevice item = (CSiennaDevice)node.Tag;

				// Same flow as the ON handler, with the OFF command.
				bRet = m_DeviceView.m_devMgr.SendCommand(item, (byte)(SiennaDeviceUtils.GetCmdValue("OFF")));

				if (bRet)
				{
                    m_DeviceView.RefreshTreeView(node.Parent);
                    m_DeviceView.RefreshListView(node.Parent);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.TargetSite.Name + "::" + ResourceHelper.GetString("error_sendCmd"), ResourceHelper.GetCaption(),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void aufToolStripMenuItem_Click(
			Object sender,
			EventArgs e)
		{
			try
			{
				TreeNode node = (TreeNode)listView1.SelectedItems[0].Tag;
				bool bRet = false;
				CSiennaDevice item = (CSiennaDevice)node.Tag;

				// Same flow with GO_UP; pressing the dim-up button reuses this handler.
				bRet = m_DeviceView.m_devMgr.SendCommand(item, (byte)(SiennaDeviceUtils.GetCmdValue("GO_UP")));

				if (bRet)
				{
                    m_DeviceView.RefreshTreeView(node.Parent);
                    m_DeviceView.RefreshListView(node.Parent);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.TargetSite.Name + "::" + ResourceHelper.GetString("error_sendCmd"), ResourceHelper.GetCaption(),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void abToolStripMenuItem_Click(
			Object sender,
			EventArgs e)
		{
			try
			{
				TreeNode node = (TreeNode)listView1.SelectedItems[0].Tag;
				bool bRet = false;
				CSiennaDevice item = (CSiennaDevice)node.Tag;

				// Same flow with GO_DOWN; pressing the dim-down button reuses this handler.
				bRet = m_DeviceView.m_devMgr.SendCommand(item, (byte)(SiennaDeviceUtils.GetCmdValue("GO_DOWN")));

				if (bRet)
				{
                    m_DeviceView.RefreshTreeView(node.Parent);
                    m_DeviceView.RefreshListView(node.Parent);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.TargetSite.Name + "::" + ResourceHelper.GetString("error_sendCmd"), ResourceHelper.GetCaption(),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void stopToolStripMenuItem_Click(
			Object sender,
			EventArgs e)
		{
			try
			{
				TreeNode node = (TreeNode)listView1.SelectedItems[0].Tag;
				bool bRet = false;
				CSiennaDevice item = (CSiennaDevice)node.Tag;

				// Same flow with STOP.
				bRet = m_DeviceView.m_devMgr.SendCommand(item, (byte)(SiennaDeviceUtils.GetCmdValue("STOP")));

				if (bRet)
				{
                    m_DeviceView.RefreshTreeView(node.Parent);
                    m_DeviceView.RefreshListView(node.Parent);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.TargetSite.Name + "::" + ResourceHelper.GetString("error_sendCmd"), ResourceHelper.GetCaption(),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void switchToolStripMenuItem_Click(
			Object sender,
			EventArgs e)
		{
			try
			{
				TreeNode node = (TreeNode)listView1.SelectedItems[0].Tag;
				bool bRet = false;
				CSiennaDevice item = (CSiennaDevice)node.Tag;

				// Same flow with SWITCH.
				bRet = m_DeviceView.m_devMgr.SendCommand(item, (byte)(SiennaDeviceUtils.GetCmdValue("SWITCH")));

				if (bRet)
				{
                    m_DeviceView.RefreshTreeView(node.Parent);
                    m_DeviceView.RefreshListView(node.Parent);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.TargetSite.Name + "::" + ResourceHelper.GetString("error_sendCmd"), ResourceHelper.GetCaption(),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void dimValueUp_MouseDown(
			Object sender,
			MouseEventArgs e)
		{
			// Pressing the button starts GO_UP through the menu handler; MouseEventArgs passes as
			// EventArgs. Releasing sends STOP_GO, so dimming runs only while the button is held.
			aufToolStripMenuItem_Click(sender, e);
		}

		private void dimValueUp_MouseUp(
			Object sender,
			MouseEventArgs e)
		{
			try
			{
				TreeNode node = (TreeNode)listView1.SelectedItems[0].Tag;
				bool bRet = false;
				CSiennaDevice item = (CSiennaDevice)node.Tag;

				// STOP_GO on release ends the movement that the matching MouseDown began.
				bRet = m_DeviceView.m_devMgr.SendCommand(item, (byte)(SiennaDeviceUtils.GetCmdValue("STOP_GO")));

				if (bRet)
				{
					m_DeviceView.RefreshTreeView(node.Parent);
					m_DeviceView.RefreshListView(node.Parent);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.TargetSite.Name + "::" + ResourceHelper.GetString("error_sendCmd"), ResourceHelper.GetCaption(),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void dimValueDown_MouseDown(
			Object sender,
			MouseEventArgs e)
		{
			// Pressing starts GO_DOWN through the menu handler; the MouseUp handler below ends it
			// with STOP_GO.
			abToolStripMenuItem_Click(sender, e);
		}

		private void dimValueDown_MouseUp(
			Object sender,
			MouseEventArgs e)
		{
			try
			{
				TreeNode node = (TreeNode)listView1.SelectedItems[0].Tag;
				bool bRet = false;
				CSiennaDevice item = (CSiennaDevice)node.Tag;

				bRet = m_DeviceView.m_devMgr.SendCommand(item, (byte)(SiennaDeviceUtils.GetCmdValue("STOP_GO")));

				if (bRet)
				{
					m_DeviceView.RefreshTreeView(node.Parent);
					m_DeviceView.RefreshListView(node.Parent);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.TargetSite.Name + "::" + ResourceHelper.GetString("error_sendCmd"), ResourceHelper.GetCaption(),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void setPositionToolStripMenuItem_Click(
			Object sender,
			EventArgs e)
		{
			try
			{
				// The device must be a CSiennaActuator; the selected row's X and Y are passed so
				// the position trackbar can be shown at that row.
				ListViewItem item = listView1.SelectedItems[0];
				CSiennaActuator node = (CSiennaActuator)((TreeNode)item.Tag).Tag;
                ShowPositionTrackbar(item.Bounds.X, item.Bounds.Y, node);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.TargetSite.Name + "::" + ResourceHelper.GetString("error_sendCmd"), ResourceHelper.GetCaption(),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void pulseToolStripMenuItem_Click(
			Object sender,
			EventArgs e)
		{}

		///<summary>
		///Event handlers for for Details component's menu selection that configures peridical communication test
		///</summary>
		private void commTestToolStripMenuItem_Click(
			Object sender,
			EventArgs e)
		{
			CommTest Dlg;
			CSiennaNode groupNode;
			bool bChanged;
			comm_test_struct currentParams;
			Exception exception = null;
			ListViewItem node = null;

			try
			{
				// The group comes from the list view selection when m_listViewClick is set,
				// otherwise from the tree view's selected node.
				if (m_listViewClick)
				{
					node = listView1.SelectedItems[0];
					groupNode = (CSiennaNode)((TreeNode)node.Tag).Tag;
				}
				else
					groupNode = (CSiennaNode)treeView1.SelectedNode.Tag;

				currentParams = new comm_test_struct();
				// bChanged is set true here; the branch below decides whether the stored
				// parameters belong to this group.
				currentParams = m_DeviceView.m_devMgr.GetCommTestParam((byte)groupNode.group_addr);
				bChanged = true;

				if (m_niConnected)
				{
					Dlg = new CommTest();
					Dlg.active = m_DeviceView.m_devMgr.CheckCommTestParam((byte)groupNode.group_addr);
					// The label is built from the name that AppUtils.GrpNameArray holds at the
					// group address, used as an index.
					Dlg.groupLabel = "Gruppe " + AppUtils.GrpNameArray[(short)groupNode.group_addr];
					// When the stored parameters carry this group's address, the dialog shows
					// them; otherwise it starts from an on period of 2, an off period of 1 and an
					// inactive state, and the parameters are tagged with this group.
					if (currentParams.grpAddr == (byte)groupNode.group_addr)
					{
						bChanged = false;
						Dlg.OnPeriod = currentParams.onPeriod;
						Dlg.OffPeriod = currentParams.offPeriod;
						Dlg.status = currentParams.active;
					}
					else
					{
						Dlg.OnPeriod = 2;
						Dlg.OffPeriod = 1;
						Dlg.status = false;

						currentParams.grpAddr = (byte)groupNode.group_addr;
						bChanged = true;
					}
						
					DialogResult dlgResult = Dlg.ShowDialog();
					if (dlgResult == DialogResult.OK)
					{
						Color textColor;
						// When this group already had a running test, the timers are stopped and
						// its log closed before the new settings are applied, so the test restarts
						// from a clean state.
						if (bChanged == false)
						{
							if (currentParams.active == true)
							{
								timerPeriodicOn.Stop();
								timerPeriodicOff.Stop();
								m_DeviceView.m_devMgr.CloseCommTestLog();
							}
						}

						currentParams.onPeriod = Dlg.OnPeriod;
						currentParams.offPeriod = Dlg.OffPeriod;
						currentParams.active = Dlg.status;

						// The new parameters are stored before the log is opened with them.
						m_DeviceView.m_devMgr.UpdateCommTestParam(currentParams);

						if (Dlg.status == true)
						{
							m_DeviceView.m_devMgr.OpenCommTestLog(currentParams);
							// Periods are in minutes: an on period of 2 gives 2 * 60000 = 120000
							// ms.
							timerPeriodicOn.Interval = Dlg.OnPeriod * 60000;
							timerPeriodicOff.Interval = Dlg.OffPeriod * 60000;
							// Only the on timer is started here; the off timer just receives its
							// interval.
							timerPeriodicOn.Start();

							logScreen.Show();
							textColor = Color.Black;
							logScreen.SelectionColor = textColor;
							logScreen.AppendText("\r\n" + ResourceHelper.GetString("txt_comm_test_start"));
							// Device search, add, insert and activate buttons stay disabled while
							// the test runs and are re-enabled when it is switched off.
							buttonUpdateDevices.Enabled = false;
							buttonFindDevices.Enabled = false;
							buttonAddDevices.Enabled = false;
							buttonInsertModule.Enabled = false;
							buttonActivate.Enabled = false;
						}
						else
						{
							// Stopping both timers and closing the log runs whenever the dialog
							// returns inactive, whether or not a test was running.
							timerPeriodicOn.Stop();
							timerPeriodicOff.Stop();
							m_DeviceView.m_devMgr.CloseCommTestLog();

							textColor = Color.Black;
							logScreen.SelectionColor = textColor;
							logScreen.AppendText("\r\n" + ResourceHelper.GetString("txt_comm_test_end"));
							logScreen.Hide();
							buttonUpdateDevices.Enabled = true;
							buttonFindDevices.Enabled = true;
							buttonAddDevices.Enabled = true;
							buttonInsertModule.Enabled = true;
							buttonActivate.Enabled = true;
						}
					}
				}
				else
				{
					// not connected
					if (m_programMode == ProgramMode.DEMO)
						MessageBox.Show(ResourceHelper.GetString("status_demo_mode"), ResourceHelper.GetCaption(),
							MessageBoxButtons.OK, MessageBoxIcon.Information);
					else
						MessageBox.Show(ResourceHelper.GetString("status_ni_error"), ResourceHelper.GetCaption(),
							MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (Exception ex)
			{
				// The caught exception is kept in a local before its method name is shown.
				exception = ex;
				MessageBox.Show(exception.TargetSite.Name + "::" + ResourceHelper.GetString("error_sendCmd"), ResourceHelper.GetCaption(),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void dimValueSlider_MouseUp(
			Object sender,
			MouseEventArgs e)
		{
			// Acts only when a row is selected; unlike the menu handlers, this one has no try
			// block around the casts and the send.
			if (listView1.SelectedItems.Count > 0)
			{
				ListViewItem item = listView1.SelectedItems[0];
				if (item != null)
				{
					TreeNode node = (TreeNode)item.Tag;
					CSiennaDevice dev = (CSiennaDevice)node.Tag;
					string devType = dev.GetType().Name;
					bool setNew = false;

					// The brightness is read by exact class name; the N types and CSiennaAMDRU
					// also switch to SetDimmerNew. Any other type keeps a brightness of 0.
					int currBrightness = 0;
                    if (devType.Equals("CSiennaAMDR"))
                    {
						currBrightness = ((CSiennaAMDR)node.Tag).brightness;
                    }
                    else if(devType.Equals("CSiennaAMDU"))
                    {
						currBrightness = ((CSiennaAMDU)node.Tag).brightness;
					}
					else if (devType.Equals("CSiennaAMD"))
					{
						currBrightness = ((CSiennaAMD)node.Tag).brightness;
                    }
                    else if(devType.Equals("CSiennaAMDN"))
                    {
						currBrightness = ((CSiennaAMDN)node.Tag).brightness;
						setNew = true;
					}
					else if(devType.Equals("CSiennaAMD10V"))
					{
						currBrightness = ((CSiennaAMD10V)node.Tag).brightness;
                    }
                    else if(devType.Equals("CSiennaAMD10VN"))
                    {
						currBrightness = ((CSiennaAMD10VN)node.Tag).brightness;
						setNew = true;
					}
					else if (devType.Equals("CSiennaAMDRU"))
					{
						currBrightness = ((CSiennaAMDRU)node.Tag).brightness;
						setNew = true;
					}

					//Dimmer must be value 0 or higher than 34
					if (devType.Equals("CSiennaAMDU") && (dimValueSlider.Value < 34))
						dimValueSlider.Value = 0;
					else if (devType.Equals("CSiennaAMD") && SiennaDeviceUtils.DimmerUniversal((int)dev.sw_switch) && dimValueSlider.Value < 34)
						dimValueSlider.Value = 0;

					// The direction is 1 when the new value is at or below the current brightness
					// and 0 when above; with a brightness of 50, a value of 30 gives 1 and 70
					// gives 0.
					byte direction = (byte)((dimValueSlider.Value <= currBrightness) ? 0x01 : 0);
					bool rc;
					// SetDimmerNew takes no direction; the older call takes the direction computed
					// above.
					if (setNew)
					{
						decimal valueDec = (decimal)dimValueSlider.Value;
						rc = m_DeviceView.m_devMgr.SetDimmerNew(dev, valueDec);
					}
					else
					{
						decimal value = (decimal)dimValueSlider.Value;
						rc = m_DeviceView.m_devMgr.SetDimmer(dev, value, direction);
					}

					// The views are refreshed only when the device manager reports success.
					if (rc)
					{
						m_DeviceView.RefreshTreeView(node.Parent);
						m_DeviceView.RefreshListView(node.Parent);
					}
				}
			}
		}

		private void dimValueSlider_ValueChanged(
			Object sender,
			EventArgs e)
		{
			//Label position relative to Trackbar position.
			labelDimValue.Text = Convert.ToString(dimValueSlider.Value) + "%";
			// The label's right edge is aligned with the trackbar's right edge, not with the
			// thumb: a trackbar at X 10 that is 200 wide, with a label 40 wide, puts the label at
			// X 170. Y is kept.
			int ShiftValue;
			Rectangle lRect = labelDimValue.Bounds;
			Rectangle tRect = dimValueSlider.Bounds;
			ShiftValue = dimValueSlider.Width - labelDimValue.Width;

			labelDimValue.SetBounds(tRect.X + ShiftValue, lRect.Y,
				labelDimValue.Width, labelDimValue.Height);
		}

		private void tempValueSlider_MouseUp(
			Object sender,
			MouseEventArgs e)
		{
			// Only CSiennaSMTMP and CSiennaSMTMPN react, each through its own setter; the return
			// value is not used and no view is refreshed.
			if (listView1.SelectedItems.Count > 0)
			{
				ListViewItem item = listView1.SelectedItems[0];
				if (item != null)
				{
					TreeNode node = (TreeNode)item.Tag;
					CSiennaDevice dev = (CSiennaDevice)node.Tag;
					string devType = dev.GetType().Name;

					if (devType.Equals("CSiennaSMTMP"))
					{
						m_DeviceView.m_devMgr.SetThermostat(dev, tempValueSlider.Value);
					}
					else if (devType.Equals("CSiennaSMTMPN"))
                    {
						m_DeviceView.m_devMgr.SetThermostatNew(dev, tempValueSlider.Value);
					}
				}
			}
		}

		private void tempValueSlider_ValueChanged(
			Object sender,
			EventArgs e)
		{
			//Label position relative to Trackbar position.
			labelTempValue.Text = Convert.ToString(tempValueSlider.Value) + ResourceHelper.GetString("c_centigrade");

			// Same right-edge alignment as the dimmer label, with the unit text from resources.
			int ShiftValue;
			Rectangle lRect = labelTempValue.Bounds;
			Rectangle tRect = tempValueSlider.Bounds;
			ShiftValue = tempValueSlider.Width - labelTempValue.Width;

			labelTempValue.SetBounds(tRect.X + ShiftValue, lRect.Y,
				labelTempValue.Width, labelTempValue.Height);
		}

		private void positiontrackBar_MouseUp(
			Object sender,
			MouseEventArgs e)
		{
			// Only CSiennaAM2POS and CSiennaAM2POSN send a shade position; other types are
			// ignored, and no refresh follows.
			if (listView1.SelectedItems.Count > 0)
			{
				ListViewItem item = listView1.SelectedItems[0];
				if (item != null)
				{
					TreeNode node = (TreeNode)item.Tag;
					CSiennaDevice dev = (CSiennaDevice)node.Tag;
					string devType = dev.GetType().Name;

					if (devType.Equals("CSiennaAM2POS"))
					{
						m_DeviceView.m_devMgr.SetShadePosition(dev, positiontrackBar.Value);
					}
					else if (devType.Equals("CSiennaAM2POSN"))
					{
						m_DeviceView.m_devMgr.SetShadePositionNew(dev, positiontrackBar.Value);
					}
				}
			}
		}

		private void positiontrackBar_ValueChanged(
			Object sender,
			EventArgs e)
		{
			//Label position relative to Trackbar position.
			labelPosition.Text = Convert.ToString(positiontrackBar.Value) + "%";

			// Same right-edge alignment as the other slider labels.
			int ShiftValue;
			Rectangle lRect = labelPosition.Bounds;
			Rectangle tRect = positiontrackBar.Bounds;
			ShiftValue = positiontrackBar.Width - labelPosition.Width;

			labelPosition.SetBounds(tRect.X + ShiftValue, lRect.Y,
				labelPosition.Width, labelPosition.Height);
		}

		private void bckgWorkerFindDevices_DoWork(
			Object sender, 
			DoWorkEventArgs e)
		{
			// DoWork runs on a thread-pool thread, so it touches no controls; the device manager
			// receives the worker itself.
			BackgroundWorker worker = (BackgroundWorker)sender;
			m_DeviceView.m_devMgr.FindNewDevices(worker);
		}

		private void bckgWorkerFindDevices_ProgressChanged(
			Object sender, 
			ProgressChangedEventArgs e)
		{
			// BackgroundWorker raises ProgressChanged on the UI thread, so the status label can be
			// set directly; a null or empty UserState leaves the current message in place.
			string msg = (string)e.UserState;
			if (!String.IsNullOrEmpty(msg))
			{
				Color textColor = Color.Black;
				toolStripStatusLabelMessages.ForeColor = textColor;
				toolStripStatusLabelMessages.Text = msg;
			}
		}

		private void bckgWorkerFindDevices_RunWorkerCompleted(
			Object sender,
			RunWorkerCompletedEventArgs e)
		{
			int count;
			TreeNode rootNode;
			Color textColor;
			
			// Exactly one branch runs: the error message, the cancel notice, or the rebuild after
			// a successful search.
			if (e.Error != null)
			{
				// Something happened with the background thread then show the error
				MessageBox.Show(e.Error.Message, ResourceHelper.GetCaption(),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else if (e.Cancelled)
			{
				// Background Thread was Cancelled
				toolStripStatusLabelMessages.Text = ResourceHelper.GetString("status_refresh_cancelled");
			}
			else
			{
				// The views are rebuilt only when the search left devices in deviceArray; an empty
				// result changes nothing but the buttons below.
				if (m_DeviceView.m_devMgr.deviceArray.Count > 0)
				{
					// The current project name is cleared and an active domain is deactivated
					// before the tree is refilled from the new devices.
					m_currentProject = "";
					if (CSiennaDeviceMgr.m_domainActivated)
					{
						m_DeviceView.m_devMgr.DeactivateDomain();
					}
					rootNode = m_DeviceView.FillTreeView();
					m_rootNode = rootNode;
					m_DeviceView.FillListView(rootNode);

					// Each top-level tree node's children are expanded recursively; the Count
					// check keeps the do-while from indexing an empty tree.
					count = 0;
					if (treeView1.Nodes.Count > 0)
					{
						do
						{
							TreeNodeCollection childnodes = treeView1.Nodes[count].Nodes;
							m_DeviceView.AddNodesRecursive(childnodes);
							count++;
						} while (count < treeView1.Nodes.Count);
					}

					// After a rebuild no domain is active, and the root node is selected.
					labelActiveDomain.Text = ResourceHelper.GetString("c_no_active_domain");
					treeView1.SelectedNode = m_rootNode;

					buttonUpdateDevices.Enabled = true;
					Color color = SystemColors.ControlText;
					buttonUpdateDevices.ForeColor = color;

					// The insert button is enabled but drawn in grey text, unlike the update and
					// activate buttons.
					buttonInsertModule.Enabled = true;
					Color greyColor = SystemColors.GrayText;
					buttonInsertModule.ForeColor = greyColor;
					buttonActivate.Enabled = true;
					color = SystemColors.ControlText;
					buttonActivate.ForeColor = color;

					geographischToolStripMenuItem.Enabled = true;
					// When this form owns any forms, the blueprint view's refresh flag is cleared
					// and its domain text reset to match.
					if (this.OwnedForms.Length > 0)
					{
						m_viewBlueprint.refreshReqd = false;
						m_viewBlueprint.domainTxt = ResourceHelper.GetString("c_no_active_domain");
					}
				}
			}
			// Runs after every outcome, whether error, cancel, success or no devices, so the
			// search and add buttons and the cursor always come back.
			buttonFindDevices.Enabled = true;
			textColor = SystemColors.ControlText;
			buttonFindDevices.ForeColor = textColor;

			buttonAddDevices.Enabled = true;
			textColor = SystemColors.ControlText;
			buttonAddDevices.ForeColor = textColor;

			this.Cursor = Cursors.Arrow;
		}

		private void bckgWorkerAddDevices_DoWork(
			Object sender,
			DoWorkEventArgs e)
		{
			BackgroundWorker worker = (BackgroundWorker)sender;
			// Same pattern as the search worker: the device manager adds devices on the worker
			// thread and receives the worker itself.
			m_DeviceView.m_devMgr.AddNewDevices(worker);
		}

		private void bckgWorkerAddDevices_ProgressChanged(
			Object sender,
			ProgressChangedEventArgs e)
		{
			// Same as the search progress handler: non-empty messages go to the status bar in
			// black.
			string msg = (string)e.UserState;
			if (!String.IsNullOrEmpty(msg))
			{
				Color textColor = Color.Black;
                toolStripStatusLabelMessages.ForeColor = textColor;
                toolStripStatusLabelMessages.Text = msg;
			}
		}

	}
}
