/*
 * Drives the program's main form and plan window through xUnit facts. Each fact builds a network
 * from module description strings, starts the form with all modules found and their apartment
 * active, and then invokes private event handlers by reflection, as the controls would. After each
 * action a test polls the module itself through LDVInterface to check what it received. It also
 * checks list icons, tool tips, the message log and the dialogs the network object records and
 * answers. Background work is awaited by polling a worker's IsBusy flag, so a test that sends to a
 * module waits for the sending worker before reading back. The helpers expect an order: Start
 * first, then Select to make a module the current item before any menu handler runs.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Sienna;
using SIClassLibrary;
using WelsaTro;
using Xunit;

// Jobs 12-21 on the modules: commands, settings and the plan window, over the stand-in network (SiennaNetwork in JobTests.cs).
public class JobTests2
{
    /// <summary>
    /// Each module description is passed unchanged to the network constructor; the tests derive
    /// variants only with string.Replace and never parse the fields themselves.
    /// </summary>
    const string AM1 = "04A1B2000101 12 3 171 1 1 64 0 113 1 0 0 0 0 0";
    const string SM1 = "04A1B2000105 12 3 171 1 0 3 0 114 1 1 0 0 0 0";
    const string AMDRU = "04A1B2000103 12 3 171 2 1 70 1 129 1 1 49 120 4 162";  // on at 60 %
    const string AM2POSN = "04A1B2000104 12 3 171 3 1 72 2 129 1 1 0 100 5 0";   // at 50 %, run time 5 s
    const string AM1C = "04A1B2000102 12 3 171 1 2 67 0 113 1 0 1 179 1 0 threshold=652";  // load 435 mA, alarm at 150 W
    const string PT1000 = "04A1B200010A 12 3 171 4 2 15 0 113 1 0 0 102 8 0";
    const string RF = "04A1B2000109 12 3 171 5 0 32 0 113 1 0 2 0 0 0 channel=1.1 channel=2.1";  // RF gateway
    const string RFE = "04A1B200010C 12 3 171 7 0 33 0 113 1 0 0 0 0 0";  // EnOcean gateway
    const string SMTMPN = "04A1B2000107 12 3 171 4 1 14 0 113 1 0 0 86 84 0";     // set point 21 C
    const string SM1LT = "04A1B200010D 12 3 171 2 0 2 0 113 1 1 128 0 0 0";       // timer at list position 8: 15 min
    const string AMDR = "04A1B200010E 12 3 171 2 2 68 0 113 1 1 13 0 0 0";        // on at 4 %

    // the program started on the network with all modules found and their apartment active
    internal static Form1 Start(SiennaNetwork net)
    {
        // StartForm yields the main form bound to this network, and every later helper works on
        // that form.
        Form1 form = net.StartForm();
        Button find = Get<Button>(form, "buttonFindDevices");
        // The search re-enables the find button when it is done, so waiting for it to be enabled
        // is how the start knows the modules are listed; a timeout fails the test.
        find.PerformClick();
        Assert.True(SiennaNetwork.WaitFor(() => find.Enabled));
        // The first child of the tree root is taken as the apartment; its Tag is cast to
        // CSiennaNode, which throws if that node holds anything else.
        TreeNode domain = Get<TreeView>(form, "treeView1").Nodes[0].Nodes[0];
        Assert.True(net.View.m_devMgr.ActivateDomain((CSiennaNode)domain.Tag));
        return form;
    }

    /// <summary>
    /// Forwards to SiennaNetwork.Get, so helpers and tests can read members looked up by name, such
    /// as the private fields listView1 and m_viewBlueprint.
    /// </summary>
    static T Get<T>(object owner, string name)
    {
        return SiennaNetwork.Get<T>(owner, name);
    }

    // the message log, shown
    static string Log(Form1 form)
    {
        // Checking the menu entry shows the status window; several tests call Log once only for
        // that effect, before the actions whose log lines they then look for.
        Get<ToolStripMenuItem>(form, "statusfensterToolStripMenuItem").Checked = true;
        return Get<RichTextBox>(form, "logScreen").Text;
    }

    static void WaitForWorker(object owner, string worker, int ms = 5000)
    {
        // Polls IsBusy until the worker is idle or ms milliseconds pass (5000 by default); a
        // worker that was never started is idle at once, so call this only after the action that
        // starts it.
        Assert.True(SiennaNetwork.WaitFor(() => !Get<System.ComponentModel.BackgroundWorker>(owner, worker).IsBusy, ms));
    }

    static T Device<T>(SiennaNetwork net)
    {
        // When several modules share the type, the first in the manager's list order wins; with no
        // module of the type, First throws.
        return net.View.m_devMgr.GetAllDevices().OfType<T>().First();
    }

    // selects the module in the list, its group chosen in the tree, as a (right) click on it does; returns its list item
    static ListViewItem Select(Form1 form, CSiennaDevice device)
    {
        TreeView tree = Get<TreeView>(form, "treeView1");
        // Nodes walks the whole tree, so the module is found at any depth; the match is by Tag,
        // which for module nodes is the device object.
        TreeNode node = Nodes(tree.Nodes).First(n => n.Tag == device);
        // The parent group is made current and the list is refilled from it, so listView1 shows
        // the module among its siblings, as choosing the group would.
        tree.SelectedNode = node.Parent;
        Get<CDeviceView>(form, "m_DeviceView").FillListView(node.Parent);
        // List items carry their tree node as Tag, so the item is found through the node rather
        // than the device.
        ListViewItem item = Get<ListView>(form, "listView1").Items.Cast<ListViewItem>().First(i => i.Tag == node);
        item.Selected = true;
        // The right-button press lands one pixel inside the item's bounds, so the handler sees a
        // press on this selected item before any menu handler runs.
        Handler(form, "listView1_MouseDown", new MouseEventArgs(MouseButtons.Right, 1, item.Bounds.X + 1, item.Bounds.Y + 1, 0));
        return item;
    }

    // a left click on the list item, which shows a dimmer's slider
    static void Click(Form1 form, ListViewItem item)
    {
        // Only the release is raised; Select has to run first so that the list holds this item and
        // has it selected.
        Handler(form, "listView1_MouseUp", new MouseEventArgs(MouseButtons.Left, 1, item.Bounds.X + 1, item.Bounds.Y + 1, 0));
    }

    static System.Collections.Generic.IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
    {
        // Depth first, each node before its children: a root with children A (which has child B)
        // and C yields root, A, B, C.
        return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
    }

    // a private event handler of the program, called as the control calls it
    internal static void Handler(object form, string name, EventArgs e)
    {
        // Looks up a non-public instance method by name and calls it with the form as sender; a
        // wrong name gives null and a NullReferenceException, and an exception inside the handler
        // arrives wrapped in a TargetInvocationException.
        form.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, e });
    }

    // what the module itself reports when polled
    static deviceData Module(CSiennaDevice device)
    {
        // The six nid bytes are copied from the device's nid_structs into the nid_struct that
        // PollDevice takes, so the answer comes from the module, not from the program's device
        // object.
        nid_structs n = device.nid;
        return LDVInterface.GetInstance().PollDevice(new nid_struct { nid_bit0 = n.nid_bit0, nid_bit1 = n.nid_bit1,
            nid_bit2 = n.nid_bit2, nid_bit3 = n.nid_bit3, nid_bit4 = n.nid_bit4, nid_bit5 = n.nid_bit5 });
    }

    // 12. On / off switch the actuator, up / down / stop move the shutter, brighter / darker send a dimmer command while pressed
    [Fact]
    public void SwitchShutterAndDimmerCommands()
    {
        using (SiennaNetwork net = new SiennaNetwork(AM1, SM1, AMDRU, AM2POSN))
        {
            Form1 form = Start(net);
            CSiennaAM1 am1 = Device<CSiennaAM1>(net);
            ListViewItem item = Select(form, am1);
            // On and off are checked straight after each call, both on the module and on the list
            // icon, so these commands must finish before the handler returns.
            Handler(form, "einToolStripMenuItem_Click", EventArgs.Empty);
            Assert.Equal(1, Module(am1).device_state);
            Assert.Equal(5, item.ImageIndex);
            Handler(form, "ausToolStripMenuItem_Click", EventArgs.Empty);
            Assert.Equal(0, Module(am1).device_state);
            Assert.Equal(6, item.ImageIndex);

            CSiennaAM2POSN shutter = Device<CSiennaAM2POSN>(net);
            item = Select(form, shutter);
            // Down is checked at once, but the icon after stop is checked only through WaitFor,
            // since it changes after the handler returns.
            Handler(form, "abToolStripMenuItem_Click", EventArgs.Empty);
            Assert.Equal(3, Module(shutter).device_state);
            Assert.Equal(12, item.ImageIndex);
            Handler(form, "stopToolStripMenuItem_Click", EventArgs.Empty);
            Assert.Equal(0, Module(shutter).device_state);
            Assert.True(SiennaNetwork.WaitFor(() => item.ImageIndex == 13));

            Log(form);
            Select(form, Device<CSiennaAMDRU>(net));
            // One press object serves both handlers; pressing must log a GO_UP line and releasing
            // a STOP_GO line, both for group 2, subgroup 1.
            MouseEventArgs press = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
            Handler(form, "dimValueUp_MouseDown", press);
            Handler(form, "dimValueUp_MouseUp", press);
            string log = Log(form);
            Assert.Contains("Befehl: GO_UP (5);   Gruppe: 2;   Untergruppe: 1", log);
            Assert.Contains("Befehl: STOP_GO (8);   Gruppe: 2;   Untergruppe: 1", log);
            // None of these commands may have shown a message box or dialog.
            Assert.Empty(net.Dialogs);
        }
    }

    // 13. The dimmer slider sets the brightness, the position slider drives the shutter to the position
    [Fact]
    public void SetDimValueAndShutterPosition()
    {
        using (SiennaNetwork net = new SiennaNetwork(AMDRU, AM2POSN, AMDR))
        {
            Form1 form = Start(net);
            CSiennaAMDRU dimmer = Device<CSiennaAMDRU>(net);
            TrackBar slider = Get<TrackBar>(form, "dimValueSlider");
            // The left click after Select loads the slider for this dimmer.
            Click(form, Select(form, dimmer));
            // A slider value of 30 must reach the module as 60 in device_state1, while the device
            // object keeps 30 as brightness.
            slider.Value = 30;
            Handler(form, "dimValueSlider_MouseUp", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Assert.Equal(60, Module(dimmer).device_state1);
            Assert.Equal(30, dimmer.brightness);
            Click(form, Select(form, Device<CSiennaAMDR>(net)));  // below the AMDRU's lower dim limit, 10 %
            // The slider reloads for each module: it now shows the AMDR's 4 rather than the 30 set
            // before.
            Assert.Equal(4, slider.Value);

            CSiennaAM2POSN shutter = Device<CSiennaAM2POSN>(net);
            Select(form, shutter);
            // A position of 25 reaches the module as 50 in device_state1; while it moves its
            // device_state is 2, and WaitFor covers the return to 0 and the position read back.
            Get<TrackBar>(form, "positiontrackBar").Value = 25;
            Handler(form, "positiontrackBar_MouseUp", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Assert.Equal(2, Module(shutter).device_state);
            Assert.True(SiennaNetwork.WaitFor(() => Module(shutter).device_state == 0 && shutter.position == 25));
            Assert.Equal(50, Module(shutter).device_state1);
            Assert.Empty(net.Dialogs);
        }
    }

    // 14. The temperature slider sets the thermostat's set point, the offset is sent, calibration re-sends the address
    [Fact]
    public void ThermostatSetPointOffsetAndCalibration()
    {
        using (SiennaNetwork net = new SiennaNetwork(SMTMPN))
        {
            Form1 form = Start(net);
            CSiennaSMTMPN thermostat = Device<CSiennaSMTMPN>(net);
            Select(form, thermostat);
            // A set point of 23 must arrive as 92 in the module's device_state2.
            Get<TrackBar>(form, "tempValueSlider").Value = 23;
            Handler(form, "tempValueSlider_MouseUp", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Assert.Equal(92, Module(thermostat).device_state2);
            // Zeroing setPoint first proves that the later 23 is read back from the module and not
            // left over from the slider.
            thermostat.setPoint = 0;
            Assert.True(SiennaNetwork.WaitFor(() => thermostat.setPoint == 23));

            Log(form);
            // An offset of -2 must be logged as a SET_VALUE command for group 4, subgroup 1,
            // carrying 66.
            Assert.True(net.View.m_devMgr.SetThermostatOffset(thermostat, -2));
            Assert.Matches(@"Befehl: SET_VALUE \(17\);   Gruppe: 4;   Untergruppe: 1;   Event: \d+;   Wert: 66", Log(form));

            // The next dialog, the calibration question, is answered OK; its caption and text are
            // recorded as one entry.
            net.AnswerDialogs(DialogResult.OK);
            Handler(form, "CalibrateToolStripMenuItem_Click", EventArgs.Empty);
            Assert.Equal(new[] { ResourceHelper.GetCaption() + ": " + ResourceHelper.GetString("c_trigger_calibrate") }, net.Dialogs);
            // Calibration is sent by the device manager's worker; after it, the log must hold
            // message 49 with the thermostat's neuron id, and the module must report group address
            // 4.
            WaitForWorker(net.View.m_devMgr, "m_bckgWorkerSendNIDMsg");
            Assert.Contains(">> Nachricht: 49;   Neuron ID: " + net.View.GetNeuronId(thermostat), Log(form));
            Assert.Equal(4, Module(thermostat).group_addr);
        }
    }

    // 15. The shutter's run time and the dimmer's parameters are written to the module and read back; the timer
    // dialogs and Eigenschaften show the minutes of the SM1LT's timer
    [Fact]
    public void RuntimeAndDimmerSettings()
    {
        using (SiennaNetwork net = new SiennaNetwork(AMDRU, AM2POSN, SM1LT))
        {
            Form1 form = Start(net);
            CSiennaAM2POSN shutter = Device<CSiennaAM2POSN>(net);
            // A run time of 60 is sent by the manager's worker and must then show as 60 in
            // device_state2, both in the module and in the device object.
            net.View.m_devMgr.SetRuntime(shutter, 60);
            WaitForWorker(net.View.m_devMgr, "m_bckgWorkerSendNIDMsg");
            Assert.Equal(60, Module(shutter).device_state2);
            Assert.Equal(60, shutter.device_state2);

            CSiennaAMDRU dimmer = Device<CSiennaAMDRU>(net);
            // The assertions read the first six arguments back from the device object in the same
            // order, and the two flags separately.
            net.View.m_devMgr.SetDimmerParameters(dimmer, 2, 2, 1, 100, 20, 80, true, false);
            WaitForWorker(net.View.m_devMgr, "m_bckgWorkerSendNIDMsg");
            Assert.Equal(new[] { 2, 2, 1, 100, 20, 80 },
                new[] { dimmer.sw_switch, dimmer.dimCurve, dimmer.dimSpeedFactor, dimmer.dimSpeed, dimmer.minDimLimit, dimmer.maxDimLimit });
            Assert.True(dimmer.on_wo_curve);
            Assert.False(dimmer.off_wo_curve);
            // The status line must report a finished refresh, so the values above come from
            // reading the module back.
            Assert.Equal(ResourceHelper.GetString("status_refresh_done"), form.toolStripStatusLabelMessages.Text);
            Assert.Empty(net.Dialogs);

            CSiennaSM1LT timer = Device<CSiennaSM1LT>(net);
            // The property text for the timer must end with 15 and the minutes word.
            Assert.EndsWith(" 15" + ResourceHelper.GetString("c_minutes"), net.View.GetNonStdProperty(timer));
            object shown = null;
            // Dialog answer that records the list box's selection and cancels, so checking the
            // value changes nothing.
            Action<Form> read = f => { shown = Get<ListBox>(f, "listBox1").SelectedItem; f.DialogResult = DialogResult.Cancel; };
            Select(form, timer);
            net.AnswerDialogs(read);
            Handler(form, "timerValToolStripMenuItem_Click", EventArgs.Empty);
            Assert.Equal("15", shown);
            // Giving the timer a position puts it on the plan, so it appears in blueprintView,
            // where the plan's own timer handler can select it.
            timer.posX = timer.posY = 100;
            DeviceBlueprint plan = Plan(form);
            plan.blueprintView.Items.Cast<ListViewItem>().First(i => i.Tag == timer).Selected = true;
            shown = null;
            net.AnswerDialogs(read);
            Handler(plan, "timerValToolStripMenuItem_Click", EventArgs.Empty);
            Assert.Equal("15", shown);
        }
    }

    // 16. Reset a module, rename a module and the apartment, delete a module, change a module's address
    [Fact]
    public void ResetRenameDeleteAndAddress()
    {
        // The second AM1 differs from the first only in its leading field, giving two modules of
        // one type.
        using (SiennaNetwork net = new SiennaNetwork(AM1, AM1.Replace("0101", "0102"), SM1))
        {
            Form1 form = Start(net);
            TreeView tree = Get<TreeView>(form, "treeView1");
            // Last takes the second AM1 for the reset; Device<CSiennaAM1> below takes the first,
            // so the two steps work on different modules.
            CSiennaAM1 reset = net.View.m_devMgr.GetAllDevices().OfType<CSiennaAM1>().Last();
            Select(form, reset);
            // Yes answers the reset confirmation; afterwards the module reports domain_id_low 0
            // and the device object is no longer configured.
            net.AnswerDialogs(DialogResult.Yes);
            Handler(form, "resetToolStripMenuItem_Click", EventArgs.Empty);
            WaitForWorker(net.View.m_devMgr, "m_bckgWorkerSendNIDMsg");
            Assert.Equal(0, Module(reset).domain_id_low);
            Assert.False(reset.configured);
            Assert.Equal(new[] { ResourceHelper.GetString("c_verify_reset_caption") + ": " + ResourceHelper.GetString("c_verify_reset") }, net.Dialogs);

            CSiennaAM1 am1 = Device<CSiennaAM1>(net);
            ListViewItem item = Select(form, am1);
            TreeNode node = (TreeNode)item.Tag;
            Handler(form, "listView1_AfterLabelEdit", new LabelEditEventArgs(item.Index, "Flur\n"));  // Return, as Mono hands it over
            Assert.Equal("Flur", node.Text);
            Assert.Equal("Flur", am1.device_label);
            // Renames the apartment node; the tree listing and the tool tip below show the new
            // name.
            Handler(form, "treeView1_AfterLabelEdit", new NodeLabelEditEventArgs(tree.Nodes[0].Nodes[0], "Wohnung"));

            net.AnswerDialogs(DialogResult.Yes);
            // Deletes the module selected last, the renamed AM1, from both the tree and the device
            // manager.
            Handler(form, "löschenToolStripMenuItem_Click", EventArgs.Empty);
            Assert.DoesNotContain("Flur", SiennaNetwork.TreeTexts(tree.Nodes));
            Assert.DoesNotContain(am1, net.View.m_devMgr.GetAllDevices().Cast<object>());

            CSiennaSM1 sm1 = Device<CSiennaSM1>(net);
            Select(form, sm1);
            bool keptOpen = false;
            // The address dialog answer tries a subgroup of 200, then an empty group, each of
            // which must keep the dialog open with DialogResult None, and then group B, subgroup
            // 0, which closes it.
            net.AnswerDialogs((Action<Form>)(f =>
            {
                Get<MaskedTextBox>(f, "maskedTextBoxUntergruppe").Text = "200";  // out of range
                Get<Button>(f, "buttonOK").PerformClick();
                keptOpen = f.DialogResult == DialogResult.None;
                Get<MaskedTextBox>(f, "maskedTextBoxGruppe").Text = "";  // empty
                Get<MaskedTextBox>(f, "maskedTextBoxUntergruppe").Text = "0";
                Get<Button>(f, "buttonOK").PerformClick();
                keptOpen &= f.DialogResult == DialogResult.None;
                Get<MaskedTextBox>(f, "maskedTextBoxGruppe").Text = "B";
                Get<MaskedTextBox>(f, "maskedTextBoxUntergruppe").Text = "0";
                Get<Button>(f, "buttonOK").PerformClick();
            }));
            Handler(form, "addrToolStripMenuItem_Click", EventArgs.Empty);
            Assert.True(keptOpen);
            WaitForWorker(net.View.m_devMgr, "m_bckgWorkerSendNIDMsg");
            // Group B must arrive as group address 2.
            Assert.Equal(2, Module(sm1).group_addr);
            // Collapsing and then expanding every node makes TreeTexts list the whole tree in
            // display order.
            tree.Nodes[0].Collapse();
            tree.Nodes[0].ExpandAll();
            Assert.Equal(new[] { "Sienna-System", "Wohnung", "Gruppe B", "Hauptmodule", "SM1", "Nicht konfigurierte Module",
                "Gruppe A", "Untergruppe 1", "AM1 Schaltaktor" }, SiennaNetwork.TreeTexts(tree.Nodes));
            Assert.Contains("\r\nWohnung\r\n", Select(form, sm1).ToolTipText);  // name, apartment, group, device set
            // Three dialogs: the reset question, the delete question and the address dialog.
            Assert.Equal(3, net.Dialogs.Count);
        }
    }

    // 17. A channel learnt by the RF gateway and a channel reset are shown after the gateway is refreshed; so are the
    // RF and PL channels assigned to the EnOcean gateway
    [Fact]
    public void GatewayChannelLearnAndReset()
    {
        using (SiennaNetwork net = new SiennaNetwork(RF, RFE))
        {
            Form1 form = Start(net);
            CSiennaRF rf = Device<CSiennaRF>(net);
            // The description starts with channels 1.1 and 2.1; 3.2 is added, learn mode ends and
            // 1.1 is reset, so after the refresh the gateway lists 2.1 and 3.2.
            net.View.m_devMgr.AssignChannel(rf, 3, 2);  // as learn mode does with the channel chosen in its dialog
            net.View.m_devMgr.DeactivateLearnMode(rf);
            net.View.m_devMgr.ResetGatewayChannel(rf, 1, 1);
            Assert.Equal(2, Module(rf).device_state);

            Select(form, rf);
            Handler(form, "refreshToolStripMenuItem_Click", EventArgs.Empty);
            // The refresh runs on the form's worker and may take up to 12 seconds here.
            WaitForWorker(form, "bcgWorkerRefreshDevice", 12000);
            Assert.Equal(new[] { "2.1", "3.2" }, rf.GetChannelAddr().Cast<channel_addr>().Select(c => c.addr_g + "." + c.addr_e));

            CSiennaRFE rfe = Device<CSiennaRFE>(net);  // group B, device set 3, as the channel dialogs write it
            net.View.m_devMgr.WriteRFChannel(rfe, new rfe_channel_data { byte0 = 2, byte2 = 3, byte3 = 0xff });
            // Rotary switch values 0xe2 and 3 are written before the refresh reads them back.
            net.View.m_devMgr.SetRotarySwitches(rfe, 2 | 0xe0, 3);
            WaitForWorker(net.View.m_devMgr, "m_bckgWorkerSendNIDMsg");
            Select(form, rfe);
            Handler(form, "refreshToolStripMenuItem_Click", EventArgs.Empty);
            WaitForWorker(form, "bcgWorkerRefreshDevice", 12000);
            // After the refresh, the RF list and the PL list must each hold exactly one entry,
            // with byte0 2 and byte2 3.
            Assert.Equal("2.3", string.Join(" ", rfe.GetRFChannelData().Cast<rfe_channel_data>().Select(c => c.byte0 + "." + c.byte2)));
            Assert.Equal("2.3", string.Join(" ", rfe.GetChannelData().Cast<pl_channel_data>().Select(c => c.byte0 + "." + c.byte2)));
            Assert.Empty(net.Dialogs);
        }
    }

    // 18. The alarm threshold is written to the module; refreshing the module reads it back with the present load
    [Fact]
    public void AlarmThreshold()
    {
        using (SiennaNetwork net = new SiennaNetwork(AM1C))
        {
            Form1 form = Start(net);
            CSiennaAM1C am1c = Device<CSiennaAM1C>(net);
            ListViewItem item = Select(form, am1c);
            // 200 W is turned into the current value the module stores; after the refresh,
            // GetPowerValue must turn the read threshold back into 200, while the tool tip shows
            // the present load of 100 W.
            net.View.m_devMgr.SetAlarmThreshold(am1c, (ushort)SiennaDeviceUtils.GetCurrentValue(200));  // as its dialog does
            Handler(form, "refreshToolStripMenuItem_Click", EventArgs.Empty);
            WaitForWorker(form, "bcgWorkerRefreshDevice", 8000);
            Assert.Equal(200, SiennaDeviceUtils.GetPowerValue(am1c.threshold, true));
            Assert.EndsWith(ResourceHelper.GetString("c_power") + ": 100W", item.ToolTipText);
            Assert.Empty(net.Dialogs);
        }
    }

    // 19. The PT1000 parameter is written to the module and read back
    [Fact]
    public void PT1000Parameters()
    {
        using (SiennaNetwork net = new SiennaNetwork(PT1000))
        {
            Form1 form = Start(net);
            CSiennaPT1000 pt = Device<CSiennaPT1000>(net);
            Select(form, pt);
            // Two handlers whose names differ only in case: the first must report the command
            // complete, and after the second temp_offset must be 250.
            Handler(form, "pt1000ParameterToolStripMenuItem_Click", EventArgs.Empty);
            Assert.Equal(ResourceHelper.GetString("status_cmd_complete"), form.toolStripStatusLabelMessages.Text);
            Handler(form, "pT1000ToolStripMenuItem_Click", EventArgs.Empty);
            Assert.Equal(250, pt.temp_offset);
            Assert.Empty(net.Dialogs);
        }
    }

    // the plan window as "Ansicht / Graphisch" opens it
    internal static DeviceBlueprint Plan(Form1 form)
    {
        // Pump lets the window open before the private m_viewBlueprint field is read.
        Handler(form, "geographischToolStripMenuItem_Click", EventArgs.Empty);
        SiennaNetwork.Pump();
        return Get<DeviceBlueprint>(form, "m_viewBlueprint");
    }

    // 21. The default plan, a plan image read in and a module dragged onto it are kept with the project
    [Fact]
    public void ModulePlacedOnThePlanIsKeptInTheProject()
    {
        using (SiennaNetwork net = new SiennaNetwork(AM1, SM1))
        {
            Form1 form = Start(net);
            DeviceBlueprint plan = Plan(form);  // disposed with its owner
            // The default plan sets the caption from the resources and leaves the project with no
            // plan picture of its own.
            Handler(plan, "standardToolStripMenuItem_Click", EventArgs.Empty);
            Assert.Equal(ResourceHelper.GetString("txt_blueprint_caption"), plan.Text);
            Assert.Null(net.View.m_blueprintImage);
            string image = Path.Combine(net.Dir, "Plan.png");
            // A 64 by 48 picture is written so its size can be checked after the project is
            // reopened.
            using (Bitmap bitmap = new Bitmap(64, 48)) bitmap.Save(image, System.Drawing.Imaging.ImageFormat.Png);
            net.AnswerDialogs(image, DialogResult.OK);  // the image, then the hint on its size
            Handler(plan, "neuToolStripMenuItem_Click", EventArgs.Empty);
            Assert.Equal("Plan", plan.Text);
            net.AnswerDialogs(DialogResult.OK);  // printed: the page gets the screen
            Handler(plan, "printToolStripMenuItem_Click", EventArgs.Empty);
            // Printing draws into m_memImage, which must then be the size of the primary screen.
            Assert.Equal(Screen.PrimaryScreen.Bounds.Size, Get<Bitmap>(plan, "m_memImage").Size);

            // Move mode is turned on before the drop.
            Get<CheckBox>(plan, "ModecheckBox").Checked = true;
            ListViewItem item = plan.iconListView.Items.Cast<ListViewItem>().First(i => i.Tag is CSiennaAM1);
            // DragEventArgs carries screen coordinates, so the target point 120, 80 in the list is
            // converted; the drop must map it back and store posX 120, posY 80.
            Point screen = plan.blueprintView.PointToScreen(new Point(120, 80));
            Handler(plan, "listView1_DragDrop", new DragEventArgs(new DataObject(item), 0, screen.X, screen.Y, DragDropEffects.Move, DragDropEffects.Move));
            Assert.Contains(item, plan.blueprintView.Items.Cast<ListViewItem>());

            string project = Path.Combine(net.Dir, "Wohnung.xml");
            net.AnswerDialogs(project);
            // Saving must write the positions into the project file and the plan picture beside
            // it, named after the project.
            Handler(form, "speichernToolStripMenuItem_Click", EventArgs.Empty);
            Assert.Contains("posX=\"120\" posY=\"80\"", File.ReadAllText(project));
            Assert.True(File.Exists(Path.Combine(net.Dir, "Wohnung.png")));

            net.AnswerDialogs(project);
            // Reopening the project and activating the plan rebuild it: one placed module, SM1
            // left in the icon list, the apartment name as caption and the 64 by 48 picture.
            Handler(form, "öffnenToolStripMenuItem_Click", EventArgs.Empty);
            Handler(plan, "DeviceBlueprint_Activated", EventArgs.Empty);
            ListViewItem placed = plan.blueprintView.Items.Cast<ListViewItem>().Single();
            Assert.Equal(new[] { 120, 80 }, new[] { ((CSiennaAM1)placed.Tag).posX, ((CSiennaAM1)placed.Tag).posY });
            Assert.Equal(new[] { "SM1" }, plan.iconListView.Items.Cast<ListViewItem>().Select(i => i.Text));
            Assert.Equal("Wohnung", plan.Text);
            Assert.Equal(new Size(64, 48), net.View.m_blueprintImage.Size);
            Assert.Equal(5, net.Dialogs.Count);  // the file and print dialogs and the size hint
        }
    }

    // 21. A click on the upper half of a push button on the plan switches its group on, a click on the actuator toggles it
    [Fact]
    public void SensorPressAndActuatorClickOnThePlan()
    {
        using (SiennaNetwork net = new SiennaNetwork(AM1, SM1.Replace("114 1 1", "114 1 2")))  // upper button on
        {
            Form1 form = Start(net);
            CSiennaAM1 am1 = Device<CSiennaAM1>(net);
            foreach (CSiennaDevice device in net.View.m_devMgr.GetAllDevices())
                device.posX = device.posY = 100 + 100 * device.element_addr;
            DeviceBlueprint plan = Plan(form);
            ListView view = plan.blueprintView;
            Func<Type, MouseEventArgs> click = type =>  // Mono selects the item after the handler
            {
                ListViewItem item = view.Items.Cast<ListViewItem>().First(i => i.Tag.GetType() == type);
                Rectangle icon = view.GetItemRect(item.Index, ItemBoundsPortion.Icon);
                // The press lands at the icon's horizontal middle, two pixels below its top,
                // inside the upper half of a push button.
                return new MouseEventArgs(MouseButtons.Left, 1, icon.X + icon.Width / 2, icon.Y + 2, 0);
            };
            ListViewItem actuator = view.Items.Cast<ListViewItem>().First(i => i.Tag == am1);

            // Press and release on the push button must switch the actuator on, both on the module
            // and in its list icon.
            Handler(plan, "listView1_MouseDown", click(typeof(CSiennaSM1)));
            Handler(plan, "listView1_MouseUp", click(typeof(CSiennaSM1)));
            Assert.Equal(1, Module(am1).device_state);
            Assert.Equal(5, actuator.ImageIndex);

            // A press alone on the actuator must toggle it off.
            Handler(plan, "listView1_MouseDown", click(typeof(CSiennaAM1)));
            Assert.Equal(0, Module(am1).device_state);
            Assert.Equal(6, actuator.ImageIndex);
            Assert.Empty(net.Dialogs);

            // a refresh of all modules that fails leaves the plan unlocked
            Get<System.ComponentModel.BackgroundWorker>(plan, "bckgWorkerUpdateDevices").DoWork += delegate { throw new IOException(); };
            // button1 starts the refresh; after the worker ends, the button must be enabled again,
            // the progress bar hidden and the cursor an arrow.
            Handler(plan, "button1_Click", EventArgs.Empty);
            WaitForWorker(plan, "bckgWorkerUpdateDevices");
            Assert.Equal(new[] { true, false }, new[] { Get<Button>(plan, "button1").Enabled, Get<ToolStripProgressBar>(plan, "toolStripProgressBar1").Visible });
            Assert.Equal(Cursors.Arrow, plan.Cursor);
        }
    }

}
