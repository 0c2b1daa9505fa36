// Stand-in for the LonWorks network-interface driver (SIClassLibrary). These machines have no interface
// hardware, so LDVInterface simulates a small network of Sienna modules instead. The modules are read from the
// network file (env SIENNA_NETWORK_FILE, default network.txt beside this dll; its format is described in that file).
// What a person does on a module is a line appended to the command file (env SIENNA_NETWORK_CMD,
// default <network file>.cmd); <nid> is the module's 12-digit hex Neuron ID:
//   servicepin <nid>        press the module's service pin
//   press <nid> <button>    press a sensor button: 1 = upper (on / up), 2 = lower (off / down), 3 = stop;
//                           a sensor set to unmarked (sw_switch 0) toggles
//   power <nid> off|on      cut or restore the module's power
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

public struct nid_struct { public byte nid_bit0, nid_bit1, nid_bit2, nid_bit3, nid_bit4, nid_bit5; }
public struct pid_struct { public byte pid0, pid1, pid2, pid3, pid4, pid5, pid6, pid7; }
public struct nv_update_struct { public byte selector_lo, selector_hi, addr_g, addr_e, cmd, event_id, payload, payload_ext1; }
public struct exp_msg_struct { public byte msgCode, address_lo, address_hi, random, byte0, byte1, byte2, byte3, byte4, byte5, byte6, byte7; }
public struct deviceData
{
    public bool response_rcvd;
    public byte domain_id_low, nv_selector_hi, nv_selector_lo, group_addr, element_addr, device_type, sw_switch,
        sw_type, sw_ver, hw_ver, device_state, device_state1, device_state2, device_state3;
}
public struct PT1000Data { public bool response_rcvd; public short min_send_time, max_send_time, send_delta, temp_offset, calibration_count; }
public struct rfChannelData { public byte byte0, byte1, byte2, byte3, byte4, byte5, byte6, byte7; }
public enum LDVMsgKind { ServicePin, NvUpdate, Explicit }
public class LDVEventArgs : EventArgs
{
    public LDVMsgKind Kind;
    public nid_struct Nid;
    public pid_struct Pid;
    public nv_update_struct Nv;
    public exp_msg_struct Msg;
}
public delegate void LDVEventHandler(object sender, LDVEventArgs e);

namespace SIClassLibrary
{
    public class LDVInterface
    {
        // Sienna command codes and explicit message codes (as in WelsaTro.SiennaDeviceUtils)
        const byte ON = 1, OFF = 2, SWITCH = 3, GO_UP = 5, GO_DOWN = 6, STOP = 7, STOP_GO = 8,
            STATUS_OFF = 9, STATUS_ON = 10, STATUS_STOP = 11, STATUS_GO_DOWN = 15, STATUS_GO_UP = 16,
            SET_VALUE = 17, REPORT_VALUE = 18, SET_DIM_VALUE = 19, REPORT_DIM_VALUE = 20, SET_MOTOR_POS = 21,
            REPORT_MOTOR_POS = 22, SET_TEMP = 25, REPORT_SET_TEMP = 27, REPORT_CURRENT = 30, REPORT_THRESHOLD = 31,
            REPORT_CHANNEL = 32, REPORT_RFE_STATE = 0x36, REPORT_PL_STATE = 0x37;

        // what a module does, chosen by its base type (ShutterPos reports its position as a value, ShutterPosN as motor position)
        enum Kind { Other, Switch, Current, CurrentN, Dimmer, DimmerRU, Shutter, ShutterPos, ShutterPosN, Sensor, ShutterSensor, Thermostat, Combo, Gateway, PT1000, EnOcean }

        class Module
        {
            public nid_struct nid;
            public bool foreign, powered = true, timed;  // timed: SM1LT, SAM1LT report their timer as the state's high nibble
            public Kind kind;
            public byte dom, hi, lo, grp, ele, type, swType, swVer, hwVer, swSw, st, st1, st2, st3;
            public byte lastEvent, timer, subnet, node;
            public ushort threshold;
            public short[] pt = { 10, 600, 50, 0, 0 };  // PT1000 min/max send time, send delta, offset, calibration count
            public ArrayList channels = new ArrayList();  // gateway channels as byte[] {g, e}; RFE: 8-byte RF, 4-byte PL entries
            public DateTime runStart;  // shutter run from runFrom to runTo (positions 0..200)
            public int runFrom, runTo;
        }

        static LDVInterface s_instance;
        readonly object m_lock = new object();
        List<Module> m_modules = new List<Module>();
        List<KeyValuePair<DateTime, Action>> m_queue = new List<KeyValuePair<DateTime, Action>>();
        Dictionary<byte, byte> m_addressTable = new Dictionary<byte, byte>();
        StreamWriter m_log;
        string m_cmdFile, m_niName;
        long m_cmdPos;
        DateTime m_lastDue;
        bool m_open;
        int m_generation;
        byte m_activeDomain, m_msgTag;
        Random m_random = new Random();

        public event LDVEventHandler LDVEvent;

        public static LDVInterface GetInstance()
        {
            if (s_instance == null)
                s_instance = new LDVInterface();
            return s_instance;
        }

        public StreamWriter logStream { set { m_log = value; } }
        public CultureInfo UILanguage { get; set; }

        public bool OpenConnection(string niName)
        {
            string netFile = Environment.GetEnvironmentVariable("SIENNA_NETWORK_FILE");
            if (string.IsNullOrEmpty(netFile))
                netFile = Path.Combine(Path.GetDirectoryName(typeof(LDVInterface).Assembly.Location), "network.txt");
            m_cmdFile = Environment.GetEnvironmentVariable("SIENNA_NETWORK_CMD");
            if (string.IsNullOrEmpty(m_cmdFile))
                m_cmdFile = netFile + ".cmd";
            int gen;
            lock (m_lock)
            {
                if (m_open)
                    return niName == m_niName;
                Load(netFile);
                if (niName != m_niName)
                {
                    Log("interface " + niName + " not found");
                    return false;
                }
                m_cmdPos = File.Exists(m_cmdFile) ? new FileInfo(m_cmdFile).Length : 0;
                m_open = true;
                gen = ++m_generation;
            }
            new Thread(delegate () { Run(gen); }) { IsBackground = true, Name = "LDV network" }.Start();
            Log("opened " + niName + " with " + m_modules.Count + " modules from " + netFile);
            return true;
        }

        public void CloseConnection()
        {
            lock (m_lock) { m_open = false; m_activeDomain = 0; }
            lock (m_queue)
            {
                m_queue.Clear();
                Monitor.Pulse(m_queue);
            }
            Log("closed " + m_niName);
        }

        public bool QueryDomain() { return m_open; }

        public bool ActivateDomain(byte domainId)
        {
            lock (m_lock) m_activeDomain = m_open ? domainId : (byte)0;
            Log("domain " + domainId + (m_open ? " active" : " not activated"));
            return m_open;
        }

        public void DeactivateDomain()
        {
            lock (m_lock) m_activeDomain = 0;
        }

        public bool SetGroupAddress(byte idx, byte grpAddr, byte type, byte a, byte b)
        {
            lock (m_lock) m_addressTable[idx] = grpAddr;
            return m_open;
        }

        public bool UpdateNV(byte cmd, byte eventId, byte payload, byte domainId, byte gAddr, byte eAddr, byte selLo, byte selHi)
        {
            List<LDVEventArgs> msgs = new List<LDVEventArgs>();
            lock (m_lock)
            {
                if (!m_open || m_activeDomain == 0 || domainId != m_activeDomain)
                    return false;
                Log("NV update " + gAddr + "/" + eAddr + " cmd " + cmd + " payload " + payload);
                Deliver(domainId, selHi, selLo, gAddr, eAddr, cmd, eventId, payload, msgs);
            }
            Post(msgs);
            return true;
        }

        public void HardResetDevice(nid_struct nid)
        {
            lock (m_lock)
            {
                Module m = Reach(nid);
                if (m == null) return;
                m.dom = m.hi = m.lo = 0;
                m.channels.Clear();
                if (m.kind == Kind.Gateway) m.st = 0;
            }
        }

        public void GetChannelData(nid_struct nid, byte chCode)
        {
            List<LDVEventArgs> msgs = new List<LDVEventArgs>();
            lock (m_lock)
            {
                Module m = Reach(nid);
                if (m == null) return;
                for (int i = 0; i < m.channels.Count; i++)
                {
                    byte[] ch = (byte[])m.channels[i];
                    if (chCode == 0 && ch.Length > 2)  // RFE: RF and PL channels come as explicit messages
                        msgs.Add(Explicit(m, ch.Length == 8 ? REPORT_RFE_STATE : REPORT_PL_STATE, ch));
                    else if (chCode != 0 && ch.Length == 2)
                        Emit(m, m.grp, ch[1], REPORT_CHANNEL, (byte)(i + 1), ch[0], 0, msgs);
                }
            }
            Post(msgs);
        }

        public void GetThreshold(nid_struct nid)
        {
            List<LDVEventArgs> msgs = new List<LDVEventArgs>();
            lock (m_lock)
            {
                Module m = Reach(nid);
                if (m != null && (m.kind == Kind.Current || m.kind == Kind.CurrentN))
                    Emit(m, m.grp, m.ele, REPORT_THRESHOLD, (byte)m.threshold, (byte)(m.threshold >> 8), 0, msgs);
            }
            Post(msgs);
        }

        // creates a domain on an unconfigured module (or extends the module's domain): every unconfigured module joins it
        public void SendHelloMessage(nid_struct nid)
        {
            lock (m_lock)
            {
                Module m = Reach(nid);
                if (m == null) return;
                if (m.dom == 0)
                {
                    byte dom = 1;
                    while (m_modules.Exists(x => x.dom == dom)) dom++;
                    m.dom = dom;
                    m.hi = (byte)m_random.Next(16);
                    m.lo = (byte)m_random.Next(256);
                    m_activeDomain = dom;  // the interface joins the domain it creates
                    Log("new domain " + m.dom + "." + m.hi + "." + m.lo);
                }
                foreach (Module x in m_modules)
                    if (x.powered && !x.foreign && x.dom == 0)
                    {
                        x.dom = m.dom; x.hi = m.hi; x.lo = m.lo;
                    }
            }
        }

        public void SetRotarySwitches(nid_struct nid, byte gAddr, byte eAddr)
        {
            lock (m_lock)
            {
                Module m = Reach(nid);
                if (m == null) return;
                if (m.kind == Kind.Gateway)
                {
                    // learning a known channel again removes it
                    int i = m.channels.Count - 1;
                    while (i >= 0 && !(((byte[])m.channels[i])[0] == gAddr && ((byte[])m.channels[i])[1] == eAddr)) i--;
                    if (i >= 0) m.channels.RemoveAt(i); else m.channels.Add(new byte[] { gAddr, eAddr });
                    m.st = (byte)m.channels.Count;
                }
                else if (m.kind == Kind.EnOcean && gAddr >= 0x90)
                {
                    // PL channels {g, 0, e, value}: 0xE0 | g assigns one, 0xA0 | g deletes it, 0x90 deletes them all
                    for (int i = m.channels.Count - 1; i >= 0; i--)
                    {
                        byte[] ch = (byte[])m.channels[i];
                        if (ch.Length == 4 && (gAddr == 0x90 || (ch[0] == (gAddr & 0x0F) && ch[2] == eAddr)))
                            m.channels.RemoveAt(i);
                    }
                    if (gAddr >= 0xE0) m.channels.Add(new byte[] { (byte)(gAddr & 0x0F), 0, eAddr, 0xFF });  // 0xFF: no value yet
                }
                else if (m.kind == Kind.DimmerRU && eAddr == 0x80)
                    m.st = (byte)((m.st & 0x0F) | ((gAddr / 20) << 4));
                else if (m.kind == Kind.DimmerRU && eAddr == 0x81)
                    m.st3 = gAddr;
                else
                {
                    m.grp = gAddr; m.ele = eAddr;
                }
            }
        }

        public void SetSlidingSwitch(nid_struct nid, byte swPos)
        {
            lock (m_lock)
            {
                Module m = Reach(nid);
                if (m == null || (m.kind == Kind.Gateway && swPos == 0)) return;  // 0 ends a gateway's learn mode
                if ((m.kind == Kind.ShutterPos || m.kind == Kind.ShutterPosN) && swPos >= 5)
                    m.st2 = swPos;  // run time in seconds
                else if (m.kind == Kind.DimmerRU)
                {
                    m.swSw = (byte)(swPos & 0x03); m.st2 = (byte)(swPos & 0x7C);
                }
                else
                {
                    m.swSw = (byte)(swPos & 0x0F); m.timer = (byte)(swPos >> 4);
                }
            }
        }

        // parameter 1..5 selects min send time, max send time, send delta, offset, calibration count
        public void SetPT1000Cfg(nid_struct nid, byte hValue, byte lValue, byte parameter)
        {
            lock (m_lock)
            {
                Module m = Reach(nid);
                if (m != null && parameter >= 1 && parameter <= 5)
                    m.pt[parameter - 1] = (short)(hValue << 8 | lValue);
            }
        }

        public void WriteRFChannel(nid_struct nid, rfChannelData data)
        {
            lock (m_lock)
            {
                Module m = Reach(nid);
                if (m == null) return;
                byte[] ch = { data.byte0, data.byte1, data.byte2, data.byte3, data.byte4, data.byte5, data.byte6, data.byte7 };
                if (ch[0] != 0)
                    m.channels.Add(ch);
                else  // group 0 frees the slot of the same transmitter (the entry as reported, but for its group)
                    m.channels.Remove(m.channels.Cast<byte[]>().FirstOrDefault(x => x.Length == 8 && x.Skip(1).SequenceEqual(ch.Skip(1))));
            }
        }

        public void SetThreshold(nid_struct nid, byte low, byte high)
        {
            lock (m_lock)
            {
                Module m = Reach(nid);
                if (m != null) m.threshold = (ushort)(high << 8 | low);
            }
        }

        public void SetSubnetNodeID(nid_struct nid, byte subnet, byte node)
        {
            lock (m_lock)
            {
                Module m = Reach(nid);
                if (m != null) { m.subnet = subnet; m.node = node; }
            }
        }

        public byte PollNetVar(nid_struct nid, byte selLo, byte selHi)
        {
            lock (m_lock) return ++m_msgTag;
        }

        public deviceData PollDevice(nid_struct nid)
        {
            deviceData d = new deviceData();
            lock (m_lock)
            {
                Module m = Reach(nid);
                if (m == null) return d;
                d.response_rcvd = true;
                d.domain_id_low = m.dom; d.nv_selector_hi = m.hi; d.nv_selector_lo = m.lo;
                d.group_addr = m.grp; d.element_addr = m.ele; d.device_type = m.type;
                d.sw_switch = m.swSw; d.sw_type = m.swType; d.sw_ver = m.swVer; d.hw_ver = m.hwVer;
                d.device_state = m.st; d.device_state1 = (byte)Position(m);
                d.device_state2 = m.st2; d.device_state3 = m.st3;
                if (m.timed) d.device_state = (byte)(m.timer << 4 | m.st & 0x0F);
            }
            return d;
        }

        public PT1000Data PollPT1000(nid_struct nid)
        {
            PT1000Data d = new PT1000Data();
            lock (m_lock)
            {
                Module m = Reach(nid);
                if (m == null || m.kind != Kind.PT1000) return d;
                d.response_rcvd = true;
                d.min_send_time = m.pt[0]; d.max_send_time = m.pt[1]; d.send_delta = m.pt[2];
                d.temp_offset = m.pt[3]; d.calibration_count = m.pt[4];
            }
            return d;
        }

        public ArrayList FindDevices(BackgroundWorker worker)
        {
            return AddDevices(worker, new ArrayList());
        }

        public ArrayList AddDevices(BackgroundWorker worker, ArrayList knownNids)
        {
            ArrayList nids = new ArrayList();
            lock (m_lock)
                foreach (Module m in m_modules)
                    if (m_open && m.powered && !knownNids.Contains(m.nid))
                        nids.Add(m.nid);
            Log("found " + nids.Count + " new modules");
            return nids;
        }

        // --- simulated network ---

        // the Sienna module answers a message sent to its Neuron ID
        Module Reach(nid_struct nid)
        {
            Module m = m_modules.Find(x => x.nid.Equals(nid));
            if (!m_open || m == null || m.foreign || !m.powered || (m_activeDomain != 0 && m.dom != 0 && m.dom != m_activeDomain))
                return null;
            return m;
        }

        // a group-addressed command reaches every powered module of that domain, group and element (0 = whole group)
        void Deliver(byte dom, byte hi, byte lo, byte g, byte e, byte cmd, byte eventId, byte payload, List<LDVEventArgs> msgs)
        {
            foreach (Module m in m_modules)
                if (m.powered && !m.foreign && m.dom == dom && m.hi == hi && m.lo == lo && m.grp == g && (e == 0 || e == m.ele)
                    && m.kind != Kind.Sensor && m.kind != Kind.ShutterSensor)
                {
                    m.lastEvent = eventId;  // replies carry the event id of the command
                    Apply(m, cmd, payload, msgs);
                }
        }

        void Apply(Module m, byte cmd, byte payload, List<LDVEventArgs> msgs)
        {
            bool on = (m.st & 1) == 1, dimmer = m.kind == Kind.Dimmer || m.kind == Kind.DimmerRU;
            switch (m.kind)
            {
                case Kind.Switch:
                case Kind.Combo:
                case Kind.Current:
                case Kind.CurrentN:
                case Kind.Dimmer:
                case Kind.DimmerRU:
                    if (cmd == ON) on = true;
                    else if (cmd == OFF) on = false;
                    else if (cmd == SWITCH) on = !on;
                    else if (cmd == SET_DIM_VALUE && dimmer) { m.st1 = payload; on = payload > 0; }
                    else return;
                    if (on && m.st1 == 0 && dimmer) m.st1 = 200;  // brightness 0..200
                    m.st = (byte)((m.st & 0xF0) | (on ? 1 : 0));
                    Emit(m, m.grp, m.ele, on ? STATUS_ON : STATUS_OFF, m.lastEvent, 0, 0, msgs);
                    if (dimmer) Emit(m, m.grp, m.ele, REPORT_DIM_VALUE, m.lastEvent, on ? m.st1 : (byte)0, 0, msgs);
                    if (m.kind == Kind.Current) Emit(m, m.grp, m.ele, REPORT_VALUE, m.lastEvent, m.st1, m.st2, msgs);
                    if (m.kind == Kind.CurrentN) Emit(m, m.grp, m.ele, REPORT_CURRENT, m.lastEvent, m.st1, m.st2, msgs);
                    break;
                case Kind.Shutter:
                case Kind.ShutterPos:
                case Kind.ShutterPosN:
                    if (cmd == GO_UP) Move(m, 0, msgs);
                    else if (cmd == GO_DOWN) Move(m, 200, msgs);
                    else if ((cmd == SET_VALUE || cmd == SET_MOTOR_POS) && m.kind != Kind.Shutter) Move(m, payload, msgs);
                    // STOP_GO (button released) stops only a long press
                    else if (cmd == STOP || (cmd == STOP_GO && (DateTime.Now - m.runStart).TotalSeconds >= 1)) Halt(m, msgs);
                    break;
                case Kind.Thermostat:  // set point: SET_TEMP (SMTMPN) or SET_VALUE 128 + t (SMTMP)
                    if (cmd == SET_TEMP)
                    {
                        m.st2 = payload;
                        Emit(m, m.grp, m.ele, REPORT_SET_TEMP, m.lastEvent, m.st2, 0, msgs);
                    }
                    else if (cmd == SET_VALUE && payload >= 128)
                    {
                        m.st2 = (byte)(payload - 128);
                        Emit(m, m.grp, m.ele, REPORT_VALUE, m.lastEvent, payload, 0, msgs);
                    }
                    break;
            }
        }

        // shutter positions run 0 (up) .. 200 (down) in the run time (device_state2, seconds)
        int Position(Module m)
        {
            if (m.kind < Kind.Shutter || m.kind > Kind.ShutterPosN || (m.st != 2 && m.st != 3)) return m.st1;
            double done = (DateTime.Now - m.runStart).TotalSeconds / RunTime(m, m.runFrom, m.runTo);
            return (int)(m.runFrom + (m.runTo - m.runFrom) * Math.Min(1.0, done));
        }

        double RunTime(Module m, int from, int to)
        {
            return Math.Max(0.1, Math.Abs(to - from) / 200.0 * (m.st2 >= 5 ? m.st2 : 60));
        }

        void Move(Module m, int to, List<LDVEventArgs> msgs)
        {
            int from = Position(m);
            if (from == to) { Halt(m, msgs); return; }
            m.st1 = (byte)from; m.runFrom = from; m.runTo = to;
            m.st = (byte)(to < from ? 2 : 3);
            DateTime start = m.runStart = DateTime.Now;
            Emit(m, m.grp, m.ele, to < from ? STATUS_GO_UP : STATUS_GO_DOWN, m.lastEvent, 0, 0, msgs);
            Schedule((int)(RunTime(m, from, to) * 1000), delegate
            {
                List<LDVEventArgs> end = new List<LDVEventArgs>();
                lock (m_lock)
                    if (m.runStart == start && m.powered) Halt(m, end);
                Post(end);
            });
        }

        void Halt(Module m, List<LDVEventArgs> msgs)
        {
            m.st1 = (byte)Position(m);
            m.st = 0;
            Emit(m, m.grp, m.ele, STATUS_STOP, m.lastEvent, 0, 0, msgs);
            if (m.kind != Kind.Shutter)
                Emit(m, m.grp, m.ele, m.kind == Kind.ShutterPos ? REPORT_VALUE : REPORT_MOTOR_POS, m.lastEvent, m.st1, 0, msgs);
        }

        // a module sends an NV update; the interface hears it in the active domain on a group of its address table
        void Emit(Module m, byte g, byte e, byte cmd, byte eventId, byte payload, byte ext, List<LDVEventArgs> msgs)
        {
            if (m_activeDomain == 0 || m.dom != m_activeDomain || !m_addressTable.ContainsValue(g)) return;
            LDVEventArgs a = new LDVEventArgs();
            a.Kind = LDVMsgKind.NvUpdate;
            a.Nid = m.nid;
            a.Nv.selector_lo = m.lo; a.Nv.selector_hi = m.hi; a.Nv.addr_g = g; a.Nv.addr_e = e;
            a.Nv.cmd = cmd; a.Nv.event_id = eventId; a.Nv.payload = payload; a.Nv.payload_ext1 = ext;
            msgs.Add(a);
        }

        LDVEventArgs Explicit(Module m, byte code, byte[] b)
        {
            Array.Resize(ref b, 8);
            LDVEventArgs a = new LDVEventArgs();
            a.Kind = LDVMsgKind.Explicit;
            a.Nid = m.nid;
            a.Msg.msgCode = code; a.Msg.address_lo = m.dom; a.Msg.address_hi = m.hi; a.Msg.random = m.lo;
            a.Msg.byte0 = b[0]; a.Msg.byte1 = b[1]; a.Msg.byte2 = b[2]; a.Msg.byte3 = b[3];
            a.Msg.byte4 = b[4]; a.Msg.byte5 = b[5]; a.Msg.byte6 = b[6]; a.Msg.byte7 = b[7];
            return a;
        }

        // the person's actions from the command file
        void Command(string line)
        {
            string[] t = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (t.Length < 2) return;
            List<LDVEventArgs> msgs = new List<LDVEventArgs>();
            lock (m_lock)
            {
                Module m = m_modules.Find(x => x.nid.Equals(ParseNid(t[1])));
                if (m == null) return;
                Log("command: " + line);
                if (t[0] == "power" && t.Length > 2)
                    m.powered = t[2] == "on";
                else if (t[0] == "servicepin" && m.powered)
                {
                    LDVEventArgs a = new LDVEventArgs();
                    a.Kind = LDVMsgKind.ServicePin;
                    a.Nid = m.nid;
                    a.Pid.pid5 = m.type; a.Pid.pid6 = m.swType; a.Pid.pid7 = m.swVer;
                    msgs.Add(a);
                }
                else if (t[0] == "press" && t.Length > 2 && m.powered && (m.kind == Kind.Sensor || m.kind == Kind.ShutterSensor || m.kind == Kind.Combo))
                {
                    int button = int.Parse(t[2]);
                    byte cmd;
                    if (m.kind == Kind.ShutterSensor) cmd = button == 1 ? GO_UP : button == 2 ? GO_DOWN : STOP;
                    else if (m.swSw == 0) cmd = SWITCH;  // unmarked switch toggles
                    else cmd = (button == 1) != (m.swSw == 3) ? ON : OFF;  // 3 = reversed rocker
                    m.lastEvent++;
                    if (m.kind != Kind.Combo) m.st = m.lastEvent;
                    Emit(m, m.grp, m.ele, cmd, m.lastEvent, 0, 0, msgs);
                    Deliver(m.dom, m.hi, m.lo, m.grp, m.ele, cmd, m.lastEvent, 0, msgs);
                }
            }
            Post(msgs);
        }

        // --- background thread: raises the events in order and watches the command file ---

        void Post(List<LDVEventArgs> msgs)
        {
            foreach (LDVEventArgs a in msgs)
            {
                LDVEventArgs e = a;
                Schedule(0, delegate { LDVEventHandler h = LDVEvent; if (h != null) h(this, e); });
            }
        }

        // delay 0: the next message on the network, 20 ms after the one before
        void Schedule(int delayMs, Action action)
        {
            lock (m_queue)
            {
                DateTime due = DateTime.Now.AddMilliseconds(delayMs);
                if (delayMs == 0)
                    due = m_lastDue = (m_lastDue > DateTime.Now ? m_lastDue : DateTime.Now).AddMilliseconds(20);
                m_queue.Add(new KeyValuePair<DateTime, Action>(due, action));
                Monitor.Pulse(m_queue);
            }
        }

        void Run(int gen)
        {
            while (m_open && gen == m_generation)
            {
                Action next = null;
                lock (m_queue)
                {
                    int first = -1;
                    for (int i = 0; i < m_queue.Count; i++)
                        if (first < 0 || m_queue[i].Key < m_queue[first].Key) first = i;
                    if (first >= 0 && m_queue[first].Key <= DateTime.Now)
                    {
                        next = m_queue[first].Value;
                        m_queue.RemoveAt(first);
                    }
                    else
                        Monitor.Wait(m_queue, 250);
                }
                try
                {
                    if (next != null) next();
                    else ReadCommands();
                }
                catch (Exception ex)
                {
                    Log("error: " + ex.Message);
                }
            }
        }

        void ReadCommands()
        {
            if (!File.Exists(m_cmdFile) || new FileInfo(m_cmdFile).Length <= m_cmdPos) return;
            using (FileStream fs = new FileStream(m_cmdFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                fs.Seek(m_cmdPos, SeekOrigin.Begin);
                StreamReader r = new StreamReader(fs);
                string text = r.ReadToEnd();
                int end = text.LastIndexOf('\n') + 1;  // a line counts once it is complete
                m_cmdPos += System.Text.Encoding.UTF8.GetByteCount(text.Substring(0, end));
                foreach (string line in text.Substring(0, end).Split('\n'))
                {
                    try { Command(line.Split('#')[0].Trim()); }
                    catch (Exception ex) { Log("command '" + line.Trim() + "': " + ex.Message); }
                }
            }
        }

        // --- network file ---

        void Load(string netFile)
        {
            m_modules.Clear();
            m_niName = null;
            foreach (string raw in File.Exists(netFile) ? File.ReadAllLines(netFile) : new string[0])
            {
                string[] t = raw.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (t.Length == 0) continue;
                if (t[0] == "interface") { m_niName = t[1]; continue; }
                Module m = new Module();
                m.nid = ParseNid(t[0]);
                m.foreign = t[1] == "foreign";
                m_modules.Add(m);
                if (m.foreign) continue;
                byte[] b = new byte[14];
                for (int i = 0; i < 14; i++) b[i] = byte.Parse(t[i + 1]);
                m.dom = b[0]; m.hi = b[1]; m.lo = b[2]; m.grp = b[3]; m.ele = b[4]; m.type = b[5]; m.swType = b[6];
                m.swVer = b[7]; m.hwVer = b[8]; m.swSw = b[9]; m.st = b[10]; m.st1 = b[11]; m.st2 = b[12]; m.st3 = b[13];
                m.kind = KindOf(m.type, m.swType);
                m.timed = m.type == 2 || (m.type == 96 && m.swType == 1);
                if (m.timed) m.timer = (byte)(m.st >> 4);
                for (int i = 15; i < t.Length; i++)
                {
                    string[] kv = t[i].Split('=');
                    if (kv[0] == "threshold") m.threshold = ushort.Parse(kv[1]);
                    if (kv[0] == "channel") m.channels.Add(Array.ConvertAll(kv[1].Split('.'), byte.Parse));
                }
                if (m.kind == Kind.Gateway) m.st = (byte)m.channels.Count;
                m.lastEvent = m.st;  // a sensor's state is the last event id it sent
            }
        }

        // base types of the device table in WelsaTro.SiennaDeviceUtils; modules not listed only answer polls
        static Kind KindOf(byte baseType, byte swType)
        {
            switch (baseType)
            {
                case 1: case 2: case 3: case 4: case 5: case 6: return Kind.Sensor;   // SM1L, SM1LT, SM1, SM1X, SM1B, SM1LR
                case 10: return Kind.ShutterSensor;                                   // SM3
                case 13: case 14: return Kind.Thermostat;                             // SMTMP, SMTMPN
                case 15: return Kind.PT1000;
                case 32: case 34: case 36: return Kind.Gateway;                       // RF, Serial, SMN
                case 33: return Kind.EnOcean;                                         // RFE
                case 64: case 66: case 71: return Kind.Switch;                        // AM1, AM1A, AM1P
                case 67: return swType == 0 ? Kind.Current : swType == 1 ? Kind.CurrentN : swType == 2 ? Kind.Switch : Kind.Other;
                case 68: return swType == 1 ? Kind.Dimmer : Kind.Other;               // AMDN
                case 69: return swType == 0 ? Kind.Switch : Kind.ShutterPosN;         // AMXA, AM2POSN
                case 70: return swType == 1 ? Kind.DimmerRU : swType == 2 ? Kind.Dimmer : Kind.Other;  // AMDRU, AMD10VN
                case 72: return swType == 0 ? Kind.Shutter : swType == 2 ? Kind.ShutterPosN : Kind.ShutterPos;  // AM2, AM2POS(N)
                case 96: return Kind.Combo;                                           // SAM1, SAM1LT
                default: return Kind.Other;
            }
        }

        static nid_struct ParseNid(string hex)
        {
            nid_struct n = new nid_struct();
            ulong v = Convert.ToUInt64(hex, 16);
            n.nid_bit0 = (byte)(v >> 40); n.nid_bit1 = (byte)(v >> 32); n.nid_bit2 = (byte)(v >> 24);
            n.nid_bit3 = (byte)(v >> 16); n.nid_bit4 = (byte)(v >> 8); n.nid_bit5 = (byte)v;
            return n;
        }

        void Log(string text)
        {
            StreamWriter log = m_log;
            if (log == null) return;
            try
            {
                lock (log)
                {
                    log.WriteLine(DateTime.Now.ToString("G", CultureInfo.InvariantCulture) + " LDV: " + text);
                    log.Flush();
                }
            }
            catch (Exception) { }
        }
    }
}
