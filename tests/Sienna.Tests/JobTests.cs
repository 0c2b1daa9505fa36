// Jobs 1-11, 20 and 22 and the rules they rest on, and SiennaNetwork (below): the stand-in network and the program
// started on it, which JobTests2.cs uses too.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Sienna;
using SIClassLibrary;
using WelsaTro;
using Xunit;

// A stand-in network written by the test, and the program started on it: Form1 as the user sees it
// (Form1_Load connects to the interface saved in the user settings), or a bare CDeviceView.
public class SiennaNetwork : IDisposable
{
    public const string Interface = "LON1";
    public readonly string Dir, NetworkFile, CommandFile;
    public Form1 Form;
    public CDeviceView View;
    public readonly List<string> Dialogs = new List<string>();  // caption: text of every modal dialog answered
    readonly Queue<object> m_answers = new Queue<object>();
    readonly HashSet<Form> m_answering = new HashSet<Form>();
    System.Windows.Forms.Timer m_dialogTimer;
    /// <summary>
    /// Field initialisers run before the constructor body and before any test changes the settings,
    /// so Dispose can restore what the user had.
    /// </summary>
    readonly string m_savedInterface = UserSettings.Default.NetworkInterface, m_savedProject = UserSettings.Default.CurrentProject;

    // modules: lines in the format of stubs/SIClassLibrary/network.txt
    public SiennaNetwork(params string[] modules)
    {
        // Closes the connection of the previous test first, so the single LDVInterface instance
        // does not keep reading the old network.
        LDVInterface.GetInstance().CloseConnection();
        DropListeners();
        Dir = Path.Combine(Path.GetTempPath(), "sienna-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Dir);
        NetworkFile = Path.Combine(Dir, "network.txt");
        CommandFile = NetworkFile + ".cmd";
        // The first line names the interface that StartForm and OpenView connect to; the modules
        // follow it.
        File.WriteAllLines(NetworkFile, new[] { "interface " + Interface }.Concat(modules));
        // Environment variables belong to the whole process: if two instances were alive, the one
        // made last would decide the network.
        Environment.SetEnvironmentVariable("SIENNA_NETWORK_FILE", NetworkFile);
        Environment.SetEnvironmentVariable("SIENNA_NETWORK_CMD", CommandFile);
    }

    // starts the program as if the last session had used this interface (or "Demo") and project
    public Form1 StartForm(string networkInterface = Interface, string project = "")
    {
        UserSettings.Default.NetworkInterface = networkInterface;
        UserSettings.Default.CurrentProject = project;
        // Started before Show, because Form1_Load may open a modal dialog and Show would not
        // return until that dialog is answered.
        AnswerDialogs();  // no dialog may hang a test
        Form = new Form1();
        Form.Show();
        Pump();
        View = Get<CDeviceView>(Form, "m_DeviceView");
        return Form;
    }

    // the device view alone, connected to the network (no Form1: inbound events are not handled)
    public CDeviceView OpenView()
    {
        View = new CDeviceView(StreamWriter.Null, new TreeView(), new ListView());
        Assert.True(View.m_devMgr.OpenNetworkInterface(Interface));
        return View;
    }

    // what a person does on a module: "servicepin <nid>", "press <nid> <button>", "power <nid> off|on"
    // (returns once the stand-in has read it)
    public void Person(string action)
    {
        File.AppendAllText(CommandFile, action + "\n");
        // Done when the reader's position has reached the byte length of the whole file, so every
        // action written so far has been read; each command ends in a one-byte "\n".
        Assert.True(WaitFor(() => Get<long>(LDVInterface.GetInstance(), "m_cmdPos") == new FileInfo(CommandFile).Length));
    }

    // answers the next modal dialogs (message boxes and file dialogs too), noting each in Dialogs; an answer is a
    // DialogResult, a file name for a file dialog, or an Action<Form> that fills the dialog in before OK; Cancel when none is left
    public void AnswerDialogs(params object[] answers)
    {
        foreach (object a in answers) m_answers.Enqueue(a);
        // Only one timer per instance: later calls just add answers to the queue, which is shared
        // across calls and used in dialog order, so answers must be queued in the order the
        // dialogs come up.
        if (m_dialogTimer != null) return;
        m_dialogTimer = new System.Windows.Forms.Timer { Interval = 50 };
        m_dialogTimer.Tick += delegate
        {
            // A copy, because answering and closing forms changes OpenForms while it is being
            // walked.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                if (f.Modal && f.Visible && f.DialogResult == DialogResult.None && m_answering.Add(f))
                {
                    // Only message boxes record their text; any other dialog is noted as its
                    // caption followed by ": ".
                    Dialogs.Add(f.Text + ": " + (f.GetType().Name == "MessageBoxForm" ? Get<string>(f, "msgbox_text") : ""));
                    object answer = m_answers.Count > 0 ? m_answers.Dequeue() : DialogResult.Cancel;
                    // Answering inside the tick could open or close dialogs while the timer is
                    // held; BeginInvoke runs Answer on a later pass of the message loop instead.
                    f.BeginInvoke((Action)(() => Answer(f, answer)));  // outside the tick: Mono holds a timer while it ticks
                }
        };
        m_dialogTimer.Start();
    }

    static void Answer(Form f, object answer)
    {
        // A file dialog's visible form only holds the dialog in its owner field; typing the name
        // and pressing its open/save button lets the dialog set its own result.
        if (answer is string && f.GetType().Name == "DialogForm")
        {
            object fileDialog = Get<object>(f, "owner");
            Get<ComboBox>(fileDialog, "fileNameComboBox").Text = (string)answer;
            Get<Button>(fileDialog, "openSaveButton").PerformClick();
        }
        else if (answer is Action<Form>)
            ((Action<Form>)answer)(f);
        // Left as it is when the file button or the action already closed the dialog; an action,
        // or a file name given to a dialog that is not a file dialog, ends as OK.
        if (f.DialogResult == DialogResult.None)
            f.DialogResult = answer is DialogResult ? (DialogResult)answer : DialogResult.OK;
    }

    // the device views of earlier tests (the program never drops one) must not hear this network
    static void DropListeners()
    {
        // Nulling the event field drops every handler at once, including those of views from
        // earlier tests that were never disposed; the two CSiennaEventHandler events are static,
        // so they outlive every Form1 as well.
        typeof(LDVInterface).GetField("LDVEvent", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(LDVInterface.GetInstance(), null);
        foreach (string e in new[] { "NvUpdateSentEvent", "CommandSentEvent" })
            typeof(CSiennaEventHandler).GetField(e, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
    }

    // pumps the UI thread (the program marshals to Form1 with Invoke) until the condition holds, at most 5 s
    public static bool WaitFor(Func<bool> condition, int ms = 5000)
    {
        DateTime end = DateTime.Now.AddMilliseconds(ms);
        while (!condition())
        {
            // The condition is tested before the deadline, so one that already holds returns true
            // without pumping; a timeout returns false rather than throwing.
            if (DateTime.Now > end) return false;
            Pump();
        }
        return true;
    }

    public static void Pump()
    {
        Application.DoEvents();
        // Keeps the loop from spinning: 5000 ms gives at most about 500 rounds.
        Thread.Sleep(10);
    }

    // private state of the program (fields and properties)
    public static T Get<T>(object o, string name)
    {
        // Walks the base types because a private field declared in a base class is not returned by
        // GetField on the derived type.
        for (Type t = o.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (f != null) return (T)f.GetValue(o);
        }
        // Falls back to a property; a name that is neither a field nor a property ends in a
        // NullReferenceException here.
        return (T)o.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o, null);
    }

    // texts of all tree nodes, depth first
    public static List<string> TreeTexts(TreeNodeCollection nodes, List<string> texts = null)
    {
        texts = texts ?? new List<string>();
        foreach (TreeNode n in nodes)
        {
            texts.Add(n.Text);
            TreeTexts(n.Nodes, texts);
        }
        return texts;
    }

    public void Dispose()
    {
        // Stopped first, so nothing answers dialogs while the windows are being torn down.
        if (m_dialogTimer != null) m_dialogTimer.Dispose();
        // Listeners go before the forms, so network events raised during teardown reach no
        // disposed view.
        DropListeners();
        if (Form != null)
        {
            StreamWriter log = Get<StreamWriter>(Form, "m_sw");
            if (log != null) log.Dispose();  // Form1_Load creates it anew
            Form.Dispose();  // no FormClosing: no save prompt
        }
        // Message boxes and other windows still open, such as the monitoring reports, would
        // otherwise be carried into the next test.
        foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            f.Dispose();
        LDVInterface.GetInstance().CloseConnection();
        UserSettings.Default.NetworkInterface = m_savedInterface;
        UserSettings.Default.CurrentProject = m_savedProject;
        // A directory that cannot be removed is left in the temp folder; only IOException is
        // swallowed.
        try { Directory.Delete(Dir, true); } catch (IOException) { }
    }
}

public class JobTests
{
    const string AM1 = "04A1B2000101 12  3  171 1 1 64 0 113 1 0 0 0 0 0";
    const string SM1 = "04A1B2000105 12  3  171 1 0 3  0 114 1 1 0 0 0 0";
    const string RF = "04A1B2000109 12  3  171 5 0 32 0 113 1 0 2 0 0 0 channel=1.1 channel=2.1";
    static readonly string[] Network = {
        AM1, SM1,
        "04A1B2000103 12  3  171 2   1   70   1  129 1  1    49  120 4   162",  // AMDRU dimmer
        "04A1B2000104 12  3  171 3   1   72   2  129 1  1    0   100 30  0",    // AM2POSN shutter
        "04A1B200010B 0   0  0   6   1   64   0  113 1  0    0   0   0   0",    // AM1 not configured
        "0500C3D4E5F6 foreign" };

    // 1. Start: the interface chosen in the dialog is connected, saved on exit and reconnected at the next start,
    // which reopens the last project
    [Fact]
    public void StartConnectsTheChosenInterfaceAndTheNextStartReconnectsIt()
    {
        using (SiennaNetwork net = new SiennaNetwork(AM1))
        {
            // The choose dialog comes up because StartForm is given an empty interface.
            net.AnswerDialogs((Action<Form>)(f => SiennaNetwork.Get<ComboBox>(f, "comboBoxNetworkInterface").Text = SiennaNetwork.Interface));
            Form1 form = net.StartForm("");
            Assert.True(SiennaNetwork.Get<bool>(form, "m_niConnected"));
            Assert.True(SiennaNetwork.Get<Button>(form, "buttonFindDevices").Enabled);
            ClickAndWait(form, "buttonFindDevices");
            string project = Path.Combine(net.Dir, "Haus.xml");
            net.AnswerDialogs(project, DialogResult.No);  // saved, no save prompt at exit
            Click(form, "speichernToolStripMenuItem");
            form.Close();
            Assert.Equal(SiennaNetwork.Interface, UserSettings.Default.NetworkInterface);
            string image = Path.Combine(net.Dir, "Haus.png");  // the project's plan image
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(32, 24)) bitmap.Save(image);

            // Assigned so Dispose cleans up the second form; it is made without StartForm, so it
            // starts from the settings the first form left at exit.
            Form1 next = net.Form = new Form1();
            next.Show();
            SiennaNetwork.Pump();
            Assert.True(SiennaNetwork.Get<bool>(next, "m_niConnected"));
            Assert.Equal(project, SiennaNetwork.Get<string>(next, "m_currentProject"));
            // Two spaces after the colon.
            Assert.Equal("SIENNA:  Haus.xml", next.Text);
            Assert.Equal(new System.Drawing.Size(32, 24), SiennaNetwork.Get<CDeviceView>(next, "m_DeviceView").m_blueprintImage.Size);
            Assert.Equal("Haus", DeviceBlueprint.m_name);
            Click(next, "speichernToolStripMenuItem");
            Assert.True(File.Exists(image));
            Assert.False(File.Exists(Path.ChangeExtension(image, ".jpg")));  // kept as it came, not as a stale .jpg beside it
            // The interface dialog, one file dialog and the exit prompt: the second Save writes to
            // the reopened project without a dialog.
            Assert.Equal(3, net.Dialogs.Count);
        }
    }

    static void Click(Form1 form, string control)
    {
        object c = SiennaNetwork.Get<object>(form, control);
        // Controls are either Buttons or ToolStripItems; anything else throws
        // InvalidCastException.
        if (c is Button) ((Button)c).PerformClick(); else ((ToolStripItem)c).PerformClick();
    }

    static List<string> Tree(Form1 form)
    {
        return SiennaNetwork.TreeTexts(SiennaNetwork.Get<TreeView>(form, "treeView1").Nodes);
    }

    static void ClickAndWait(Form1 form, string button)
    {
        Click(form, button);
        // buttonFindDevices being enabled again is taken as the sign that the operation has
        // finished, whichever button was clicked.
        Assert.True(SiennaNetwork.WaitFor(() => SiennaNetwork.Get<Button>(form, "buttonFindDevices").Enabled));
    }

    // 2. Find all modules: the tree shows the apartment with its groups and modules, foreign and unconfigured modules apart
    [Fact]
    public void FindAllModulesFillsTheTree()
    {
        using (SiennaNetwork net = new SiennaNetwork(Network))
        {
            Form1 form = net.StartForm();
            ClickAndWait(form, "buttonFindDevices");
            Assert.Equal(new[] { "Sienna-System", "Domain 12.171", "Gruppe A", "Hauptmodule", "SM1", "Untergruppe 1", "AM1 Schaltaktor",
                "Gruppe B", "Untergruppe 1", "AMDRU Universaldimmer", "Gruppe C", "Untergruppe 1", "AM2 Jalousie", "Fremde Module",
                "LON-Module", "Nicht konfigurierte Module", "Gruppe F", "Untergruppe 1", "AM1 Schaltaktor" }, Tree(form));
            Assert.Equal(new[] { "Domain 12.171", "Fremde Module", "Nicht konfigurierte Module" },
                SiennaNetwork.Get<ListView>(form, "listView1").Items.Cast<ListViewItem>().Select(i => i.Text));
            Assert.Empty(net.Dialogs);
        }
    }

    // 3. Find new modules: a module switched on later is added once; 4. or it is inserted by its service pin
    [Theory]
    [InlineData("buttonAddDevices")]
    [InlineData("buttonInsertModule")]
    public void ModuleSwitchedOnLaterIsAdded(string how)
    {
        using (SiennaNetwork net = new SiennaNetwork(AM1, SM1))
        {
            Form1 form = net.StartForm();
            // Switched off before the first search, so it can only come in through the later step.
            net.Person("power 04A1B2000101 off");
            ClickAndWait(form, "buttonFindDevices");
            Assert.DoesNotContain("AM1 Schaltaktor", Tree(form));
            net.Person("power 04A1B2000101 on");
            if (how == "buttonAddDevices")
                ClickAndWait(form, how);
            else
            {
                Click(form, how);
                net.Person("servicepin 04A1B2000101");
                Assert.True(SiennaNetwork.WaitFor(() => net.Dialogs.Count > 0));
                Assert.Contains("Das Modul wurde eingefügt", net.Dialogs[0]);
            }
            SiennaNetwork.Get<TreeView>(form, "treeView1").ExpandAll();
            Assert.Equal(new[] { "Sienna-System", "Domain 12.171", "Gruppe A", "Hauptmodule", "SM1", "Untergruppe 1", "AM1 Schaltaktor" }, Tree(form));
            // The module switched on later comes after SM1, and only once.
            Assert.Equal(new[] { "SM1", "AM1 Schaltaktor" }, net.View.m_devMgr.deviceArray.Cast<CSiennaDevice>().Select(d => d.device_label));
        }
    }

    static TreeNode Node(Form1 form, params string[] path)
    {
        TreeNodeCollection nodes = SiennaNetwork.Get<TreeView>(form, "treeView1").Nodes;
        TreeNode node = null;
        foreach (string text in path)
        {
            // First throws if a step of the path is missing; each step is expanded on the way
            // down.
            node = nodes.Cast<TreeNode>().First(n => n.Text == text);
            node.Expand();
            nodes = node.Nodes;
        }
        return node;
    }

    // 5. Refresh all modules, or the one selected in the list: a switch turned on by hand (unheard, no active
    // apartment) is shown on
    [Theory]
    [InlineData("buttonUpdateDevices")]
    [InlineData("refreshToolStripMenuItem")]
    public void RefreshShowsTheModulesState(string how)
    {
        using (SiennaNetwork net = new SiennaNetwork(AM1, SM1))
        {
            Form1 form = net.StartForm();
            ClickAndWait(form, "buttonFindDevices");
            TreeNode group = Node(form, "Sienna-System", "Domain 12.171", "Gruppe A", "Untergruppe 1");
            net.View.FillListView(group);
            ListViewItem item = SiennaNetwork.Get<ListView>(form, "listView1").Items[0];
            CSiennaDevice am1 = (CSiennaDevice)((TreeNode)item.Tag).Tag;
            Assert.Equal(6, group.Nodes[0].ImageIndex);
            net.Person("press 04A1B2000105 1");
            // Selection is only needed by the menu item, which refreshes the selected module; the
            // button refreshes them all.
            item.Selected = true;
            Click(form, how);
            Assert.True(SiennaNetwork.WaitFor(() => Node(form, "Sienna-System", "Domain 12.171", "Gruppe A", "Untergruppe 1", "AM1 Schaltaktor").ImageIndex == 5));
            Assert.Equal(1, am1.device_state);
            Assert.Empty(net.Dialogs);
        }
    }

    // 6. Save the modules found as a project, close it (no save), open it again, save it as another file and save it
    // again (the same project each time), then exit: the save prompt, cancelled, keeps the window open; so does its
    // file dialog, cancelled
    [Fact]
    public void SaveCloseOpenSaveAsSaveAndExitPrompt()
    {
        using (SiennaNetwork net = new SiennaNetwork(Network.Concat(new[] { RF }).ToArray()))
        {
            Form1 form = net.StartForm();
            ClickAndWait(form, "buttonFindDevices");
            List<string> found = Tree(form);
            string project = Path.Combine(net.Dir, "Haus.xml"), copy = Path.Combine(net.Dir, "Kopie.xml");
            // In order: save file dialog, No to the prompt on close, open file dialog, save-as
            // file dialog, Cancel to the prompt at exit.
            net.AnswerDialogs(project, DialogResult.No, project, copy, DialogResult.Cancel);
            Click(form, "speichernToolStripMenuItem");
            Assert.Matches("^SIENNA:  .*Haus.xml$", form.Text);
            // The file may start with a UTF-8 byte order mark.
            Assert.StartsWith("<?xml", File.ReadAllText(project).TrimStart('\uFEFF'));
            Click(form, "schließenToolStripMenuItem");
            Assert.Empty(Tree(form));
            Assert.Equal("SIENNA", form.Text);

            Click(form, "öffnenToolStripMenuItem");
            SiennaNetwork.Get<TreeView>(form, "treeView1").ExpandAll();
            Assert.Equal(found, Tree(form));
            Click(form, "speichernUnterToolStripMenuItem");
            Assert.Matches("^SIENNA:  .*Kopie.xml$", form.Text);
            Assert.Equal(File.ReadAllText(project), File.ReadAllText(copy));
            // Deleted so the following plain Save proves it writes to the save-as file, without a
            // dialog.
            File.Delete(copy);
            Click(form, "speichernToolStripMenuItem");
            Assert.Equal(File.ReadAllText(project), File.ReadAllText(copy));

            form.Close();
            Assert.True(form.Visible);
            net.AnswerDialogs(DialogResult.Yes, DialogResult.Cancel);  // save, but cancel the file dialog
            form.Close();
            Assert.True(form.Visible);
            Assert.Equal(Enumerable.Repeat("SIENNA: Sollen die Änderungen gespeichert werden?", 3),
                net.Dialogs.Where(d => d.StartsWith("SIENNA")));
        }
    }

    // 7. Export the device list of the modules found
    [Fact]
    public void ExportTheDeviceList()
    {
        using (SiennaNetwork net = new SiennaNetwork(AM1, SM1))
        {
            Form1 form = net.StartForm();
            ClickAndWait(form, "buttonFindDevices");
            string list = Path.Combine(net.Dir, "Liste.txt");
            net.AnswerDialogs(list);
            Click(form, "createDeviceListToolStripMenuItem");
            // Skip(2) passes over the two header lines; the device type of SM1 holds a line break,
            // so it takes two lines of the file.
            Assert.Equal(new[] { "Domain 12.171", " ", "  Gruppe: Gruppe A (G_Adresse = A)", " ",
                "    Untergruppe: Hauptmodule (G_Adresse = A, E_Adresse = 0)", "      Gerätetyp:: Wippe",
                "(Standard-Schaltstelle);  Name:: SM1;  NeuronId:: 4.161.178.0.1.5;  ", " ",
                "    Untergruppe: Untergruppe 1 (G_Adresse = A, E_Adresse = 1)",
                "      Gerätetyp:: AM1 Schaltaktor;  Name:: AM1 Schaltaktor;  NeuronId:: 4.161.178.0.1.1;  " },
                File.ReadAllLines(list).Skip(2).Take(10));
        }
    }

    // the modules of the demo project: the stand-in's own network file
    static string[] DemoNetwork { get { return File.ReadAllLines(Path.Combine(Path.GetDirectoryName(typeof(LDVInterface).Assembly.Location), "network.txt")); } }

    static string Demo { get { return Path.Combine(Path.GetDirectoryName(typeof(Form1).Assembly.Location), "SiennaDemo.xml"); } }

    // opens the demo project (a real saved one) and activates its apartment the secure way: while the hint is shown,
    // the service pin of one of its modules is pressed
    static Form1 OpenDemoAndActivate(SiennaNetwork net)
    {
        Form1 form = net.StartForm();
        string project = Path.Combine(net.Dir, "Haus.xml");
        // Works on a copy, so saves never write the demo file beside the program.
        File.Copy(Demo, project);
        net.AnswerDialogs(project);
        Click(form, "öffnenToolStripMenuItem");
        Activate(net, form);
        return form;
    }

    static void Activate(SiennaNetwork net, Form1 form)
    {
        Label active = SiennaNetwork.Get<Label>(form, "labelActiveDomain");
        // Runs inside the modal hint dialog: the pin is pressed and the label waited for before
        // the dialog gets OK; the wait's result is not checked here, only the label afterwards.
        net.AnswerDialogs((Action<Form>)(f =>
        {
            net.Person("servicepin 04A1B2000105");
            SiennaNetwork.WaitFor(() => active.Text != "Keine Domain aktiv");
        }));
        Click(form, "buttonActivate");
    }

    static TreeNode AM1Node(Form1 form)
    {
        return Node(form, "Sienna-System", "Domain 12.171", "Gruppe A", "Untergruppe 1", "AM1 Schaltaktor");
    }

    // 11. Activate the apartment of the project (see OpenDemoAndActivate); 20. then a sensor press switches the actuator
    // of its group and its report from the network updates the module shown
    [Fact]
    public void ActivatedApartmentShowsTheSensorPressOnTheActuator()
    {
        using (SiennaNetwork net = new SiennaNetwork(Network))
        {
            Form1 form = OpenDemoAndActivate(net);
            Assert.Equal("Aktive Domain: Domain 12.171", SiennaNetwork.Get<Label>(form, "labelActiveDomain").Text);
            Assert.Equal(6, AM1Node(form).ImageIndex);
            net.Person("press 04A1B2000105 1");
            Assert.True(SiennaNetwork.WaitFor(() => AM1Node(form).ImageIndex == 5));
            Assert.Equal(1, ((CSiennaDevice)AM1Node(form).Tag).device_state);
        }
    }

    // 8. Message log: shown, it gets the traffic both ways, is saved and cleared
    [Fact]
    public void MessageLogShowsTheTrafficAndIsSavedAndCleared()
    {
        using (SiennaNetwork net = new SiennaNetwork(Network))
        {
            Form1 form = OpenDemoAndActivate(net);
            RichTextBox log = SiennaNetwork.Get<RichTextBox>(form, "logScreen");
            // Setting Checked directly is enough to show the log window.
            SiennaNetwork.Get<ToolStripMenuItem>(form, "statusfensterToolStripMenuItem").Checked = true;
            Assert.True(log.Visible);
            net.Person("press 04A1B2000105 1");
            Assert.True(SiennaNetwork.WaitFor(() => log.Text.Contains("STATUS_on")));
            net.View.FillListView(Node(form, "Sienna-System", "Domain 12.171", "Gruppe A", "Untergruppe 1"));
            SiennaNetwork.Get<ListView>(form, "listView1").Items[0].Selected = true;
            Click(form, "ausToolStripMenuItem");
            Assert.True(SiennaNetwork.WaitFor(() => log.Text.Contains("STATUS_off")));
            string[] traffic = { "MESSAGE LOG",
                "<< Befehl: ON (1);   Gruppe: 1;   Untergruppe: 0;   Event: 1;   Wert: 0",
                "<< Befehl: STATUS_on (10);   Gruppe: 1;   Untergruppe: 1;   Event: 1;   Wert: 0",
                ">> Befehl: OFF (2);   Gruppe: 1;   Untergruppe: 1;   Event: 2;   Wert: 0",
                "<< Befehl: STATUS_off (9);   Gruppe: 1;   Untergruppe: 1;   Event: 2;   Wert: 0" };
            // Drops blank lines and the timestamp in front of the arrows: "12:00:01 << Befehl:
            // ..." becomes "<< Befehl: ...", while "MESSAGE LOG" has no arrow and stays as it is.
            Func<IEnumerable<string>, IEnumerable<string>> untimed = lines => lines.Where(l => l != "").Select(l => Regex.Replace(l, "^.*? (<<|>>) ", "$1 "));
            Assert.Equal(traffic, untimed(log.Lines));

            string saved = Path.Combine(net.Dir, "log.txt");
            net.AnswerDialogs(saved);
            Click(form, "saveLogToolStripMenuItem");
            Assert.Equal(traffic, untimed(File.ReadAllLines(saved)));
            Click(form, "clearLogToolStripMenuItem");
            Assert.Equal("MESSAGE LOG", log.Text);
        }
    }

    // 10. Extend an apartment from one of its modules: the unconfigured module joins it
    [Fact]
    public void ExtendAnApartmentTakesInTheUnconfiguredModule()
    {
        using (SiennaNetwork net = new SiennaNetwork(Network))
        {
            Form1 form = net.StartForm();
            ClickAndWait(form, "buttonFindDevices");
            net.View.FillListView(Node(form, "Sienna-System", "Domain 12.171", "Gruppe A", "Hauptmodule"));
            SiennaNetwork.Get<ListView>(form, "listView1").Items[0].Selected = true;
            net.AnswerDialogs(DialogResult.Yes);
            Click(form, "wohnungAnlegenToolStripMenuItem");
            SiennaNetwork.Get<TreeView>(form, "treeView1").ExpandAll();
            Assert.Equal(new[] { "Sienna-System", "Domain 12.171", "Gruppe A", "Hauptmodule", "SM1", "Untergruppe 1", "AM1 Schaltaktor",
                "Gruppe B", "Untergruppe 1", "AMDRU Universaldimmer", "Gruppe C", "Untergruppe 1", "AM2 Jalousie",
                "Gruppe F", "Untergruppe 1", "AM1 Schaltaktor", "Fremde Module", "LON-Module" }, Tree(form));
            // Only the extension question comes up; the unconfigured group now sits under the
            // domain.
            Assert.Equal(new[] { "Wohnung erweitern: Die Wohnung wird um die neuen Module erweitert. Fortfahren?" }, net.Dialogs);
        }
    }

    // 9. Online monitoring: a module that goes off and on again is reported and written to the alarm log
    [Fact]
    public void OnlineMonitoringReportsAModuleOfflineAndOnlineAgain()
    {
        using (SiennaNetwork net = new SiennaNetwork(DemoNetwork))
        {
            Form1 form = OpenDemoAndActivate(net);
            ToolStripMenuItem monitor = SiennaNetwork.Get<ToolStripMenuItem>(form, "checkStatusToolStripMenuItem");
            monitor.PerformClick();  // checks it: the alarm log is opened, the check runs every 10 minutes
            SiennaNetwork.Get<System.Windows.Forms.Timer>(form, "timerStatusChecker").Interval = 50;
            // The path is taken from the open file while monitoring runs.
            string alarmLog = ((FileStream)SiennaNetwork.Get<StreamWriter>(net.View.m_devMgr, "m_alarmLogFile").BaseStream).Name;
            Func<string, bool> shown = text => SiennaNetwork.WaitFor(() => Application.OpenForms.OfType<SiennaMsgBox>().Any(b => b.message == text));
            net.Person("power 04A1B2000101 off");
            Assert.True(shown("Gerät A, 1:\r\nModul ist offline."));
            net.Person("power 04A1B2000101 on");
            Assert.True(shown("Gerät A, 1:\r\nModul ist wieder online."));
            // Unchecking ends monitoring, which writes the last line to the alarm log.
            monitor.PerformClick();
            string[] lines = File.ReadAllLines(alarmLog);
            // Deleted before the assertion, so a failure leaves no file behind.
            File.Delete(alarmLog);
            // Lines starting with "Datum" differ from run to run.
            Assert.Equal(new[] { "Online-Überwachung gestartet", "Gerät A, 1:", "Modul ist offline.", "Gerät A, 1:", "Modul ist wieder online.", "Online-Überwachung beendet" },
                lines.Where(l => !l.StartsWith("Datum") && l.Trim() != ""));
        }
    }

    // 22. Product activation: the key entered is stored (in the program's registry key, which the installer creates)
    // and shown again the next time
    [Fact]
    public void ProductActivationStoresTheKey()
    {
        using (SiennaNetwork net = new SiennaNetwork(AM1))
        using (RegistryKey software = Registry.CurrentUser.CreateSubKey("SOFTWARE"))
        {
            // Lets finally remove the subkey only if this test made it.
            bool hadCompany = software.OpenSubKey("Velvedor") != null;
            object oldKey;
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(AppUtils.GetKeyBase()))
            {
                // The user's key is kept and removed, so the test starts without a key; finally
                // puts it back.
                oldKey = key.GetValue("NI_KEY");
                key.DeleteValue("NI_KEY", false);
            }
            try
            {
                Form1 form = net.StartForm();
                string shown = null;
                Form dialog = null;
                Action<Form> enter = f =>
                {
                    dialog = f;
                    MaskedTextBox box = SiennaNetwork.Get<MaskedTextBox>(f, "LKeyMaskedTextBox");
                    box.Focus();
                    // Typed in lower case without dashes, the key is read back and stored as
                    // "1-A-2-B-3-C-4".
                    box.Text = "1a2b3c4";
                    SiennaNetwork.Get<Button>(f, "button_OK").Focus();  // validates the key
                    SiennaNetwork.Get<Button>(f, "button_OK").PerformClick();
                };
                Action<Form> look = f => shown = SiennaNetwork.Get<MaskedTextBox>(f, "LKeyMaskedTextBox").Text;
                // m_activated is static and may already be set by the registry or an earlier test;
                // then a question comes before the key dialog.
                if (ChooseNetworkInterface.m_activated) net.AnswerDialogs(DialogResult.OK);  // "enter a new key?"
                net.AnswerDialogs(enter, DialogResult.OK);
                Click(form, "ActivateProductToolStripMenuItem");
                Assert.True(dialog.IsDisposed);  // it owns the message box: undisposed, Mono's finalizer ends the program
                if (ChooseNetworkInterface.m_activated) net.AnswerDialogs(DialogResult.OK);
                net.AnswerDialogs(look);
                Click(form, "ActivateProductToolStripMenuItem");

                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(AppUtils.GetKeyBase()))
                    Assert.Equal("1-A-2-B-3-C-4", key.GetValue("NI_KEY"));
                Assert.Equal("1-A-2-B-3-C-4", shown);
                Assert.Contains("SIENNA: Der Lizenzschlüssel wurde gespeichert.", net.Dialogs);
            }
            finally
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(AppUtils.GetKeyBase()))
                    if (oldKey != null) key.SetValue("NI_KEY", oldKey); else key.DeleteValue("NI_KEY", false);
                if (!hadCompany) software.DeleteSubKeyTree("Velvedor");
            }
        }
    }

    // Rules: an unknown interface falls back to demo mode; a command to a module outside the active apartment is not
    // sent; a module that does not answer a refresh is shown offline; a file that is not a Sienna project is refused
    [Fact]
    public void UnknownInterfaceFallsBackToDemoMode()
    {
        using (SiennaNetwork net = new SiennaNetwork(AM1))
        {
            // The network file only names LON1.
            Form1 form = net.StartForm("LON9");
            Assert.Equal(new[] { "SIENNA: Keine Verbindung zur Netzwerkschnittstelle. Das Programm läuft im Demo-Modus." }, net.Dialogs);
            Assert.Equal(ProgramMode.DEMO, SiennaNetwork.Get<ProgramMode>(form, "m_programMode"));
            Assert.Equal(ProgramMode.DEMO, CSiennaDeviceMgr.m_programMode);
            Assert.False(SiennaNetwork.Get<Button>(form, "buttonFindDevices").Enabled);
        }
    }

    [Fact]
    public void CommandToAModuleOutsideTheActiveApartmentIsNotSent()
    {
        // The third module is the only one of Domain 14.99; activation uses the pin of SM1, which
        // lies in Domain 12.171.
        using (SiennaNetwork net = new SiennaNetwork(AM1, SM1, "04A1B200010C 14 5 99 1 1 64 0 113 1 0 0 0 0 0"))
        {
            Form1 form = net.StartForm();
            ClickAndWait(form, "buttonFindDevices");
            Activate(net, form);
            RichTextBox log = SiennaNetwork.Get<RichTextBox>(form, "logScreen");
            SiennaNetwork.Get<ToolStripMenuItem>(form, "statusfensterToolStripMenuItem").Checked = true;
            TreeNode group = Node(form, "Sienna-System", "Domain 14.99", "Gruppe A", "Untergruppe 1");
            net.View.FillListView(group);
            SiennaNetwork.Get<ListView>(form, "listView1").Items[0].Selected = true;
            Click(form, "einToolStripMenuItem");
            // A short wait, with its result ignored, gives a wrongly sent command time to appear
            // in the log.
            SiennaNetwork.WaitFor(() => log.Text.Contains(">>"), 300);
            Assert.Equal("MESSAGE LOG", log.Text);
            Assert.Equal(0, ((CSiennaDevice)group.Nodes[0].Tag).device_state);
            Assert.Equal(6, group.Nodes[0].ImageIndex);
        }
    }

    [Fact]
    public void ModuleThatDoesNotAnswerIsShownOffline()
    {
        using (SiennaNetwork net = new SiennaNetwork(AM1, SM1))
        {
            Form1 form = net.StartForm();
            ClickAndWait(form, "buttonFindDevices");
            net.Person("power 04A1B2000101 off");
            ClickAndWait(form, "buttonUpdateDevices");
            Assert.False(((CSiennaDevice)AM1Node(form).Tag).online);
            Assert.Equal(7, AM1Node(form).ImageIndex);
            Assert.True(((CSiennaDevice)Node(form, "Sienna-System", "Domain 12.171", "Gruppe A", "Hauptmodule", "SM1").Tag).online);
        }
    }

    [Fact]
    public void FileThatIsNotASiennaProjectIsRefused()
    {
        using (SiennaNetwork net = new SiennaNetwork(AM1, SM1))
        {
            Form1 form = net.StartForm();
            ClickAndWait(form, "buttonFindDevices");
            string other = Path.Combine(net.Dir, "Andere.xml");
            // Plain text, not XML.
            File.WriteAllText(other, "Rechnung Nr. 1: Lampe");
            List<string> found = Tree(form);
            string title = form.Text;
            net.AnswerDialogs(other);
            Click(form, "öffnenToolStripMenuItem");
            Assert.Contains(net.Dialogs, d => d.EndsWith("Ungültige Projektdatei."));
            Assert.Equal(title, form.Text);
            // No project was opened or saved before, so it stays empty.
            Assert.Equal("", SiennaNetwork.Get<string>(form, "m_currentProject"));
            Assert.Equal(found, Tree(form));
        }
    }
}
