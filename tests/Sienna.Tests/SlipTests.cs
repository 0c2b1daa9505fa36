/*
 * Checks single behaviours of the Sienna program's forms and device manager by building real
 * WinForms controls and device objects, then reaching their private fields and event tables
 * through reflection. Field reads private instance fields. Device builds one logical device from a
 * raw polled module through SiennaDeviceUtils.PopulateDeviceArray. DemoManager puts the manager's
 * static state into demo mode with a fixed active domain before constructing a manager, so each
 * test that uses a manager resets that shared state first. The last two tests drive a
 * SiennaNetwork built from a module description string and work through its views.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Sienna;
using WelsaTro;
using Xunit;

// Lines mended because they gave a wrong result in the jobs.
public class SlipTests
{
    /// <summary>
    /// Looks the field up on the owner's runtime type, where GetField does not see private fields
    /// declared on a base class. A wrong or inherited name therefore fails as a
    /// NullReferenceException, not as an assertion.
    /// </summary>
    static object Field(object owner, string name)
    {
        return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    [Fact]
    public void BlueprintTimerItemOpensTheTimerDialogNotTheAddressDialog()
    {
        using (DeviceBlueprint blueprint = new DeviceBlueprint())
        {
            ToolStripItem item = (ToolStripItem)Field(blueprint, "timerValToolStripMenuItem1");
            // Click handlers are kept in the Component's private Events list under a static key
            // object on ToolStripItem. The key is picked by a field name containing Click but not
            // Double, so the DoubleClick key is skipped.
            EventHandlerList events = (EventHandlerList)typeof(Component).GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(item);
            object clickKey = typeof(ToolStripItem).GetFields(BindingFlags.NonPublic | BindingFlags.Static)
                .First(f => f.Name.Contains("Click") && !f.Name.Contains("Double")).GetValue(null);
            Assert.Equal("timerValToolStripMenuItem_Click", events[clickKey].Method.Name);
        }
    }

    [Fact]
    public void ReportWithNothingSelectedRefreshesWithoutFailing()
    {
        using (Form1 form = new Form1())
        {
            TreeView tree = (TreeView)Field(form, "treeView1");
            // A view over the form's own tree and list is put in place before the refresh, so
            // RefreshDisplayMethod runs against a tree with no selected node, as the next
            // assertion confirms.
            form.GetType().GetField("m_DeviceView", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(form, new CDeviceView(null, tree, (ListView)Field(form, "listView1")));
            Assert.Null(tree.SelectedNode);
            // Record.Exception returns null when the call completes, so any exception thrown while
            // refreshing with no selection fails the test.
            Assert.Null(Record.Exception(() => form.RefreshDisplayMethod(new nv_update_struct(), false)));
        }
    }

    /// <summary>
    /// The parent link and the ownedDevices entry are both set, tying the raw module to its
    /// CLonDevice in both directions. The domain bytes 12, 3 and 171 match the active domain that
    /// DemoManager sets.
    /// </summary>
    static CSiennaDevice Device(byte baseType, byte swType, byte swVer, byte group, byte element, byte state, byte state2)
    {
        CLonDevice lon = new CLonDevice();
        CSiennaDevice raw = new CSiennaDevice();
        raw.parent = lon;
        lon.ownedDevices.Add(raw);
        raw.domain_id_low = 12; raw.nv_selector_hi = 3; raw.nv_selector_lo = 171;
        raw.group_addr = group; raw.element_addr = element; raw.base_type = baseType; raw.sw_type = swType; raw.sw_ver = swVer;
        raw.device_state = state; raw.device_state2 = state2; raw.online = true; raw.configured = true;
        return (CSiennaDevice)SiennaDeviceUtils.PopulateDeviceArray(new ArrayList { raw })[0];
    }

    static CSiennaDeviceMgr DemoManager()
    {
        // These are static fields, so the values persist for every manager created afterwards in
        // the same run.
        CSiennaDeviceMgr.m_programMode = ProgramMode.DEMO;
        CSiennaDeviceMgr.m_activeDomain = new sienna_domain { id_low = 12, id_high = 3, id_random = 171 };
        return new CSiennaDeviceMgr(null);
    }

    [Fact]
    public void SetCommandsAdvanceTheGroupsEventId()
    {
        CSiennaDeviceMgr mgr = DemoManager();
        // Each set command below uses its own group, so one command's effect on the event id
        // cannot hide another's. Each call must leave its group's id at 1.
        Func<int, int> eventId = g => (byte)mgr.eventIdArray[g];
        Assert.True(mgr.SetShadePosition(Device(72, 1, 129, 1, 1, 0, 0), 50)); Assert.Equal(1, eventId(1));
        Assert.True(mgr.SetShadePositionNew(Device(72, 2, 129, 2, 1, 0, 0), 50)); Assert.Equal(1, eventId(2));
        Assert.True(mgr.SetThermostat(Device(13, 0, 113, 3, 1, 0, 0), 20)); Assert.Equal(1, eventId(3));
        Assert.True(mgr.SetThermostatNew(Device(14, 0, 113, 4, 1, 0, 0), 20)); Assert.Equal(1, eventId(4));
        Assert.True(mgr.SetThermostatOffset(Device(14, 0, 113, 5, 1, 0, 0), 2)); Assert.Equal(1, eventId(5));
        Assert.True(mgr.SetDimmer(Device(68, 0, 113, 6, 1, 0, 0), 50, 1)); Assert.Equal(1, eventId(6));
        Assert.True(mgr.SetDimmerNew(Device(68, 1, 129, 7, 1, 0, 0), 50)); Assert.Equal(1, eventId(7));
    }

    [Fact]
    public void ActivationTakesTheSensorsEventIdWithoutShiftingOtherGroups()
    {
        CSiennaDeviceMgr mgr = DemoManager();
        // The device is injected straight into the private array, bypassing discovery. It sits in
        // group 1 with device_state 77.
        mgr.GetType().GetField("m_deviceArray", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(mgr, new ArrayList { Device(3, 0, 114, 1, 0, 77, 0) });
        // Group 9 has no device, so its preset value 33 must come through the table update
        // unchanged.
        mgr.eventIdArray[9] = (byte)33;
        mgr.UpdateEventIdTable(CSiennaDeviceMgr.m_activeDomain);
        // The table must stay at 256 entries after the update. Group 1 takes the sensor's state 77
        // as its event id.
        Assert.Equal(256, mgr.eventIdArray.Count);
        Assert.Equal((byte)77, mgr.eventIdArray[1]);
        Assert.Equal((byte)33, mgr.eventIdArray[9]);
    }

    [Fact]
    public void DeletingAModuleRemovesAllItsDevices()
    {
        using (SiennaNetwork net = new SiennaNetwork("04A1B2000111 12 3 171 1 1 67 3 113 1 0 0 0 0 0"))  // AM2LC: two channels
        {
            CSiennaDeviceMgr mgr = net.OpenView().m_devMgr;
            // BackgroundWorker.ReportProgress throws unless WorkerReportsProgress is true, so it
            // is set for any progress reporting FindNewDevices does.
            mgr.FindNewDevices(new BackgroundWorker { WorkerReportsProgress = true });
            Assert.Equal(2, mgr.deviceArray.Count);
            // Removing only the first channel must also take the module's other channel, leaving
            // the array empty.
            mgr.RemoveDevice((CSiennaDevice)mgr.deviceArray[0]);
            Assert.Empty(mgr.deviceArray);
        }
    }

    [Fact]
    public void BlueprintThermostatDialogShowsTheModulesSetPoint()
    {
        using (SiennaNetwork net = new SiennaNetwork("04A1B2000107 12 3 171 4 1 14 0 113 1 0 0 86 84 0"))  // set point 21 C
        {
            Form1 form = JobTests2.Start(net);
            // Each device gets position 100, 100 before the blueprint is opened.
            foreach (CSiennaDevice device in net.View.m_devMgr.GetAllDevices())
                device.posX = device.posY = 100;
            DeviceBlueprint plan = JobTests2.Plan(form);
            plan.blueprintView.Items.Cast<ListViewItem>().First(i => i.Tag is CSiennaSMTMPN).Selected = true;
            int shown = 0;
            // The dialog handler records the TemperatureSetting's tempValue, then cancels the
            // dialog.
            net.AnswerDialogs((Action<Form>)(f => { shown = ((TemperatureSetting)f).tempValue; f.DialogResult = DialogResult.Cancel; }));
            JobTests2.Handler(plan, "tempValToolStripMenuItem_Click", EventArgs.Empty);
            Assert.Equal(21, shown);
        }
    }
}
