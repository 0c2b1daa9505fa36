using System;
using System.Drawing;
using System.Windows.Forms;
using WelsaTro;
using Sienna;

public partial class CDeviceView {

    /// <summary>
    /// This function receives every message the network interface
    /// hears and hands it on to the methods that display or store it:
    /// service pin messages, NV updates (sensor commands, actuator
    /// status and reports) and explicit messages.
    /// </summary>
    /// <param name="sender">
    /// The network interface.
    /// </param>
    /// <param name="e">
    /// The kind of the message and its data.
    /// </param>
    /// 
    public void HandleLDVEvent(object sender, LDVEventArgs e)
    {
        // A form named "Form1" must be open, since the lookup result is used without a test.
        Form1 pForm = (Form1) System.Windows.Forms.Application.OpenForms["Form1"];
        nv_update_struct nvData = e.Nv;
        int cmd = nvData.cmd;

        // Anything that is neither a service pin nor an explicit message is handled as an NV
        // update.
        if (e.Kind == LDVMsgKind.ServicePin)
        {
            pForm.UpdateLogScreenMethod("\r\n" + DateTime.Now.ToLongTimeString() + " << Service Pin: Neuron ID " + GetNeuronId(e.Nid), Color.Black);
            pForm.ServicePinMsgMethod(e.Nid);
        }
        else if (e.Kind == LDVMsgKind.Explicit)
        {
            pForm.UpdateLogScreenMethod("\r\n" + DateTime.Now.ToLongTimeString() + " << Nachricht: " + e.Msg.msgCode + ";   Neuron ID: " + GetNeuronId(e.Nid), Color.Black);
            // Gateway channels are updated before the form handles the message.
            m_devMgr.UpdateRFEGatewayChannels(e.Msg);
            pForm.ExplicitMsgMethod(e.Msg);
        }
        else
        {
            string logText = GetNvLogText(" << ", nvData);
            pForm.UpdateLogScreenMethod(logText, Color.Black);
            m_devMgr.UpdateCommTestLog(logText, nvData);

            // Commands are sorted by numeric value, not looked up. Every code at or below
            // STATUS_go_up must be a sensor command or an actuator status, and the report codes
            // tested below must lie above it, or they would be caught by this branch.
            if (cmd <= SiennaDeviceUtils.GetCmdValue("STATUS_go_up"))
            {
                // sensor commands carry the group's event id, actuators report their state
                if (cmd <= SiennaDeviceUtils.GetCmdValue("STOP_GO"))
                {
                    pForm.UpdateEventIdMethod(nvData);
                }
                pForm.RefreshDisplayMethod(nvData, true);
            }
            else if (cmd == SiennaDeviceUtils.GetCmdValue("REPORT_VALUE"))
            {
                pForm.ReportValueMethod(nvData);
            }
            else if (cmd == SiennaDeviceUtils.GetCmdValue("REPORT_CURRENT"))
            {
                pForm.ReportCurrentMethod(nvData);
            }
            else if (cmd == SiennaDeviceUtils.GetCmdValue("REPORT_DIM_VALUE"))
            {
                pForm.ReportDimValueMethod(nvData);
            }
            else if (cmd == SiennaDeviceUtils.GetCmdValue("REPORT_MOTOR_POS"))
            {
                pForm.ReportMotorPositionMethod(nvData);
            }
            else if (cmd == SiennaDeviceUtils.GetCmdValue("REPORT_MOTOR_POS_BLKD"))
            {
                OnReportMotorPositionBlkd(nvData);
            }
            else if (cmd == SiennaDeviceUtils.GetCmdValue("REPORT_MOTOR_ANGLE"))
            {
                pForm.ReportMotorAngleMethod(nvData);
            }
            else if (cmd == SiennaDeviceUtils.GetCmdValue("REPORT_ACT_TEMP"))
            {
                pForm.ReportActualTemperatureMethod(nvData);
            }
            else if (cmd == SiennaDeviceUtils.GetCmdValue("REPORT_SET_TEMP"))
            {
                pForm.ReportSetTemperatureMethod(nvData);
            }
            else if (cmd == SiennaDeviceUtils.GetCmdValue("REPORT_SET_TEMP_3K") ||
                     cmd == SiennaDeviceUtils.GetCmdValue("REPORT_SET_TEMP_0K"))
            {
                // Both the 3K and the 0K set-temperature reports go to the blocked handler.
                OnReportSetTemperatureBlkd(nvData);
            }
            else if (cmd == SiennaDeviceUtils.GetCmdValue("REPORT_THRESHOLD"))
            {
                m_devMgr.UpdateAlarmThreshold(nvData);
            }
            else if (cmd == SiennaDeviceUtils.GetCmdValue("REPORT_CHANNEL"))
            {
                // A channel report updates the gateway channels first, then the serial gateway.
                m_devMgr.UpdateGatewayChannels(nvData);
                m_devMgr.UpdateSerialGateway(nvData);
            }
        }
    }

    /// <summary>
    /// This function writes an NV update that was sent
    /// to the message log.
    /// </summary>
    /// 
    public void OnNvUpdateSent(nid_struct nid, pid_struct pid, nv_update_struct nvData, exp_msg_struct msg)
    {
        Form1 pForm = (Form1) System.Windows.Forms.Application.OpenForms["Form1"];
        // Sent updates are logged in blue with " >> ", received ones in black with " << ".
        pForm.UpdateLogScreenMethod(GetNvLogText(" >> ", nvData), Color.Blue);
    }

    /// <summary>
    /// This function writes a command that was sent to
    /// a module to the message log.
    /// </summary>
    /// 
    public void OnCommandSent(nid_struct nid, pid_struct pid, nv_update_struct nvData, exp_msg_struct msg)
    {
        Form1 pForm = (Form1) System.Windows.Forms.Application.OpenForms["Form1"];
        pForm.UpdateLogScreenMethod("\r\n" + DateTime.Now.ToLongTimeString() + " >> Nachricht: " + msg.msgCode + ";   Neuron ID: " + GetNeuronId(nid), Color.Blue);
    }

    /// <summary>
    /// This function sends the press or the release of a sensor
    /// button clicked on the blueprint.  The button follows from
    /// where on the icon the mouse is: the upper half is the upper
    /// button (1), the lower half the lower one (0); a shutter
    /// switch has up (3), down (2) and, in the middle third, stop (4).
    /// </summary>
    /// <param name="item">
    /// The blueprint item of the sensor.
    /// </param>
    /// <param name="Blueprint">
    /// The ListView used for the blueprint.
    /// </param>
    /// <param name="iconList">
    /// The ListView used for the Icon List.
    /// </param>
    /// <param name="mouseDown">
    /// True for the press, false for the release.
    /// </param>
    /// <param name="position">
    /// The Point in the blueprint where the mouse was pressed.
    /// </param>
    /// 
    public void SendCommand(ListViewItem item, ListView Blueprint, ListView iconList, bool mouseDown, ValueType position)
    {
        // position must hold a boxed Point, or the cast throws.
        Point point = (Point) position;
        Rectangle icon = Blueprint.GetItemRect(item.Index, ItemBoundsPortion.Icon);
        int offset = point.Y - icon.Top;
        // The upper half of the icon selects button 1 and the lower half button 0. With an icon 32
        // pixels high, offset 10 gives 10 < 16, so 1; offset 20 gives 0.
        int sensorButton = (offset < icon.Height / 2) ? 1 : 0;

        // The type is matched by exact name, so a subclass of CSiennaSM3 is handled like a
        // two-button sensor.
        if (item.Tag.GetType().Name.Equals("CSiennaSM3"))
        {
            // For a CSiennaSM3 the middle band becomes stop (4), and the halves shift to up (3)
            // and down (2). With an icon 32 pixels high, half is 16 and a sixth is 5 by integer
            // division. Offsets 12 to 20 give 4, offset 3 gives 1 + 2 = 3, and offset 28 gives 0 +
            // 2 = 2.
            sensorButton = (Math.Abs(offset - icon.Height / 2) < icon.Height / 6) ? 4 : sensorButton + 2;
        }
        // The display is refreshed only when the device manager reports that the command was sent.
        if (m_devMgr.SendCommand(item.Tag, mouseDown, sensorButton))
        {
            RefreshDisplay();
            RefreshBlueprint(Blueprint, iconList);
        }
    }

    /// <summary>
    /// Each entry starts with a line break, so log lines never run together. The command is shown
    /// by name and by number.
    /// </summary>
    private string GetNvLogText(string direction, nv_update_struct nvData)
    {
        return "\r\n" + DateTime.Now.ToLongTimeString() + direction + "Befehl: " + SiennaDeviceUtils.GetCmdString(nvData.cmd)
               + " (" + nvData.cmd + ");   Gruppe: " + nvData.addr_g + ";   Untergruppe: " + nvData.addr_e
               + ";   Event: " + nvData.event_id + ";   Wert: " + nvData.payload;
    }
}
