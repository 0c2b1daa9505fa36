using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Sienna;
using Xunit;

// Lines mended because they gave a wrong result in the jobs (issue 7).
public class SlipTests
{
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
            form.GetType().GetField("m_DeviceView", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(form, new CDeviceView(null, tree, (ListView)Field(form, "listView1")));
            Assert.Null(tree.SelectedNode);
            Assert.Null(Record.Exception(() => form.RefreshDisplayMethod(new nv_update_struct(), false)));
        }
    }
}
