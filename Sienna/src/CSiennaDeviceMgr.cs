/*
 * Keeps an in-memory model of the devices reached through m_lonInterface and turns user actions
 * and incoming network-variable updates into changes on that model. Discovery, refresh and XML
 * import fill the interface's m_lonDevices and m_siennaDevices lists, and m_deviceArray is built
 * from them. GetAllDevices flattens m_deviceArray, replacing container devices with their owned
 * devices, and almost every query and update walks that flattened list. Commands check that the
 * target is in the active domain, increment a per-group event id, send through m_lonInterface
 * outside DEMO mode and then mirror the new state locally. Slow configuration writes go through
 * one BackgroundWorker, and a 10-second timer stops AM2 movements that have run for two minutes,
 * sharing a locked list with the update methods.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.IO;
using WelsaTro;
using Timer = System.Threading.Timer;


public partial class CSiennaDeviceMgr
{
    /// <summary>
    /// Static flag that is true while a discovery or refresh reads device data and false once it
    /// has finished. Because it is static, other code can read it without holding a reference to
    /// this instance.
    /// </summary>
    public static bool m_dataRead = false;
    /// <summary>
    /// Set only by a successful or DEMO-mode ActivateDomain and cleared only by DeactivateDomain in
    /// NORMAL mode. The refresh and insert paths prune and rebuild the address and event id tables
    /// only while it is true.
    /// </summary>
    public static bool m_domainActivated = false;
    /// <summary>
    /// Set while an RFE gateway's channel table is being read. The RFE wait loops stop early as
    /// soon as it turns false, and because it is public and static it can be cleared from outside
    /// this class during the wait.
    /// </summary>
    public static bool m_gateway_refresh_active = false;
    /// <summary>
    /// In DEMO mode every command method skips the send through m_lonInterface and reports success.
    /// The local model still changes exactly as it would after a successful send.
    /// </summary>
    public static ProgramMode m_programMode = ProgramMode.NORMAL;
    /// <summary>
    /// Domain key of three bytes. A device belongs to the active domain when its domain_id_low,
    /// nv_selector_hi and nv_selector_lo equal id_low, id_high and id_random. sienna_domain is a
    /// value type, so assignments and ArrayList adds store copies.
    /// </summary>
    public static sienna_domain m_activeDomain = new sienna_domain();
    /// <summary>
    /// Round-robin cursor for CheckOnlineStatus, which checks one entry of m_deviceArray per call
    /// and wraps back to the first entry after the last.
    /// </summary>
    public static int m_device_index = 0;

    /// <summary>
    /// Transport for all device traffic. It also owns the m_lonDevices and m_siennaDevices lists,
    /// which this class reads, fills and edits directly.
    /// </summary>
    public LonInterface m_lonInterface;
    /// <summary>
    /// Top-level device objects only. Devices held in a container's ownedDevices list are reached
    /// through GetAllDevices, not through this list.
    /// </summary>
    private ArrayList m_deviceArray;
    /// <summary>
    /// Group address table with exactly 14 slots holding boxed ints, where 0 marks a free slot.
    /// Slot n is written to the interface as table index n + 1. Every reader unboxes with (int), so
    /// anything stored here must be an int.
    /// </summary>
    private ArrayList m_addressArray;
    /// <summary>
    /// 256 boxed bytes indexed directly by group address, one event id per group. Every reader
    /// unboxes with (byte), so a value stored here must be a byte or the next read throws
    /// InvalidCastException.
    /// </summary>
    private ArrayList m_eventIdArray;
    /// <summary>
    /// Domain label nodes, at most one per (domain_id_low, nv_selector_lo, nv_selector_hi) key.
    /// FillArrays and UpdateNameArrays keep the keys unique, and GetDomainLabel reads them.
    /// </summary>
    private ArrayList m_domainNameArray;
    /// <summary>
    /// Group label nodes keyed by the three domain bytes plus group_addr; read by GetGroupLabel.
    /// </summary>
    private ArrayList m_groupNameArray;
    /// <summary>
    /// Device-group label nodes keyed by the three domain bytes, group_addr and element_addr; read
    /// by GetDevgroupLabel.
    /// </summary>
    private ArrayList m_devgroupNameArray;
    /// <summary>
    /// AM2 actuators that are currently moving, each carrying an elapsedTime counter. The update
    /// methods add and remove entries, and the timer thread in DispatchStateChangeCmd counts and
    /// removes them, so both sides change the list under lock on the list itself.
    /// </summary>
    private ArrayList m_stateChangeArray;
    /// <summary>
    /// Devices currently reported offline. CheckOnlineStatus writes an alarm entry only when a
    /// device enters or leaves this list, not on every check.
    /// </summary>
    private ArrayList m_alarmArray;
    /// <summary>
    /// comm_test_struct entries, one per group address while updates go through
    /// UpdateCommTestParam. PeriodicSwitching, GetCommTestParam and CheckCommTestParam read them.
    /// </summary>
    private ArrayList m_commTestArray;
    /// <summary>
    /// General log writer, also handed to m_lonInterface in the constructor, so both write to the
    /// same stream.
    /// </summary>
    private StreamWriter m_LogFile;
    /// <summary>
    /// Null while online checking is off. OpenAlarmLog creates it, CloseAlarmLog closes it and sets
    /// it back to null, and UpdateAlarmLog writes only while it is set.
    /// </summary>
    private StreamWriter m_alarmLogFile;
    /// <summary>
    /// Same lifecycle for the communication test log: OpenCommTestLog creates it, CloseCommTestLog
    /// closes and nulls it, and both UpdateCommTestLog overloads skip writing while it is null.
    /// </summary>
    private StreamWriter m_commTestLogFile;
    private string m_rootNodeLabel;
    /// <summary>
    /// Held in a field so the timer stays referenced for as long as this object lives. A
    /// System.Threading.Timer that nothing references can be garbage-collected and then stops
    /// firing.
    /// </summary>
    private Timer m_stateTimer;
    /// <summary>
    /// Single worker for slow configuration writes. Every method that queues work on it shows a
    /// message box instead when it is busy, so only one such write runs at a time and a refused
    /// request is dropped, not queued.
    /// </summary>
    private BackgroundWorker m_bckgWorkerSendNIDMsg;
    private AutoResetEvent m_autoEvent;
    /// <summary>
    /// Address of the reply PeriodicSwitching is waiting for, plus a received flag.
    /// UpdateCommTestLog(string, nv_update_struct) sets the flag when a matching reply is logged.
    /// </summary>
    private response_struct m_response;

	/// <summary>
	/// Returns the live list, not a copy. FindNewDevices and ImportFromXml assign a new list to the
	/// field, so a reference a caller kept from before those calls no longer sees later changes.
	/// </summary>
	public ArrayList deviceArray
	{
		get {return m_deviceArray;}
	}

    /// <summary>
    /// Starts with the resource text. FindNewDevices and AddNewDevices reload it from resources,
    /// and FillArrays overwrites it with the label of an imported System node.
    /// </summary>
    public string rootNodeLabel
    {
        get { return m_rootNodeLabel; }
        set { m_rootNodeLabel = value; }
    }

	/// <summary>
	/// Returns the live event id list, never replaced after construction. Values are boxed bytes
	/// indexed by group address, so anything written through this property must be a byte.
	/// </summary>
	public ArrayList eventIdArray
	{
		get {return m_eventIdArray;}
	}

    /// <summary>
    /// Builds every list empty, starts the state timer and wires the background worker. The timer
    /// first fires 10 s after construction and then every 10 s, on a thread-pool thread rather than
    /// the UI thread.
    /// </summary>
    public CSiennaDeviceMgr(StreamWriter logStream)
    {   
        m_LogFile = logStream;
        // Passing the same writer makes the interface log into the same stream as this class.
        m_lonInterface = new LonInterface(logStream);
        m_deviceArray = new ArrayList();
        // A capacity of 14 only reserves space. The loop further down adds the 14 entries that
        // make indexes 0 to 13 valid for the slot writes in UpdateAddressTable.
        m_addressArray = new ArrayList(14);
        // Capacity 100 is only a starting size. The loop below grows the list to 256 entries
        // because group addresses are used directly as indexes, and a byte address ranges from 0
        // to 255.
        m_eventIdArray = new ArrayList(100);
        m_domainNameArray = new ArrayList();
        m_groupNameArray = new ArrayList();
        m_devgroupNameArray = new ArrayList();
        m_stateChangeArray = new ArrayList();
        m_alarmArray = new ArrayList();
        m_commTestArray = new ArrayList();
        m_rootNodeLabel = ResourceHelper.GetRootNodeTxt();

        // DispatchStateChangeCmd adds 10 to an AM2's elapsedTime on each tick and stops the
        // movement at 120, so this period and that step of 10 together make the roughly two-minute
        // limit.
        TimerCallback timerDelegate = new TimerCallback(DispatchStateChangeCmd);
        // Create a timer that fires every 10 sec
        m_stateTimer = new Timer(timerDelegate, null, 10000, 10000);      

        m_bckgWorkerSendNIDMsg = new BackgroundWorker();
        // ReportProgress throws InvalidOperationException unless this is true. The refresh methods
        // called from DoWork, such as RefreshDevice, report progress through this worker.
        m_bckgWorkerSendNIDMsg.WorkerReportsProgress = true;
        m_bckgWorkerSendNIDMsg.WorkerSupportsCancellation = false;
        // DoWork runs on a thread-pool thread. RunWorkerCompleted is raised on the thread that
        // called RunWorkerAsync when that thread has a synchronization context, such as the UI
        // thread.
        m_bckgWorkerSendNIDMsg.DoWork += new DoWorkEventHandler(bcgWorkerSendNIDMsg_DoWork);
        m_bckgWorkerSendNIDMsg.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bcgWorkerSendNIDMsg_RunWorkerCompleted); 

        // Fills all 14 slots with boxed int 0, the free-slot marker UpdateAddressTable searches
        // for with IndexOf(0). The uint counter starts at 14 and the do-while runs exactly 14
        // times.
        uint i = 14;
        do
        {
            m_addressArray.Add(0);
            i--;
        }
        while(i > 0);

        // Adds 256 entries as boxed bytes. Storing int 0 here instead would make every later
        // (byte) unbox of this list throw.
        uint j = 256;
        do
        {
            m_eventIdArray.Add((byte)0);
            j--;
        }
        while(j > 0);
    }

    /// <summary>
    /// Only closes the connection. m_deviceArray, the address table and the event id table of this
    /// class are left as they are.
    /// </summary>
    public void CloseNetworkInterface()
    {
        m_lonInterface.CloseConnection();
    }

    /// <summary>
    /// Opens the connection and then writes slot 0 of the interface's address table with
    /// SetAddress(0, 0, 1), whether or not the open succeeded. Only the result of the open is
    /// returned.
    /// </summary>
    public bool OpenNetworkInterface(string networkInterface)
    {
        bool state;

        state = m_lonInterface.OpenConnection(networkInterface);
        m_lonInterface.SetAddress(0,0, 1);

        return state;
    }

    /// <summary>
    /// Full rescan. It empties the device lists and zeroes the event ids, has the interface
    /// enumerate and attach devices, polls each one, and finally replaces m_deviceArray with a new
    /// list built from m_siennaDevices. Unlike AddNewDevices it does not touch domain flags or the
    /// address and event id tables.
    /// </summary>
    public void FindNewDevices(BackgroundWorker worker)
    {
        // Must run before GetLonDevices because it also empties m_lonDevices and m_siennaDevices,
        // which the following interface calls fill again.
        ClearAllArrays();
        m_dataRead = true;

        // read root node label      
        m_rootNodeLabel = ResourceHelper.GetRootNodeTxt();
 
        // create a list of newly detected devices
        m_lonInterface.GetLonDevices(worker);

        // attach Sienna device(s) to LonDevice
        m_lonInterface.AddLonDevices(worker);

        // read data from above device(s) 
        if (m_lonInterface.m_lonDevices.Count > 0)
        {
            // Polls every device now in m_lonDevices and reports progress through worker, so
            // worker must not be null.
            GetDeviceData(worker);
        }
        // content of CArray depends on content of SiennaDeviceArray, thus is always up to date
        m_deviceArray = SiennaDeviceUtils.PopulateDeviceArray(m_lonInterface.m_siennaDevices);
        m_dataRead = false;
    }

    /// <summary>
    /// Incremental scan that keeps the current lists. The interface attaches devices, all of them
    /// are polled, and whatever PopulateDeviceArray returns is appended to m_deviceArray. Domain
    /// flags are then set for matching devices, and when a domain is active the address table is
    /// pruned and rebuilt around a read of the RF, serial and SM8 gateways.
    /// </summary>
    public void AddNewDevices(BackgroundWorker worker)
    {
        int group;
        int numLonDevices;
        CSiennaDevice device, parentDevice;
        int c, i;
        ArrayList newSiennaDevices;
        int groupAddr;
        ArrayList availableGroups;

        numLonDevices = m_lonInterface.m_lonDevices.Count;
        m_dataRead = true;

        // read root node label      
        m_rootNodeLabel = ResourceHelper.GetRootNodeTxt();
 
        // attach Sienna device(s) to LonDevice
        m_lonInterface.AddLonDevices(worker);

        // read data from above device(s) 
        if (m_lonInterface.m_lonDevices.Count > 0)
        {
            GetDeviceData(worker);
        }

        // content of CArray depends on content of SiennaDeviceArray, thus is always up to date
        newSiennaDevices = SiennaDeviceUtils.PopulateDeviceArray(m_lonInterface.m_siennaDevices);

        // add any new Sienna device
        if (newSiennaDevices.Count > 0)
        {
            // Appends instead of replacing, so devices already in m_deviceArray stay where they
            // are.
            for (c = 0; c < newSiennaDevices.Count; c++)
            {
                m_deviceArray.Add(newSiennaDevices[c]);
            }
        }

        // update devices according to active domain
        for (i = 0; i < m_deviceArray.Count; i++)
        {
            // Walks the top-level entries only. A device in the active domain marks its owner
            // active, and when the owner is a gateway the gateway's own owner is marked as well.
            device = (CSiennaDevice)m_deviceArray[i];
            parentDevice = device.GetOwner();
            // The owner's exact runtime type name chooses the branch. "CSiennaDevice" means the
            // device sits directly under a plain device, and any other name is treated as a
            // gateway whose owner is flagged too. A subclass of CSiennaDevice does not match this
            // string.
            string parentDeviceType = parentDevice.GetType().Name;

            // set active domain index of device
            if (m_domainActivated && device.domain_id_low == m_activeDomain.id_low &&
                device.nv_selector_hi == m_activeDomain.id_high &&
                device.nv_selector_lo == m_activeDomain.id_random)
            {
                if (parentDeviceType.Equals("CSiennaDevice"))
                {
                    parentDevice.domainIsActive = true;
                }
                else  // gateway device
                {
                    parentDevice.GetOwner().domainIsActive = true;
                    parentDevice.domainIsActive = true;
                }

                // The owner's cache is cleared only when the domain matches, whereas the device's
                // own cache below is cleared on every pass.
                parentDevice.Update(true);   // clear device address cache
            }

            device.Update(true);    // clear device address cache
        }

        if (m_domainActivated)
        {
            // update address table to maximum allowed 14 entries
            availableGroups = GetGroups(m_activeDomain, true);

            // Frees table slots whose group no longer exists in the active domain by writing 0,
            // while live groups keep their slot. Example: slots [5, 9, 0, ...] with groups {9, 12}
            // become [0, 9, 0, ...], and UpdateAddressTable then places 12 in slot 0 and writes it
            // as index 1.
            for (group = 0; group < m_addressArray.Count; group++)
            {
                // Slots hold boxed ints, so the unbox must be (int).
                groupAddr = (int)m_addressArray[group];
                if (groupAddr != 0)
                {
                    if (availableGroups.Contains(groupAddr) == false)
                    {
                        m_addressArray[group] = 0;
                    }
                }
            }

            // First table pass before the gateway reads. The same pair runs again after them, so
            // the tables are rebuilt from the device list as it stands once the channel data has
            // been read.
            UpdateAddressTable(m_activeDomain);
            UpdateEventIdTable(m_activeDomain);

            // Each of these readers blocks the calling thread for up to numSetChannels + 5 waits
            // of at most 5 s per gateway.
            GetRFGatewayData(worker);
            GetSerialGatewayData(worker);
            GetSM8BaseModuleData(worker);

            UpdateAddressTable(m_activeDomain);
            UpdateEventIdTable(m_activeDomain);
        }

        m_dataRead = false;
    }

    /// <summary>
    /// Adds the single device identified by neuronID, polls it with the active domain and appends
    /// the resulting device objects to m_deviceArray. Returns true only when PopulateDeviceArray
    /// produced at least one device. A null from AddNewLonDevice returns false and changes nothing.
    /// </summary>
    public bool InsertNewDevice(nid_struct neuronID)
    {
        CSiennaDevice device, parentDevice;
        bool status = false;
        int c, i;
        ArrayList newSiennaDevices;
        CLonDevice newLonDevice;
        int group;

        // attach Sienna device (CLonDevice) to CSiennaDeviceMgr
        newLonDevice = m_lonInterface.AddNewLonDevice(neuronID);

        // Everything below, including the domain flags and the tables, is skipped when the
        // interface could not add the device.
        if (newLonDevice != null)
        {
            // read data
            m_lonInterface.PollLonDevice(newLonDevice, m_activeDomain);

            // content of CArray depends on content of SiennaDeviceArray, thus is always up to date
            newSiennaDevices = SiennaDeviceUtils.PopulateDeviceArray(m_lonInterface.m_siennaDevices);

            // add any new Sienna device
            if (newSiennaDevices.Count > 0)
            {
                for (c = 0; c < newSiennaDevices.Count; c++)
                {
                    m_deviceArray.Add(newSiennaDevices[c]);
                }
                // Success means at least one device object was appended, regardless of the domain
                // handling that follows.
                status = true;
            }

            // update devices according to active domain
            for (i = 0; i < m_deviceArray.Count; i++)
            {
                device = (CSiennaDevice)m_deviceArray[i];
                parentDevice = device.GetOwner();
                string parentDeviceType = parentDevice.GetType().Name;

                // set active domain index of device
                if (m_domainActivated && device.domain_id_low == m_activeDomain.id_low &&
                    device.nv_selector_hi == m_activeDomain.id_high &&
                    device.nv_selector_lo == m_activeDomain.id_random)
                {
                    // update parent 
                    if (parentDeviceType.Equals("CSiennaDevice"))
                    {
                        parentDevice.domainIsActive = true;
                    }
                    else  // gateway device
                    {
                        parentDevice.GetOwner().domainIsActive = true;
                        parentDevice.domainIsActive = true;
                    }

                    // Unlike AddNewDevices, this path also flags the device itself as active, just
                    // below.
                    parentDevice.Update(true);   // clear device address cache

                    // update owned device(s)
                    device.domainIsActive = true;
                }

                device.Update(true);    // clear device address cache
            }

            if (m_domainActivated)
            {
                // update address table to maximum allowed 14 entries

                ArrayList availableGroups;
                int groupAddr;

                // Same pruning as in AddNewDevices. No gateway channels are read for a single
                // inserted device, so the tables are built only once.
                availableGroups = GetGroups(m_activeDomain, true);

                for (group = 0; group < m_addressArray.Count; group++)
                {
                    groupAddr = (int)m_addressArray[group];
                    if (groupAddr != 0)
                    {
                        if (availableGroups.Contains(groupAddr) == false)
                        {
                            m_addressArray[group] = 0;
                        }
                    }
                }

                UpdateAddressTable(m_activeDomain);
                UpdateEventIdTable(m_activeDomain);
            }
        }

        return status;
    }

    /// <summary>
    /// Re-polls every known device without rescanning and recomputes domainIsActive for every
    /// top-level device, setting it false as well as true, unlike AddNewDevices. Alarm thresholds
    /// are then read, and with an active domain the tables are rebuilt around a read of all four
    /// gateway kinds, including RFE.
    /// </summary>
    public void RefreshAllDevices(BackgroundWorker worker)
    {
        int device;
        int group;
        ArrayList availableGroups;
        int groupAddr;
        CSiennaDevice deviceObject, parentDevice;
        bool domainIsAct;
        string parentDeviceType;

        m_dataRead = true;

        // read data from above device(s) 
        GetDeviceData(worker);

        // we need this as we may have unassigned children (at this point)
        for (device = 0; device < m_deviceArray.Count; device++)
        {
            deviceObject = (CSiennaDevice)m_deviceArray[device];

            // Matched by exact type name, so only CSiennaSMN itself has its child list emptied,
            // not a subclass.
            if (deviceObject.GetType().Name.Equals("CSiennaSMN"))
            {
                ((CSiennaSMN)deviceObject).ownedDevices.Clear();
            }

            parentDevice = deviceObject.GetOwner();
            parentDeviceType = parentDevice.GetType().Name;

            // set active domain index of device
            if (m_domainActivated && deviceObject.domain_id_low == m_activeDomain.id_low &&
                deviceObject.nv_selector_hi == m_activeDomain.id_high &&
                deviceObject.nv_selector_lo == m_activeDomain.id_random)
            {
                // The false branch is also applied to the owners below, which clears a flag left
                // over from a previously active domain.
                domainIsAct = true;
            }
            else
            {
                domainIsAct = false;
            }

            if (parentDeviceType.Equals("CSiennaDevice"))
            {
                parentDevice.domainIsActive = domainIsAct;
            }
            else // gateway device
            {
                parentDevice.GetOwner().domainIsActive = domainIsAct;
                parentDevice.domainIsActive = domainIsAct;
            }


            parentDevice.Update(true);   // clear device address cache


            deviceObject.Update(true);    // clear device address cache
        }

        // Runs whether or not a domain is active, and before the table rebuild.
        GetAlarmThresholdData(worker);

        if (m_domainActivated)
        {
            // update address table to maximum allowed 14 entries

            availableGroups = GetGroups(m_activeDomain, true);

            for (group = 0; group < m_addressArray.Count; group++)
            {
                groupAddr = (int)m_addressArray[group];
                if (groupAddr != 0)
                {
                    if (availableGroups.Contains(groupAddr) == false)
                    {
                        m_addressArray[group] = 0;
                    }
                }
            }

            UpdateAddressTable(m_activeDomain);
            UpdateEventIdTable(m_activeDomain);

            // GetRFEGatewayData is included here, so this path also reads the channel tables of
            // RFE gateways.
            GetRFGatewayData(worker);
            GetRFEGatewayData(worker);
            GetSerialGatewayData(worker);
            GetSM8BaseModuleData(worker);

            UpdateAddressTable(m_activeDomain);
            UpdateEventIdTable(m_activeDomain);
        }

        m_dataRead = false;
    }

    /// <summary>
    /// Polls each entry of m_lonDevices in list order, logging and reporting a status line before
    /// each poll and a percentage after it. worker must not be null and must allow progress
    /// reports. Example with 3 devices: percentages 33, 66 and 100 are reported.
    /// </summary>
    public void GetDeviceData(BackgroundWorker worker)
    {
        int device;
        int cnt;

        cnt = m_lonInterface.m_lonDevices.Count;

        // With no devices nothing is logged or reported, and the loop below does not run.
        if (cnt > 0)
        {
            m_LogFile.WriteLine(ResourceHelper.GetString("status_refreshing"));
            worker.ReportProgress(0, ResourceHelper.GetString("status_refreshing"));
        }

        int percentComplete;
        int percentProgress=0;
        float countTotal = (float)cnt;
        CLonDevice lonDevice;
        string refreshMsg;

        for (device = 0; device < cnt; device++)
        {
            lonDevice = (CLonDevice)m_lonInterface.m_lonDevices[device];        
            // The status text numbers devices from 1, not from the list index.
            refreshMsg = ResourceHelper.GetString("status_reading_data") + Convert.ToString(device + 1);
            m_LogFile.WriteLine(refreshMsg);
            worker.ReportProgress(0, refreshMsg);

            m_lonInterface.PollLonDevice(lonDevice);

            // The float ratio is truncated by the int cast. Only rises are reported, so with 200
            // devices the first poll gives 0 and reports nothing, the second gives 1, and
            // afterwards every second poll reports.
            percentComplete = (int)(((float)(device + 1) / countTotal) * 100.0d);
            if (percentComplete > percentProgress)
            {
                percentProgress = percentComplete;
                worker.ReportProgress(percentComplete, "");
            }
        }
        
        if (cnt > 0)
        {
            m_LogFile.WriteLine(ResourceHelper.GetString("status_refresh_done"));
            worker.ReportProgress(0, ResourceHelper.GetString("status_refresh_done"));
        }
    }

    /// <summary>
    /// Requests the alarm threshold of each AM1C, AM1CN and AM2LC found by exact type name in the
    /// flattened device list. After each request it blocks the thread, so n such devices can take
    /// up to 5n seconds.
    /// </summary>
    public void GetAlarmThresholdData(BackgroundWorker worker)
    {
        int device;
        ArrayList allDevices;
        CSiennaDevice deviceObject;
        string deviceType;

        m_LogFile.WriteLine(ResourceHelper.GetString("status_reading_alarm_threshold"));
        worker.ReportProgress(0, ResourceHelper.GetString("status_reading_alarm_threshold"));

        allDevices = GetAllDevices();

        for (device = 0; device < allDevices.Count; device++)
        {
            deviceObject = (CSiennaDevice)allDevices[device];
            deviceType = deviceObject.GetType().Name;
            if (deviceType.Equals("CSiennaAM1C") || deviceType.Equals("CSiennaAM1CN") || deviceType.Equals("CSiennaAM2LC"))
            {
                // Sends the request only. The reply is not read here; UpdateAlarmThreshold is the
                // method in this class that stores a received threshold.
                m_lonInterface.GetThreshold(deviceObject);

                AutoResetEvent autoEvent = new AutoResetEvent(false);
                // Starts a CSiennaTimer(10) callback every 100 ms with autoEvent as its state. The
                // wait below ends when that callback signals the event or after 5 s, whichever
                // comes first, and the timer is disposed right away so it stops firing.
                Timer getDimmerStatusTimer = new Timer(new TimerCallback(new CSiennaTimer(10).ProcessCommand), autoEvent, 0, 100);
                autoEvent.WaitOne(5000, false);
                getDimmerStatusTimer.Dispose();
            }
        }

        m_LogFile.WriteLine(ResourceHelper.GetString("status_refresh_done"));
        worker.ReportProgress(0, ResourceHelper.GetString("status_refresh_done"));
    }

    /// <summary>
    /// For each online master serial gateway on which SiennaDeviceUtils allows channel assignment,
    /// it clears the channel list, sets updating, requests the channel data, waits a fixed number
    /// of rounds and then calls UpdateChannels. While updating is true, UpdateSerialGateway stores
    /// the incoming channel reports on that gateway.
    /// </summary>
    public void GetSerialGatewayData(BackgroundWorker worker)
    {
        CSiennaDevice deviceObject;
        int countDown;
        int maxChans;

        m_LogFile.WriteLine(ResourceHelper.GetString("status_SERIAL_refreshing"));
        worker.ReportProgress(0, ResourceHelper.GetString("status_SERIAL_refreshing"));

        foreach (object obj in GetAllDevices())
        {
            deviceObject = (CSiennaDevice)obj;

            if (deviceObject.GetType().Name.Equals("CSiennaSerial"))
            {
                CSiennaSerial serial = (CSiennaSerial)deviceObject;

                if (serial.masterDev && serial.online)
                {
                   // Gateways where channel assignment is not allowed are skipped entirely, and
                   // their channel lists keep their old contents.
                   if(SiennaDeviceUtils.GetChannelAssignAllowed(deviceObject))
                    {
                        // long gateway(s) may take longer time to process channel requests
                        maxChans = serial.numSetChannels + 5;

                        // get channel data
                        serial.ClearChannelList();
                        // The wait below runs numSetChannels + 5 rounds. Example: 8 known channels
                        // give 13 rounds of up to 5 s, at most 65 s for this gateway, and a round
                        // ends early only when the timer callback signals. updating is set before
                        // the request so that reports arriving during the rounds are not dropped
                        // by UpdateSerialGateway.
                        serial.updating = true;
                        m_lonInterface.GetChannelData(deviceObject, 1);

                        countDown = 0;
                        do
                        {
                            AutoResetEvent autoEvent = new AutoResetEvent(false);
                            Timer getChannelTimer = new Timer(new TimerCallback(new CSiennaTimer(10).ProcessCommand), autoEvent, 0, 100);
                            autoEvent.WaitOne(5000, false);
                            getChannelTimer.Dispose();
                            countDown++;
                        }
                        while (countDown < maxChans);

                        // finally update channel info
                        serial.UpdateChannels();

                        // Cleared after UpdateChannels, so channel reports arriving after this
                        // point are ignored for this gateway.
                        serial.updating = false;
                    }           
                }
            }
        }
        
        m_LogFile.WriteLine(ResourceHelper.GetString("status_refresh_done"));
        worker.ReportProgress(0, ResourceHelper.GetString("status_refresh_done"));
    }

    public void GetRFGatewayData(BackgroundWorker worker)
    {
        int device;
        CSiennaDevice deviceObject;
        CSiennaRF rfDevice;
        int countDown;
        ArrayList deviceArray;
        int maxChans;

        m_LogFile.WriteLine(ResourceHelper.GetString("status_RF_refreshing"));
        worker.ReportProgress(0, ResourceHelper.GetString("status_RF_refreshing"));

        deviceArray = GetAllDevices();
        for (device = 0; device < deviceArray.Count; device++)
        {
            deviceObject = (CSiennaDevice)deviceArray[device];

            if (deviceObject.GetType().Name.Equals("CSiennaRF"))
            {
                rfDevice = (CSiennaRF)deviceObject;

               // Only master RF gateways that are online are read; unlike the serial reader there
               // is no channel-assignment check.
               if(rfDevice.masterDev && rfDevice.online)
                {
                    // long gateway(s) may take longer time to process channel requests
                    maxChans = rfDevice.numSetChannels + 5;

                   // get channel data
                    rfDevice.ClearChannelList();
                    // UpdateGatewayChannels stores channel reports only for a master RF gateway
                    // whose updating flag is set, so this must be set before the request goes out.
                    rfDevice.updating = true;
                    // The last argument is 1 for RF and serial gateways, 0 for RFE and 4 for SMN
                    // in this class.
                    m_lonInterface.GetChannelData(deviceObject, 1);

                    countDown = 0;
                   do
                    {
                        AutoResetEvent autoEvent = new AutoResetEvent(false);
                        Timer getChannelTimer = new Timer(new TimerCallback(new CSiennaTimer(10).ProcessCommand), autoEvent, 0, 100);
                        autoEvent.WaitOne(5000, false);
                        getChannelTimer.Dispose();
                        countDown++;
                    }
                    while (countDown < maxChans);

                    // finally update channel info
                    rfDevice.UpdateChannels();

                    rfDevice.updating = false;
                } 
            }
        }

        m_LogFile.WriteLine(ResourceHelper.GetString("status_refresh_done"));
        worker.ReportProgress(0, ResourceHelper.GetString("status_refresh_done"));
    }

     /// <summary>
     /// Reads the channel table of every online RFE gateway. Unlike the other gateway readers it
     /// ends its wait early once m_gateway_refresh_active turns false, and it calls no
     /// UpdateChannels. Channel reports for RFE gateways are stored by UpdateRFEGatewayChannels
     /// while updating is set.
     /// </summary>
     public void GetRFEGatewayData(BackgroundWorker worker)
    {
        int device;
        CSiennaDevice deviceObject;
        CSiennaRFE rfeDevice;
        int countDown;
        ArrayList deviceArray;

        m_LogFile.WriteLine(ResourceHelper.GetString("status_RF_refreshing"));
        worker.ReportProgress(0, ResourceHelper.GetString("status_RF_refreshing"));

        deviceArray = GetAllDevices();
        for (device = 0; device < deviceArray.Count; device++)
        {
            deviceObject = (CSiennaDevice)deviceArray[device];

            if (deviceObject.GetType().Name.Equals("CSiennaRFE"))
            {
                rfeDevice = (CSiennaRFE)deviceObject;

                if (rfeDevice.online)
                {
                    // get channel data
                    rfeDevice.ClearChannelList();
                    rfeDevice.updating = true;
                    // Set before the request so that a clear made by a fast reply cannot be
                    // overwritten afterwards, which would make the loop run its full 15 rounds.
                    m_gateway_refresh_active = true;
                    m_lonInterface.GetChannelData(deviceObject, 0);

                    // gateway(s) may take longer time to process channel requests
                    countDown = 0;
                    // At most 15 rounds of up to 2 s each, about 30 s in the worst case, with the
                    // timer callback running every 50 ms.
                    do
                    {
                        AutoResetEvent autoEvent = new AutoResetEvent(false);
                        Timer getChannelTimer = new Timer(new TimerCallback(new CSiennaTimer(10).ProcessCommand), autoEvent, 0, 50);
                        autoEvent.WaitOne(2000, false);
                        getChannelTimer.Dispose();
                        countDown++;
                    }
                    while ((m_gateway_refresh_active == true) && (countDown < 15));

                    rfeDevice.updating = false;
                    // Reset even when the loop ran out of rounds, so the next RFE gateway starts
                    // with the flag in a known state.
                    m_gateway_refresh_active = false;
                }
            }
        }

        m_LogFile.WriteLine(ResourceHelper.GetString("status_refresh_done"));
        worker.ReportProgress(0, ResourceHelper.GetString("status_refresh_done"));
    }

    public void GetSM8BaseModuleData(BackgroundWorker worker)
    {
        int device;
        CSiennaDevice deviceObject;
        CSiennaSMN gatewayDevice;
        int countDown;
        ArrayList deviceArray;
        int maxChans;

        m_LogFile.WriteLine(ResourceHelper.GetString("status_SM8_refreshing"));
        worker.ReportProgress(0, ResourceHelper.GetString("status_SM8_refreshing"));

        deviceArray = GetAllDevices();
        for (device = 0; device < deviceArray.Count; device++)
        {
            deviceObject = (CSiennaDevice)deviceArray[device];

            if (deviceObject.GetType().Name.Equals("CSiennaSMN"))
            {
                gatewayDevice = (CSiennaSMN)deviceObject;

                // Every online SMN is read; SMN devices have no master check and no
                // channel-assignment check here.
                if (gatewayDevice.online)
                {
                    // long gateway(s) may take longer time to process channel requests
                    maxChans = gatewayDevice.numSetChannels + 5;

                    // get channel data
                    gatewayDevice.ClearChannelList();
                    gatewayDevice.updating = true;
                    // While updating is set, UpdateGatewayChannels stores SMN channel reports
                    // whose msg_group_addr and domain ids match this module.
                    m_lonInterface.GetChannelData(deviceObject, 4);

                    countDown = 0;
                    do
                    {
                        AutoResetEvent autoEvent = new AutoResetEvent(false);
                        Timer getChannelTimer = new Timer(new TimerCallback(new CSiennaTimer(10).ProcessCommand), autoEvent, 0, 100);
                        autoEvent.WaitOne(5000, false);
                        getChannelTimer.Dispose();
                        countDown++;
                    }
                    while (countDown < maxChans);

                    // finally update channel info
                    gatewayDevice.UpdateChannels();

                    gatewayDevice.updating = false;
                }
            }
        }

        m_LogFile.WriteLine(ResourceHelper.GetString("status_refresh_done"));
        worker.ReportProgress(0, ResourceHelper.GetString("status_refresh_done"));
    }
 
    /// <summary>
    /// Refreshes one device and its neighbours. Owned devices of an SMN or RFE are dropped, the
    /// owner is re-polled (for a gateway child, the gateway's owner), domain flags and sibling
    /// caches are refreshed, and the alarm threshold is read. With an active domain the tables are
    /// rebuilt around the gateway refresh for the selected device. The background worker calls this
    /// after each configuration write.
    /// </summary>
    public void RefreshDevice(BackgroundWorker worker, CSiennaDevice selectedDevice)
    {
        CSiennaDevice device;
        int cnt;

        ArrayList sibs;
        int sib;
        ArrayList availableGroups;
        int groupAddr;
        string deviceType;
        string parentDeviceType;
        bool domainIsAct;

        deviceType = selectedDevice.GetType().Name;
        if (deviceType.Equals("CSiennaSMN"))
        {
            ((CSiennaSMN)selectedDevice).ownedDevices.Clear();
        }
        else if(deviceType.Equals("CSiennaRFE"))
        {
            ((CSiennaRFE)selectedDevice).ownedDevices.Clear();
        }

        // From here on, device is the selected device's owner, not the selected device, and the
        // domain test below uses the owner's ids.
        device = selectedDevice.GetOwner();
        parentDeviceType = device.GetType().Name;
        if (parentDeviceType.Equals("CSiennaDevice"))
        {
            m_lonInterface.PollSiennaDevice(device);
            device.Update(true);   // clear device address cache
        }
        else    // gateway device
        {   
            // For a gateway child the gateway's owner is polled, but the cache is cleared on the
            // gateway itself.
            CSiennaDevice parentDev = device.GetOwner();
            m_lonInterface.PollSiennaDevice(parentDev);
            device.Update(true);   // clear device address cache
        }
       
        // Recomputed from the owner's ids after the poll, so a domain change reported by the
        // device is picked up.
        if (m_domainActivated && device.domain_id_low == m_activeDomain.id_low &&
          device.nv_selector_hi == m_activeDomain.id_high &&
          device.nv_selector_lo == m_activeDomain.id_random)
        {
            domainIsAct = true;
        }
        else
        {
            domainIsAct = false;
        }

        if (parentDeviceType.Equals("CSiennaDevice"))
        {
            device.domainIsActive = domainIsAct;
        }
        else // gateway device
        {
            device.GetOwner().domainIsActive = domainIsAct;
            device.domainIsActive = domainIsAct;
        }

        // After the poll every sibling returned by GetSiblingDevices has its cache cleared.
        sibs = selectedDevice.GetSiblingDevices();
        cnt = sibs.Count;
        for (sib = 0; sib < cnt; sib++)
        {
            ((CSiennaDevice)sibs[sib]).Update(true);
        }

        // Returns at once without reporting unless the selected device is one of the three alarm
        // types.
        RefreshAlarmThresholdData(worker, selectedDevice);
        if (m_domainActivated)
        {
            // update address table to maximum allowed 14 entries

            availableGroups = GetGroups(m_activeDomain, true);

            for (int group = 0; group < m_addressArray.Count; group++)
            {
                groupAddr = (int)m_addressArray[group];
                if (groupAddr != 0)
                {
                    if (availableGroups.Contains(groupAddr) == false)
                    {
                        m_addressArray[group] = 0;
                    }
                }
            }

            UpdateAddressTable(m_activeDomain);
            UpdateEventIdTable(m_activeDomain);

            // Each of these four methods checks the selected device's exact type and returns at
            // once otherwise, so at most one of them does any work.
            RefreshRFGateway(worker, selectedDevice);
            RefreshSerialGateway(worker, selectedDevice);
            RefreshSM8BaseModule(worker, selectedDevice);
            RefreshRFEGateway(worker, selectedDevice);

            UpdateAddressTable(m_activeDomain);
            UpdateEventIdTable(m_activeDomain);
        }
    }

    public void GetPT1000Data(CSiennaPT1000 selectedDevice)
    {
        m_lonInterface.PollPT1000(selectedDevice);
    }

    /// <summary>
    /// Reads the threshold of a single AM1C, AM1CN or AM2LC, reporting progress 0 before and 100
    /// after. Other types return without any report. The wait uses a 600 ms callback period and
    /// ends after at most 5 s.
    /// </summary>
    public void RefreshAlarmThresholdData(BackgroundWorker worker, CSiennaDevice selectedDevice)
    {
        CSiennaDevice parentDevice;
        string deviceType;

        parentDevice = selectedDevice.GetOwner();
        deviceType = selectedDevice.GetType().Name;

        if (deviceType.Equals("CSiennaAM1C") || deviceType.Equals("CSiennaAM1CN") || deviceType.Equals("CSiennaAM2LC"))
        {
            worker.ReportProgress(0, ResourceHelper.GetString("status_reading_alarm_threshold"));

            m_lonInterface.GetThreshold(selectedDevice);

            AutoResetEvent autoEvent = new AutoResetEvent(false);
            Timer getDimmerStatusTimer = new Timer(new TimerCallback(new CSiennaTimer(10).ProcessCommand), autoEvent, 0, 600);
            autoEvent.WaitOne(5000, false);
            getDimmerStatusTimer.Dispose();

            worker.ReportProgress(100, ResourceHelper.GetString("status_refresh_done"));
        }
    }

    /// <summary>
    /// A slave RF resolves to its owner, which is cast to CSiennaRF, and the master's whole channel
    /// list is read again. Unlike GetRFGatewayData there is no online check.
    /// </summary>
    public void RefreshRFGateway(BackgroundWorker worker, CSiennaDevice selectedDevice)
    {
        if (selectedDevice.GetType().Name.Equals("CSiennaRF"))
        {
            CSiennaRF rfDevice = (CSiennaRF)selectedDevice;
            CSiennaRF rfMasterDevice;

            worker.ReportProgress(0, ResourceHelper.GetString("status_RF_refreshing"));

            // get parent device
            if (rfDevice.masterDev)
            {
                rfMasterDevice = rfDevice;
            }
            else
            {
                // A slave's owner must be a CSiennaRF, otherwise this cast throws
                // InvalidCastException.
                rfMasterDevice = (CSiennaRF)rfDevice.owner;
            }

            // long gateway(s) may take longer time to process channel requests
            int maxChans = rfMasterDevice.numSetChannels + 5;

            // get channel data
            rfMasterDevice.ClearChannelList();
            // The wait below runs numSetChannels + 5 rounds of up to 5 s each, as in
            // GetRFGatewayData.
            rfMasterDevice.updating = true;
            m_lonInterface.GetChannelData(rfMasterDevice, 1);

            int countDown = 0;
            do
            {
                AutoResetEvent autoEvent = new AutoResetEvent(false);
                Timer getChannelTimer = new Timer(new TimerCallback(new CSiennaTimer(10).ProcessCommand), autoEvent, 0, 100);
                autoEvent.WaitOne(5000, false);
                getChannelTimer.Dispose();
                countDown++;
            }
            while (countDown < maxChans);

            // finally update channel info
            rfMasterDevice.UpdateChannels();

            rfMasterDevice.updating = false;
            
            worker.ReportProgress(100, ResourceHelper.GetString("status_refresh_done"));
        }
    }

    /// <summary>
    /// Like RefreshRFGateway, but reading is skipped when channel assignment is not allowed.
    /// Progress 100 with the done text is reported in both cases.
    /// </summary>
    public void RefreshSerialGateway(BackgroundWorker worker, CSiennaDevice selectedDevice)
    {
        if (selectedDevice.GetType().Name.Equals("CSiennaSerial"))
        {
            CSiennaSerial serialDevice = (CSiennaSerial)selectedDevice;
            CSiennaSerial serialMasterDevice;

            worker.ReportProgress(0, ResourceHelper.GetString("status_SERIAL_refreshing"));

            // The check is made on the selected device, which may be a slave, not on the master
            // resolved below.
            if (SiennaDeviceUtils.GetChannelAssignAllowed(selectedDevice))
            {
                // get parent device
                if (serialDevice.masterDev)
                {
                    serialMasterDevice = serialDevice;
                }
                else
                {
                    serialMasterDevice = (CSiennaSerial)serialDevice.owner;
                }

                // long gateway(s) may take longer time to process channel requests
                int maxChans = serialMasterDevice.numSetChannels + 5;

                // get channel data
                serialMasterDevice.ClearChannelList();
                serialMasterDevice.updating = true;
                m_lonInterface.GetChannelData(serialMasterDevice, 1);

                int countDown = 0;
                do
                {
                    AutoResetEvent autoEvent = new AutoResetEvent(false);
                    Timer getChannelTimer = new Timer(new TimerCallback(new CSiennaTimer(10).ProcessCommand), autoEvent, 0, 100);
                    autoEvent.WaitOne(5000, false);
                    getChannelTimer.Dispose();
                    countDown++;
                }
                while (countDown < maxChans);

                // finally update channel info
                serialMasterDevice.UpdateChannels();

                serialMasterDevice.updating = false;
            }

            worker.ReportProgress(100, ResourceHelper.GetString("status_refresh_done"));
        }
    }

    /// <summary>
    /// Re-reads the channels of a selected SMN with selector 4 and numSetChannels + 5 waits; other
    /// types return without reporting.
    /// </summary>
    public void RefreshSM8BaseModule(BackgroundWorker worker, CSiennaDevice selectedDevice)
    {
        if (selectedDevice.GetType().Name.Equals("CSiennaSMN"))
        {
            CSiennaSMN gatewayDevice = (CSiennaSMN)selectedDevice;

            worker.ReportProgress(0, ResourceHelper.GetString("status_SM8_refreshing"));

            // long gateway(s) may take longer time to process channel requests
            int maxChans = gatewayDevice.numSetChannels + 5;

            // get channel data
            gatewayDevice.ClearChannelList();
            gatewayDevice.updating = true;
            m_lonInterface.GetChannelData(gatewayDevice, 4);

            int countDown = 0;
            do
            {
                AutoResetEvent autoEvent = new AutoResetEvent(false);
                Timer getChannelTimer = new Timer(new TimerCallback(new CSiennaTimer(10).ProcessCommand), autoEvent, 0, 100);
                autoEvent.WaitOne(5000, false);
                getChannelTimer.Dispose();
                countDown++;
            }
            while (countDown < maxChans);

            // finally update channel info
            gatewayDevice.UpdateChannels();

            gatewayDevice.updating = false;

            worker.ReportProgress(100, ResourceHelper.GetString("status_refresh_done"));
        }
    }

       /// <summary>
       /// Re-reads a selected online RFE with the same early-exit wait as GetRFEGatewayData. An
       /// offline RFE reports status_offline at 100 instead, and other types return without
       /// reporting.
       /// </summary>
       public void RefreshRFEGateway(BackgroundWorker worker, CSiennaDevice selectedDevice)
    {
        if (selectedDevice.GetType().Name.Equals("CSiennaRFE"))
        {
            CSiennaRFE rfeDevice = (CSiennaRFE)selectedDevice;

            worker.ReportProgress(0, ResourceHelper.GetString("status_RF_refreshing"));

            if (rfeDevice.online)
            {
                // get channel data
                rfeDevice.ClearChannelList();
                rfeDevice.updating = true;
                m_gateway_refresh_active = true;
                m_lonInterface.GetChannelData(rfeDevice, 0);

                // long gateway(s) may take longer time to process channel requests
                int countDown = 0;
                do
                {
                    AutoResetEvent autoEvent = new AutoResetEvent(false);
                    Timer getChannelTimer = new Timer(new TimerCallback(new CSiennaTimer(10).ProcessCommand), autoEvent, 0, 50);
                    autoEvent.WaitOne(2000, false);
                    getChannelTimer.Dispose();
                    countDown++;
                }
                while ((m_gateway_refresh_active == true) && (countDown < 15));

                rfeDevice.updating = false;
                m_gateway_refresh_active = false;
                worker.ReportProgress(100, ResourceHelper.GetString("status_refresh_done"));
            }
            else
            {
                worker.ReportProgress(100, ResourceHelper.GetString("status_offline"));
            }
        }
    }

    /// <summary>
    /// Checks one device per call and advances the static m_device_index, so periodic calls cover
    /// m_deviceArray once every Count calls; with 3 devices calls check 0, 1, 2 and then wrap.
    /// Returns a message only when the device changes between online and offline, otherwise an
    /// empty string.
    /// </summary>
    public string CheckOnlineStatus(BackgroundWorker worker)
    {
        string statusMessage = "";
        CSiennaDevice sda, parentDevice;
        bool isOnline;
        bool inAlarmList;
        string grpAddr;
        string eAddr; 
        string[] stringArray;
        string alarmMessage;

        // The cursor can be beyond the end after devices were removed. Then nothing is checked and
        // the reset below brings it back to 0.
        if (m_device_index < m_deviceArray.Count)
        {
            sda = (CSiennaDevice)m_deviceArray[m_device_index];

            // update parent 
            parentDevice = sda.GetOwner();
            string parentDeviceType = parentDevice.GetType().Name;

            // check if device object is online
            if (parentDeviceType.Equals("CSiennaDevice"))
            {
                // A device under a plain device is checked through its owner, and a device under a
                // gateway through the gateway's owner, so children take on their host's online
                // status.
                isOnline = m_lonInterface.CheckOnlineStatus(parentDevice);
            }
            else  // gateway device
            {
                CSiennaDevice gatewayDevice = parentDevice.GetOwner();
                isOnline = m_lonInterface.CheckOnlineStatus(gatewayDevice);
            }

            // Membership in m_alarmArray turns repeated offline results into a single alarm: the
            // device is added on the first offline result and removed on the first online one.
            inAlarmList = m_alarmArray.Contains(sda);
            if (isOnline == false)
            {
                if (inAlarmList == false)
                {
                    m_alarmArray.Add(sda);

                    grpAddr = AppUtils.GetGroupAddr(sda.group_addr);
                    eAddr = Convert.ToString(sda.element_addr);

                    // The text is also written to the alarm log, which UpdateAlarmLog does only
                    // while that log is open.
                    stringArray = new string[6] { "Gerät ", grpAddr, ", ", eAddr, ":\r\n", ResourceHelper.GetString("error_module_offline") };
                    alarmMessage = statusMessage = string.Concat(stringArray);
                    UpdateAlarmLog(alarmMessage);
                }
            }
            else
            {
                if (inAlarmList == true)
                {
                    m_alarmArray.Remove(sda);
                    grpAddr = AppUtils.GetGroupAddr(sda.group_addr);
                    eAddr = Convert.ToString(sda.element_addr);

                    stringArray = new string[6] { "Gerät ", grpAddr, ", ", eAddr, ":\r\n", ResourceHelper.GetString("txt_module_online") };
                    alarmMessage = statusMessage = string.Concat(stringArray);
                    UpdateAlarmLog(alarmMessage);
                }
            }

            m_device_index++;
        }

        // Also covers an empty list, where the cursor stays at 0.
        if (m_device_index >= m_deviceArray.Count)
        {
            m_device_index = 0;
        }

        return statusMessage;
    }

    /// <summary>
    /// Sends a command with a payload to a device in the active domain; any other device returns
    /// false without sending. The group's event id is incremented first and stays incremented even
    /// when the send fails. In DEMO mode nothing is sent and the result is true. After success
    /// UpdateActuators mirrors the command on the group's actuators.
    /// </summary>
    public bool SendCommand(CSiennaDevice selectedDevice, byte cmnd, byte payload)
    {
        byte event_id;
        bool status = false;

        if (selectedDevice.domain_id_low == m_activeDomain.id_low &&
            selectedDevice.nv_selector_hi == m_activeDomain.id_high &&
            selectedDevice.nv_selector_lo == m_activeDomain.id_random)
         {
             // Indexed by group address, which is why the table was created with 256 entries.
             event_id = (byte)m_eventIdArray[selectedDevice.group_addr];
             // A byte increment wraps from 255 to 0 in the default unchecked context.
             event_id++;
             // Stored back as a byte so later (byte) unboxing of this entry keeps working.
             m_eventIdArray[selectedDevice.group_addr] = event_id;

             if (m_programMode == ProgramMode.DEMO)
             {
                 status = true;
             }
             else
             {
                 status = m_lonInterface.SendNvUpdate(selectedDevice, cmnd, event_id, payload);
                 if (status == false)
                 {
                     // On a failed send UpdateActuators is skipped, so the model keeps the old
                     // state.
                     return status;
                 }
             }

            UpdateActuators(selectedDevice, cmnd);
         }

        return status;
    }

    /// <summary>
    /// Same flow as the overload above with a payload of 0.
    /// </summary>
    public bool SendCommand(CSiennaDevice selectedDevice, byte cmnd)
    {
        byte event_id;
        bool status = false;

        if (selectedDevice.domain_id_low == m_activeDomain.id_low &&
            selectedDevice.nv_selector_hi == m_activeDomain.id_high &&
            selectedDevice.nv_selector_lo == m_activeDomain.id_random)
        {
            event_id = (byte)m_eventIdArray[selectedDevice.group_addr];
            event_id++;
            m_eventIdArray[selectedDevice.group_addr] = event_id;

            if (m_programMode == ProgramMode.DEMO)
            {
                status = true;
            }
            else
            {
                status = m_lonInterface.SendNvUpdate(selectedDevice, cmnd, event_id, 0);
                if (status == false)
                {
                    return status;
                }
            }

            UpdateActuators(selectedDevice, cmnd);
        }

        return status;
    }

    /// <summary>
    /// Acts as a press or release of a sensor button. Only objects whose direct base type is named
    /// CSiennaSensor are accepted. An unconfigured sensor shows a message box and returns false,
    /// and a sensor outside the active domain or a button that maps to NOOP returns false silently.
    /// </summary>
    public bool SendCommand(object devObject, bool mouseDown, int sensorButton)
    {
        CSiennaSensor device;
        byte event_id;
        byte cmnd;
        bool status = false;
        Random rnd = new Random();

        // BaseType is the immediate base only, so a class two levels below CSiennaSensor is not
        // accepted.
        if (devObject.GetType().BaseType.Name.Equals("CSiennaSensor"))
        {
            device = (CSiennaSensor)devObject;

            if (device.configured == false)
            {
                MessageBox.Show(ResourceHelper.GetString("status_device_ucfg"),
                                ResourceHelper.GetCaption(),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);
                return status;
            }

            if (device.domain_id_low != m_activeDomain.id_low ||
                device.nv_selector_hi != m_activeDomain.id_high ||
                device.nv_selector_lo != m_activeDomain.id_random)
            {
                return status;
            }

            // GetCommand maps the press state and button index to a command byte; NOOP means this
            // input sends nothing.
            cmnd = device.GetCommand(mouseDown, sensorButton);
            if (cmnd == SiennaDeviceUtils.GetCmdValue("NOOP"))
            {
                return status;
            }

            // The event id is incremented only after all checks have passed, so rejected presses
            // use no id.
            event_id = (byte)m_eventIdArray[device.group_addr];
            event_id++;
            m_eventIdArray[device.group_addr] = event_id;

            if (m_programMode == ProgramMode.DEMO)
            {
                status = true;
            }
            else
            {
                status = m_lonInterface.SendNvUpdate(device, cmnd, event_id, 0);
                if (status == false)
                {
                    return status;
                }
            }

            UpdateActuators(device, cmnd);
        }
        return status;
    }

    /// <summary>
    /// Sends a hello message, optionally waits up to 5 s, then re-polls every device whose
    /// domain_id_low is still 0 and marks it and its owner active. If the selected device had
    /// domain_id_low 0 before the send, a new "Domain" node is built from the ids it reports after
    /// the poll and activated; otherwise the tables are updated for the existing domain.
    /// </summary>
    public void SendHelloMessage(CSiennaDevice selectedDevice, bool wait)
    {

        CSiennaDevice device, parentDevice;
        CSiennaNode newDomain;
        int listCount;

        ArrayList deviceArray;
        int i;
        AutoResetEvent autoEvent;

        CSiennaDevice parDev;

        // Snapshot taken before the send; its id_low decides below between creating a domain and
        // updating an existing one.
        sienna_domain oldDomain = new sienna_domain();
        sienna_domain newDom = new sienna_domain();

        oldDomain.id_low = selectedDevice.domain_id_low;
        oldDomain.id_high = selectedDevice.nv_selector_hi;
        oldDomain.id_random = selectedDevice.nv_selector_lo;

        // The status text differs for the waiting and the non-waiting variant; without a wait the
        // pass below reads state right away.
        if (wait == true)
        {
            m_LogFile.WriteLine(ResourceHelper.GetString("status_cfg_active"));
            CDisplayUtil.UpdateStatusPanel(ResourceHelper.GetString("status_cfg_active"));
        }
        else
        {
            m_LogFile.WriteLine(ResourceHelper.GetString("status_cfg_ext_active"));
            CDisplayUtil.UpdateStatusPanel(ResourceHelper.GetString("status_cfg_ext_active"));
        }

        m_lonInterface.SendHelloMessage(selectedDevice);

        if (wait == true)
        {   
            autoEvent = new AutoResetEvent(false);
            Timer getHelloMessageTimer = new Timer(new TimerCallback(new CSiennaTimer(10).ProcessCommand), autoEvent, 0, 600);
            autoEvent.WaitOne(5000, false);
            getHelloMessageTimer.Dispose();
        }

        // update new devices only. The rest is handled by ActivateDomain()
        deviceArray = GetAllDevices();

        listCount = deviceArray.Count;
        for (i = 0; i < listCount; i++)
        {
            device = (CSiennaDevice)deviceArray[i];

            // update parent 
            parentDevice = device.GetOwner();
            string parentDeviceType = parentDevice.GetType().Name;

            // Devices still in the zero domain are polled, and after the poll they may report new
            // domain ids.
            if(device.domain_id_low == 0)
            {
                if (parentDeviceType.Equals("CSiennaDevice"))
                {
                    m_lonInterface.PollSiennaDevice(parentDevice);
                    parentDevice.domainIsActive = true;
                }
                else  // gateway device
                {
                    parDev = parentDevice.GetOwner();
                    m_lonInterface.PollSiennaDevice(parDev);
                    parDev.domainIsActive = true;
                }

                parentDevice.Update(true);   // clear device address cache
                parentDevice.domainIsActive = true;

                device.Update(true);    // clear device address cache
                device.domainIsActive = true;
            }

            // Copies the selected device's ids as they are after this pass. If the device is not
            // found in the flattened list, newDom keeps its defaults.
            if (device.Equals(selectedDevice) == true)
            {
                newDom.id_low = device.domain_id_low;
                newDom.id_high = device.nv_selector_hi;
                newDom.id_random = device.nv_selector_lo;
            }
        }

        if (oldDomain.id_low == 0)
        {
            // create new domain
             newDomain = new CSiennaNode("Domain");
            // The selected device's cache is cleared before ActivateDomain marks every device for
            // the new domain.
            selectedDevice.Update(true);
            newDomain.domain_id_low = newDom.id_low;
            newDomain.nv_selector_hi = newDom.id_high;
            newDomain.nv_selector_lo = newDom.id_random;

            ActivateDomain(newDomain);
        }
        else
        {
            // Addresses are written for the device's previous domain, while event ids are seeded
            // for the active domain.
            UpdateAddressTable(oldDomain);
            UpdateEventIdTable(m_activeDomain);
        }
    }

    /// <summary>
    /// Queues command 0x34 on the worker, which calls m_lonInterface.SetSlidingSwitch and then
    /// RefreshDevice. For CSiennaSM1LT the timer setting goes into the upper four bits: timer 3 and
    /// position 2 give 0x32. A call made while the worker is busy shows a message and is dropped.
    /// </summary>
    public void SetSlidingSwitch(CSiennaDevice selectedDevice, byte swPos)
    {
        CSiennaSM1LT dev;
        byte timerSetting;
        send_msg_struct send;

        send = new send_msg_struct();
        send.device = selectedDevice;
        send.cmd = 0x34;

        string deviceType;
        deviceType = selectedDevice.GetType().Name;
        if (deviceType.Equals("CSiennaSM1LT"))
        {
            dev = (CSiennaSM1LT)selectedDevice;

            timerSetting = dev.timer_setting;
            // swPos must fit in the low four bits; higher bits would merge with the timer value.
            send.swPos = (byte)(timerSetting << 4 | swPos);
        }
        else
        {
            send.swPos = swPos;
        }

        // The busy check and the start are two separate calls on the calling thread, which is
        // normally the UI thread that owns this worker.
        if (m_bckgWorkerSendNIDMsg.IsBusy == false)
        {
            m_bckgWorkerSendNIDMsg.RunWorkerAsync(send);
        }
        else
        {
            MessageBox.Show(ResourceHelper.GetString("error_bckgWorker_active"),
                ResourceHelper.GetCaption(),
                MessageBoxButtons.OK,
                MessageBoxIcon.Asterisk);
        }
    }

    /// <summary>
    /// Writes the threshold directly on the calling thread, not through the worker, and only for
    /// AM1C, AM1CN and AM2LC; for any other type nothing is sent.
    /// </summary>
    public void SetAlarmThreshold(CSiennaDevice selectedDevice, UInt16 threshold)
    {
        send_msg_struct send;

        send = new send_msg_struct();
        send.device = selectedDevice;
        send.cmd = 0x34;

        string deviceType;
        deviceType = selectedDevice.GetType().Name;
        if (deviceType.Equals("CSiennaAM1C") || deviceType.Equals("CSiennaAM1CN") || deviceType.Equals("CSiennaAM2LC"))
        {
            m_lonInterface.SetThreshold(selectedDevice, threshold);
        }
    }

    /// <summary>
    /// Moves a shade to posValue multiplied by GetMotorPosScaleFactor and cast to byte, sent with
    /// SET_VALUE to a device in the active domain. The local model is updated through
    /// UpdateShadePositions, which takes the unscaled value and scales it again itself.
    /// </summary>
    public bool SetShadePosition(CSiennaDevice selectedDevice, int posValue)
    {
        bool status = false;
        byte scaledPosValue;
        byte actuatorElement;

        // The product is cast to byte, so the scaled value has to stay within 0 to 255 to be sent
        // as intended.
        scaledPosValue = (byte)(SiennaDeviceUtils.GetMotorPosScaleFactor() * posValue);

        if (selectedDevice.domain_id_low == m_activeDomain.id_low &&
        selectedDevice.nv_selector_hi == m_activeDomain.id_high && 
        selectedDevice.nv_selector_lo == m_activeDomain.id_random)
        {
            // Old id plus one is both stored and sent; the (byte) casts wrap 255 to 0 in both
            // places, so table and message agree.
            actuatorElement = (byte)m_eventIdArray[selectedDevice.group_addr];
            m_eventIdArray[selectedDevice.group_addr] = (byte)(actuatorElement + 1);
            byte actuatorCmd = (byte)SiennaDeviceUtils.GetCmdValue("SET_VALUE");

             if (m_programMode == ProgramMode.DEMO)
             {
                 status = true;
             }
             else
             {
                 status = m_lonInterface.SendNvUpdate(selectedDevice, actuatorCmd, (byte)(actuatorElement + 1), scaledPosValue);
                 if (status == false)
                 {
                     return status;
                 }
             }

            UpdateShadePositions(selectedDevice, posValue);        
         }

        return status;
    }

    /// <summary>
    /// Same as SetShadePosition but sends the SET_MOTOR_POS command.
    /// </summary>
    public bool SetShadePositionNew(CSiennaDevice selectedDevice, int posValue)
    {
        bool status = false;
        byte scaledPosValue;
        byte actuatorElement;

        scaledPosValue = (byte)(SiennaDeviceUtils.GetMotorPosScaleFactor() * posValue);

        if (selectedDevice.domain_id_low == m_activeDomain.id_low &&
        selectedDevice.nv_selector_hi == m_activeDomain.id_high && 
        selectedDevice.nv_selector_lo == m_activeDomain.id_random)
        {
            actuatorElement = (byte)m_eventIdArray[selectedDevice.group_addr];
            m_eventIdArray[selectedDevice.group_addr] = (byte)(actuatorElement + 1);
            byte actuatorCmd = (byte)SiennaDeviceUtils.GetCmdValue("SET_MOTOR_POS");

             if (m_programMode == ProgramMode.DEMO)
             {
                 status = true;
             }
             else
             {
                 status = m_lonInterface.SendNvUpdate(selectedDevice, actuatorCmd, (byte)(actuatorElement + 1), scaledPosValue);
                 if (status == false)
                 {
                     return status;
                 }
             }

            UpdateShadePositions(selectedDevice, posValue);        
         }

        return status;
    }

    /// <summary>
    /// Queues command 0x34 with the runtime value as switch position; the worker sends it with
    /// SetSlidingSwitch and refreshes the device. deviceType is read but not used.
    /// </summary>
    public void SetRuntime(CSiennaDevice selectedDevice, byte runtimeValue)
    {
        send_msg_struct send;

        send = new send_msg_struct();
        send.device = selectedDevice;
        send.cmd = 0x34;

        string deviceType;
        deviceType = selectedDevice.GetType().Name;
        send.swPos = runtimeValue;

        if (m_bckgWorkerSendNIDMsg.IsBusy == false)
        {
            m_bckgWorkerSendNIDMsg.RunWorkerAsync(send);
        }
        else
        {
            MessageBox.Show(ResourceHelper.GetString("error_bckgWorker_active"),
                ResourceHelper.GetCaption(),
                MessageBoxButtons.OK,
                MessageBoxIcon.Asterisk);
        }
    }

    /// <summary>
    /// Same queueing as SetRuntime with the timer value as switch position.
    /// </summary>
    public void SetTimer(CSiennaDevice selectedDevice, byte timerValue)
    {
        send_msg_struct send;

        send = new send_msg_struct();
        send.device = selectedDevice;
        send.cmd = 0x34;
        send.swPos = timerValue;

        string deviceType;
        deviceType = selectedDevice.GetType().Name;

        if (m_bckgWorkerSendNIDMsg.IsBusy == false)
        {
            m_bckgWorkerSendNIDMsg.RunWorkerAsync(send);
        }
        else
        {
            MessageBox.Show(ResourceHelper.GetString("error_bckgWorker_active"),
                ResourceHelper.GetCaption(),
                MessageBoxButtons.OK,
                MessageBoxIcon.Asterisk);
        }
    }

    /// <summary>
    /// Encodes the set temperature by software type. For sw_type below 3 it sends tempValue + 128,
    /// so 21 gives 149; otherwise tempValue * 4 + 128, so 21 gives 212. Encodings above 255 wrap in
    /// the byte cast: 40 with sw_type 3 gives 288, sent as 32. UpdateThermostatSetting reverses
    /// this encoding for received values of 128 or more.
    /// </summary>
    public bool SetThermostat(CSiennaDevice selectedDevice, int tempValue)
    {
        bool status = false;
        byte sendValue;
        byte actuatorElement;

        if (selectedDevice.sw_type < 3)
        {
            sendValue = (byte)(tempValue + 128);
        }
        else
        {
            sendValue = (byte)((tempValue * 4) + 128);
        }

        if (selectedDevice.domain_id_low == m_activeDomain.id_low &&
        selectedDevice.nv_selector_hi == m_activeDomain.id_high && 
        selectedDevice.nv_selector_lo == m_activeDomain.id_random)
        {
            actuatorElement = (byte)m_eventIdArray[selectedDevice.group_addr];
            m_eventIdArray[selectedDevice.group_addr] = (byte)(actuatorElement + 1);
            byte actuatorCmd = (byte)SiennaDeviceUtils.GetCmdValue("SET_VALUE");

             if (m_programMode == ProgramMode.DEMO)
             {
                 status = true;
             }
             else
             {
                 status = m_lonInterface.SendNvUpdate(selectedDevice, actuatorCmd, (byte)(actuatorElement + 1), sendValue);
                 if (status == false)
                 {
                     return status;
                 }
             }

            // The local model stores the unencoded tempValue.
            UpdateThermostats(selectedDevice, tempValue);
         }

        return status;
    }

    /// <summary>
    /// Sends SET_TEMP with tempValue shifted left by two and no offset, so 21 gives 84. The local
    /// model stores tempValue unencoded.
    /// </summary>
    public bool SetThermostatNew(CSiennaDevice selectedDevice, int tempValue)
    {
        bool status = false;
        byte actuatorElement;

        if (selectedDevice.domain_id_low == m_activeDomain.id_low &&
            selectedDevice.nv_selector_hi == m_activeDomain.id_high &&
            selectedDevice.nv_selector_lo == m_activeDomain.id_random)
        {
            actuatorElement = (byte)m_eventIdArray[selectedDevice.group_addr];
            m_eventIdArray[selectedDevice.group_addr] = (byte)(actuatorElement + 1);
            byte actuatorCmd = (byte)SiennaDeviceUtils.GetCmdValue("SET_TEMP");

            if (m_programMode == ProgramMode.DEMO)
            {
                status = true;
            }
            else
            {
                status = m_lonInterface.SendNvUpdate(selectedDevice, actuatorCmd, (byte)(actuatorElement + 1), (byte)(tempValue << 2));
                if (status == false)
                {
                    return status;
                }
            }

            UpdateThermostats(selectedDevice, tempValue);
        }

        return status;
    }

    /// <summary>
    /// Encodes a signed offset in one byte: non-negative values are sent as they are, so 5 gives 5,
    /// and negative values as their magnitude plus 64, so -3 gives 67. Unlike the other setters it
    /// does not update the local model.
    /// </summary>
    public bool SetThermostatOffset(CSiennaDevice selectedDevice, int offsetValue)
    {
        bool status = false;
        byte sendValue;
        byte actuatorElement;

        if (offsetValue >= 0)
        {
            sendValue = (byte)offsetValue;
        }
        else
        {
            sendValue = (byte)(Math.Abs(offsetValue) + 64);
        }

        if (selectedDevice.domain_id_low == m_activeDomain.id_low &&
        selectedDevice.nv_selector_hi == m_activeDomain.id_high && 
        selectedDevice.nv_selector_lo == m_activeDomain.id_random)
        {
            actuatorElement = (byte)m_eventIdArray[selectedDevice.group_addr];
            m_eventIdArray[selectedDevice.group_addr] = (byte)(actuatorElement + 1);
            byte actuatorCmd = (byte)SiennaDeviceUtils.GetCmdValue("SET_VALUE");

             if (m_programMode == ProgramMode.DEMO)
             {
                 status = true;
             }
             else
             {
                 status = m_lonInterface.SendNvUpdate(selectedDevice, actuatorCmd, (byte)(actuatorElement + 1), sendValue);
             }
         }

        return status;
    }

    /// <summary>
    /// Scales dimLevel from 0 to 100 onto 0 to GetDimmerMaxValue. For CSiennaAMDU, levels below the
    /// minimum are set to one below it. The direction goes into bit 7 of the payload. In DEMO mode
    /// nothing is sent, otherwise a failed send returns false before the local dimmers are updated.
    /// </summary>
    public bool SetDimmer(CSiennaDevice selectedDevice, decimal dimLevel, byte dimDirection)
    {
        int fromRange = 100;
        byte dimPower;
        bool status = false;
        int toRange = SiennaDeviceUtils.GetDimmerMaxValue();
        byte actuatorElement;
        byte dimmerCmd;
        int dimmerMinValue;

        // Convert.ToByte on a decimal rounds to the nearest value, ties to even, and throws
        // OverflowException outside 0 to 255. Example with a maximum of 200: level 50 gives 100,
        // and level 33 gives 66.
        dimPower = Convert.ToByte((dimLevel * (decimal)toRange) / (decimal)fromRange);

        if (selectedDevice.domain_id_low == m_activeDomain.id_low &&
        selectedDevice.nv_selector_hi == m_activeDomain.id_high && 
        selectedDevice.nv_selector_lo == m_activeDomain.id_random)
        {
            actuatorElement =(byte)m_eventIdArray[selectedDevice.group_addr];
            actuatorElement++;
            m_eventIdArray[selectedDevice.group_addr] = actuatorElement;
            dimmerCmd = (byte)SiennaDeviceUtils.GetCmdValue("SET_VALUE");
            string selDevType = selectedDevice.GetType().Name;
            dimmerMinValue = SiennaDeviceUtils.GetDimmerMinValue();
            if (selDevType.Equals("CSiennaAMDU"))
            {
                if (dimPower < dimmerMinValue)
                {
                    // Levels under the minimum are sent as one below the minimum rather than as
                    // the scaled value.
                    dimPower = (byte)(dimmerMinValue - 1);

                    if (selectedDevice.sw_type == 3)
                    {
                        // Only for the AMDU with sw_type 3 and sw_ver 0x88 is the direction forced
                        // to 0 when the level was clamped.
                        if (selectedDevice.sw_ver == 0x88)
                        {
                            dimDirection = 0x00;
                        }
                    }
                }
            }

            if (m_programMode == ProgramMode.DEMO)
            {
                status = true;
            }
            else
            {
            // Direction 1 and power 40 give 0x80 | 0x28 = 168. A power of 128 or more would share
            // bit 7 with the direction.
            status = m_lonInterface.SendNvUpdate(selectedDevice, dimmerCmd, actuatorElement, (byte)((dimDirection << 7) | dimPower));
             if (status == false)
             {
                 return status;
             }
             }

            // The local model gets the possibly clamped power, not the percentage.
            UpdateDimmers(selectedDevice, dimPower);
        }

        return status;
    }

    /// <summary>
    /// Sends SET_DIM_VALUE with dimLevel times GetDimPowerScaleFactor, converted by Convert.ToByte
    /// with the same rounding and OverflowException rules as SetDimmer. There is no direction bit
    /// and no minimum clamp.
    /// </summary>
    public bool SetDimmerNew(CSiennaDevice selectedDevice, decimal dimLevel)
    {
        bool status = false;
        int toRange = SiennaDeviceUtils.GetDimmerMaxValue();
        byte dimPower;
        byte eventId;
        byte dimmerCmd;
        decimal scalefactor = (decimal)SiennaDeviceUtils.GetDimPowerScaleFactor();
        dimPower = Convert.ToByte(dimLevel * scalefactor);

        if (selectedDevice.domain_id_low == m_activeDomain.id_low && selectedDevice.nv_selector_hi == m_activeDomain.id_high && selectedDevice.nv_selector_lo == m_activeDomain.id_random)
        {
            eventId = (byte)m_eventIdArray[selectedDevice.group_addr];
            m_eventIdArray[selectedDevice.group_addr] = (byte)(eventId + 1);
            dimmerCmd = (byte)SiennaDeviceUtils.GetCmdValue("SET_DIM_VALUE");

            string selDevType = selectedDevice.GetType().Name;

            if (m_programMode == ProgramMode.DEMO)
            {
                status = true;
            }
            else
            {
                status = m_lonInterface.SendNvUpdate(selectedDevice, dimmerCmd, (byte)(eventId + 1), dimPower);
                if (status == false)
                {
                    return status;
                }
            }

            UpdateDimmers(selectedDevice, dimPower);
        }

        return status;
    }

    /// <summary>
    /// Queues command 0x31; the worker writes gAddr and eAddr with SetRotarySwitches and refreshes
    /// the device unless it is an RFE.
    /// </summary>
    public void SetRotarySwitches(CSiennaDevice selectedDevice, byte gAddr, byte eAddr)
    {
        send_msg_struct send;

        send = new send_msg_struct();
        send.device = selectedDevice;
        send.cmd = 0x31;
        send.eAddr = eAddr;
        send.gAddr = gAddr;

        if (m_bckgWorkerSendNIDMsg.IsBusy == false)
        {
            m_bckgWorkerSendNIDMsg.RunWorkerAsync(send);
        }
        else
        {
            MessageBox.Show(ResourceHelper.GetString("error_bckgWorker_active"),
                ResourceHelper.GetCaption(),
                MessageBoxButtons.OK,
                MessageBoxIcon.Asterisk);
        }
    }

    public void SetPT1000Cfg(CSiennaDevice selectedDevice, byte h_value, byte l_value, byte parameter)
    {
        m_lonInterface.SetPT1000Cfg(selectedDevice, h_value, l_value, parameter);
    }

    /// <summary>
    /// Writes the rotary switches synchronously on the calling thread and, unlike
    /// SetRotarySwitches, does not refresh the device afterwards.
    /// </summary>
    public void AssignChannel(CSiennaDevice selectedDevice, byte gAddr, byte eAddr)
    {
        m_lonInterface.SetRotarySwitches(selectedDevice, gAddr, eAddr);
    }

    /// <summary>
    /// Clears the local channel list first, on the RF or serial master (a slave resolves to its
    /// owner) or on the SMN itself. It then queues command 0x29, which resets the device, pauses
    /// briefly for thermostat types and refreshes the device twice.
    /// </summary>
    public void HardResetDevice(CSiennaDevice selectedDevice)
    {
        string deviceType;
        CSiennaRF rf, rfMaster;
        CSiennaSerial serial, serialMaster;
        send_msg_struct send;

        send = new send_msg_struct();
        send.device = selectedDevice;
        send.cmd = 0x29;

        deviceType = selectedDevice.GetType().Name;

        // delete gateway channel list 
        if (deviceType.Equals("CSiennaRF"))
        {
            rf = (CSiennaRF)selectedDevice;

            if (rf.masterDev)
            {
                rfMaster = rf;
            }
            else
            {
                rfMaster = (CSiennaRF)rf.owner;
            }

            rfMaster.ClearChannelList();
        }
        else if (deviceType.Equals("CSiennaSerial"))
        {
            serial = (CSiennaSerial)selectedDevice;

            if (serial.masterDev)
            {
                serialMaster = serial;
            }
            else
            {
                serialMaster = (CSiennaSerial)serial.owner;
            }

            serialMaster.ClearChannelList();
        }
        else if (deviceType.Equals("CSiennaSMN"))
        {
            // The SMN clears its own list because it has no master or slave split here.
            CSiennaSMN sm8 = (CSiennaSMN)selectedDevice;
            sm8.ClearChannelList();
        }

        if (m_bckgWorkerSendNIDMsg.IsBusy == false)
        {
            m_bckgWorkerSendNIDMsg.RunWorkerAsync(send);
        }
        else
        {
            MessageBox.Show(ResourceHelper.GetString("error_bckgWorker_active"),
                ResourceHelper.GetCaption(),
                MessageBoxButtons.OK,
                MessageBoxIcon.Asterisk);
        }
    }

    public void PrepareForLNS()
    {
        m_lonInterface.PrepareForLNS();
    }

    /// <summary>
    /// Activates m_activeDomain as it stands. Outside DEMO mode the interface must accept the
    /// domain's id_low first, and a refusal returns false with nothing changed. Every flattened
    /// device and its owners are then flagged true or false, and the tables are rebuilt only in
    /// NORMAL mode.
    /// </summary>
    public bool ActivateDomain()
    {
        CSiennaDevice siennaDevice;
        bool status;
        int cnt, c;
        CSiennaDevice parentDevice;
        ArrayList allDevices;

        if (m_programMode == ProgramMode.DEMO)
        {
            status = true;
        }
        else
        {
            // Only id_low is passed to the interface; the other two bytes are used only for
            // matching on this side.
            status = m_lonInterface.ActivateDomain(m_activeDomain.id_low);
            if (status == false)
            {
                return status;
            }
        }

        // Set only after the interface accepted the domain or in DEMO mode.
        m_domainActivated = true;

        allDevices = GetAllDevices();
        cnt = allDevices.Count;

        for (c = 0; c < cnt; c++)
        {
            siennaDevice = (CSiennaDevice)allDevices[c];
            // update parent device(s)
            parentDevice = siennaDevice.GetOwner();
            string parentDeviceType = parentDevice.GetType().Name;

            if (siennaDevice.domain_id_low == m_activeDomain.id_low &&
            siennaDevice.nv_selector_hi == m_activeDomain.id_high &&
            siennaDevice.nv_selector_lo == m_activeDomain.id_random)
            {
                // indicate active domain 
                if (parentDeviceType.Equals("CSiennaDevice"))
                {
                    parentDevice.domainIsActive = true;
                }
                else  // gateway device
                {
                    parentDevice.GetOwner().domainIsActive = true;
                    parentDevice.domainIsActive = true;
                }

                // The owner's cache is cleared in both branches, and the device's own cache below.
                parentDevice.Update(true);   // clear device address cache

                // update owned device(s)
                siennaDevice.domainIsActive = true;
            }
            else
            {
                // indicate default domain
                if (parentDeviceType.Equals("CSiennaDevice"))
                {
                    parentDevice.domainIsActive = false;
                }
                else  // gateway device
                {
                    // update owned device as well
                    parentDevice.GetOwner().domainIsActive = false;
                    parentDevice.domainIsActive = false;
                }

                parentDevice.Update(true);   // clear device address cache

                siennaDevice.domainIsActive = false;
            }

            siennaDevice.Update(true);    // clear device address cache
        }

        // In any other mode the address and event id tables keep their previous contents.
        if (m_programMode == ProgramMode.NORMAL)
        {
            UpdateAddressTable(m_activeDomain);
            UpdateEventIdTable(m_activeDomain);
        }

        return status;
    }

    /// <summary>
    /// Same as the parameterless overload, but the domain key is taken from domainNode and becomes
    /// m_activeDomain once the interface has accepted it.
    /// </summary>
    public bool ActivateDomain(CSiennaNode domainNode)
    {
        CSiennaDevice siennaDevice;
        bool status;
        sienna_domain domainId =  new sienna_domain();
        int cnt, c;
        CSiennaDevice parentDevice;
        ArrayList allDevices;

        domainId.id_low = domainNode.domain_id_low;
        domainId.id_high = domainNode.nv_selector_hi;
        domainId.id_random = domainNode.nv_selector_lo;

        if (m_programMode == ProgramMode.DEMO)
        {
            status = true;
        }
        else
        {
            status = m_lonInterface.ActivateDomain(domainId.id_low);
            if (status == false)
            {
                return status;
            }
        }

        m_domainActivated = true;
        // Stores a copy of the struct; later edits to domainId do not reach m_activeDomain.
        m_activeDomain = domainId;  // set active domain

        allDevices = GetAllDevices();
        cnt = allDevices.Count;
        for (c = 0; c < cnt; c++)
        {
            siennaDevice = (CSiennaDevice)allDevices[c];
            // update parent device(s)
            parentDevice = siennaDevice.GetOwner();
            string parentDeviceType = parentDevice.GetType().Name;

            if (siennaDevice.domain_id_low == m_activeDomain.id_low &&
            siennaDevice.nv_selector_hi == m_activeDomain.id_high &&
            siennaDevice.nv_selector_lo == m_activeDomain.id_random)
            {
                // indicate active domain 
                if (parentDeviceType.Equals("CSiennaDevice"))
                {
                    parentDevice.domainIsActive = true;
                }
                else  // gateway device
                {
                    parentDevice.GetOwner().domainIsActive = true;
                    parentDevice.domainIsActive = true;
                }

                parentDevice.Update(true);   // clear device address cache

                // update owned device(s)
                siennaDevice.domainIsActive = true;
            }
            else
            {
                // indicate default domain
                if (parentDeviceType.Equals("CSiennaDevice"))
                {
                    parentDevice.domainIsActive = false;
                }
                else  // gateway device
                {
                    // update owned device as well
                    parentDevice.GetOwner().domainIsActive = false;
                    parentDevice.domainIsActive = false;
                }

                parentDevice.Update(true);   // clear device address cache

                siennaDevice.domainIsActive = false;
            }

            siennaDevice.Update(true);    // clear device address cache
        }

        if (m_programMode == ProgramMode.NORMAL)
        {
            UpdateAddressTable(domainId);
            UpdateEventIdTable(domainId);
        }

        return status;
    }

    /// <summary>
    /// Takes the domain down only in NORMAL mode. In any other mode the flag and the active domain
    /// stay as they were, so later refreshes still treat the domain as active.
    /// </summary>
    public void DeactivateDomain()
    {
        // not required in simulation mode
        if (m_programMode == ProgramMode.NORMAL)
        {
            m_lonInterface.DeactivateDomain();

            // Cleared after the interface call, which is not checked for success.
            m_domainActivated = false;
            m_activeDomain.id_high = 0;
            m_activeDomain.id_low = 0;
            m_activeDomain.id_random = 0;
        }
    }

    /// <summary>
    /// Same direct rotary write as AssignChannel, with no refresh afterwards.
    /// </summary>
    public void ResetGatewayChannel(CSiennaDevice selectedDevice, byte gAddr, byte eAddr)
    {
        m_lonInterface.SetRotarySwitches(selectedDevice, gAddr, eAddr);
    }

    public void DeactivateLearnMode(CSiennaDevice selectedDevice)
    {
        // normal operation
        m_lonInterface.SetSlidingSwitch(selectedDevice, 0x00);  // normal operation
    }


    /// <summary>
    /// One round of the communication test. It takes the parameters of the last active entry in
    /// m_commTestArray and sends cmd to every element address in that group of the active domain.
    /// After each send it waits up to 5 s and logs each element whose reply did not arrive. Nothing
    /// happens while m_commTestArray is empty.
    /// </summary>
    public void PeriodicSwitching(central_cmd_struct cmd_data)
    {
        comm_test_struct comm_test_params;
        byte cmd;
        byte group;
        string sCommTestError;
        sienna_domain actDom;
        byte eventId;
        ArrayList availableDevGroups;
        int i;
        byte devGroup;

        // request response message info
        sCommTestError = "!!!Rückmeldung NICHT erhalten:: ";

        // When no entry is active, grpAddr keeps the default of this fresh structure.
        comm_test_params = new comm_test_struct();

        // get communication test paramenter
        if (m_commTestArray.Count > 0)
        {
            foreach(object obj in m_commTestArray)
            {
                // Later active entries overwrite earlier ones, so only the last active entry
                // counts.
                bool periodicSwitchMode = ((comm_test_struct)obj).active;
                if (periodicSwitchMode == true)
                {
                    // get parameters
                    comm_test_params.grpAddr = ((comm_test_struct)obj).grpAddr;
                    comm_test_params.offPeriod = ((comm_test_struct)obj).offPeriod;
                    comm_test_params.onPeriod = ((comm_test_struct)obj).onPeriod;
                    comm_test_params.active = periodicSwitchMode;
                }                
            }

            // get command from stack
            cmd = cmd_data.cmd;

            // used to send response message along with group and eAddr
            group = comm_test_params.grpAddr;
            // actDom is a local copy of the active domain's bytes, passed one by one to the send
            // below.
            actDom.id_high = m_activeDomain.id_high;
            actDom.id_low = m_activeDomain.id_low;
            actDom.id_random = m_activeDomain.id_random;

            // get list of devgroup of selected group
            availableDevGroups = GetDevgroups(m_activeDomain, group);

            // increment eventId
            eventId = (byte)m_eventIdArray[group];
            // A single event id is used for the whole round, so every element address receives the
            // same one.
            eventId++;
            m_eventIdArray[group] = eventId;

            // send command to every devgroup
            for (i = 0; i < availableDevGroups.Count; i++)
            {
                // GetDevgroups returns boxed ints, so the value is unboxed as int before being
                // narrowed to byte; unboxing straight to byte would throw.
                devGroup = (byte)(int)availableDevGroups[i];

                // The expected address is recorded and the flag cleared before sending, so a reply
                // handled by UpdateCommTestLog during the wait is counted.
                m_response.eAddr = devGroup;
                m_response.grpAddr = group;
                m_response.response_rcvd = false;

                // Raw address overload: command, event id, payload 0x00, domain low byte, group,
                // element, id_random and id_high; the result is not checked.
                m_lonInterface.SendNvUpdate(cmd, eventId, 0x00, actDom.id_low, group, devGroup, actDom.id_random, actDom.id_high);

                // wait at least 5 seconds (timeout) before processing new command
                AutoResetEvent autoEvent = new AutoResetEvent(false);
                Timer timer = new Timer(new TimerCallback(new CSiennaTimer(10).ProcessCommand), autoEvent, 0, 300);
                // The thread blocks until the callback signals the event or 5 s pass; the reply
                // flag is read only afterwards.
                autoEvent.WaitOne(5000, false);
                timer.Dispose();

                // log
                if (m_response.response_rcvd == false)
                {
                    string logMsg = sCommTestError;
                    logMsg = logMsg + "Befehl: " + SiennaDeviceUtils.GetCmdString(cmd) + ";   ";
                    logMsg = logMsg + "Gruppe: " + AppUtils.GrpNameArray[group] + ";   ";
                    logMsg = logMsg + "Untergruppe: " + Convert.ToString(devGroup) + ";   ";
                    UpdateCommTestLog(logMsg);
                }
            }
        }
    }

    public void WriteRFChannel(CSiennaDevice selectedDevice, rfe_channel_data channelData)
    {
        m_lonInterface.WriteRFChannel(selectedDevice, channelData);
    }

    /// <summary>
    /// Compares the requested dimmer settings with the values held by the CSiennaAMDRU, sets a flag
    /// for each group of settings that changed, packs the values and queues command 0x3D. DoWork
    /// then writes only the flagged groups and refreshes the device. Any other device type makes
    /// the cast throw InvalidCastException.
    /// </summary>
    public void SetDimmerParameters(CSiennaDevice selectedDevice, byte swPos, byte dimCurve, byte speedFactor, int dimSpeed, byte dimLevelMin, byte dimLevelMax, bool onWoCurve, bool offWoCurve)
    {
        CSiennaAMDRU oldDim;
        bool bOffWoCurve;
        bool bOnWoCurve;
        byte maxDimLevel;
        byte minDimLevel;
        byte oldSpeedFac;
        byte oldDimCurve;
        byte switchType;
        byte oldDimSpeed;
        uint bitShift;
        send_msg_struct send;

        send = new send_msg_struct();
        oldDim = (CSiennaAMDRU)selectedDevice;

        oldDimSpeed = (byte)oldDim.dimSpeed;
        oldSpeedFac = (byte)oldDim.dimSpeedFactor;
        oldDimCurve = (byte)oldDim.dimCurve;
        switchType = ((CSiennaDevice)oldDim).sw_switch;
        minDimLevel = (byte)oldDim.minDimLimit;
        maxDimLevel = (byte)oldDim.maxDimLimit;
        bOnWoCurve = (bool)oldDim.on_wo_curve;
        bOffWoCurve = (bool)oldDim.off_wo_curve;

            send.setdimlimits = 0x00;
            send.setdimmerparameters = 0x00;
            send.setdimmerspeed = 0x00;

            // The parameters group is resent when the switch type, curve, speed factor or either
            // without-curve flag differs from the stored value.
            if ((switchType != swPos) ||  (oldDimCurve != dimCurve) || (oldSpeedFac != speedFactor) || bOnWoCurve != onWoCurve || bOffWoCurve != offWoCurve)
        {
            send.setdimmerparameters = 0x01;
        }

            // Convert.ToByte of the stored speed cannot throw here because oldDimSpeed is already
            // a byte.
            if ((Convert.ToByte(oldDimSpeed) != dimSpeed))
        {
            send.setdimmerspeed = 0x01;
        }

            if ((minDimLevel != dimLevelMin) || (maxDimLevel != dimLevelMax))
        {
            send.setdimlimits = 0x01;
        }

        send.device = selectedDevice;
        send.cmd = 0x3D;

        bitShift = (uint)Convert.ToByte(onWoCurve) << 6;
        // Packs the flags and values into one byte, with off-without-curve at bit 5 and
        // on-without-curve at bit 6. Example: swPos 1, dimCurve 1, speedFactor 0, on true, off
        // false gives 0x40 | 0x04 | 0x01 = 69. Fields wider than their spacing overlap, since
        // dimCurve starts at bit 2 and speedFactor at bit 4.
        send.swPos = (byte)(((uint)Convert.ToByte(offWoCurve) << 5) | ((uint)dimCurve << 2) | ((uint)speedFactor << 4) | swPos | bitShift);
        // The speed travels in gAddr; Convert.ToByte throws OverflowException for dimSpeed outside
        // 0 to 255.
        send.gAddr = Convert.ToByte(dimSpeed);

        // The maximum is stored in steps of 5 above 50, in the upper four bits. Example: max 100
        // gives 10, shifted to 160. A maximum below 50 makes the value negative and Convert.ToByte
        // throws OverflowException.
        uint shiftBits = (uint)Convert.ToByte((dimLevelMax - 50) / 5) << 4;
        // The minimum is stored in steps of 5 in the low bits, so min 10 with max 100 gives 2 |
        // 160 = 162. Integer division drops remainders, so 12 becomes 2.
        send.timerValue = (byte)(Convert.ToByte(dimLevelMin / 5) | (byte)shiftBits);

        if (m_bckgWorkerSendNIDMsg.IsBusy == false)
        {
            m_bckgWorkerSendNIDMsg.RunWorkerAsync(send);
        }
        else
        {
            MessageBox.Show(ResourceHelper.GetString("error_bckgWorker_active"),
                ResourceHelper.GetCaption(),
                MessageBoxButtons.OK,
                MessageBoxIcon.Asterisk);
        }
    }

    /// <summary>
    /// Mirrors a sent command on every actuator with the same group and domain bytes. Element
    /// address 0 addresses every element of the group, while any other value addresses only that
    /// element. Commands outside the NOOP to STATUS_go_up range are ignored. Moving AM2 states
    /// enter m_stateChangeArray with their timer reset, and any other state takes the device out.
    /// </summary>
    private void UpdateActuators(CSiennaDevice siennaDevice, byte sensorCommand)
    {
        CSiennaActuator actuatorDevice;
        int cnt, device;
        byte stateValue;
        ArrayList allDevices;
        object obj;
        Type objType;
        int sDom_lo, sGrp_addr, sEle_addr, sRand, sDom_hi ;

        sDom_lo = siennaDevice.domain_id_low;
        sGrp_addr = siennaDevice.group_addr;
        sEle_addr = siennaDevice.element_addr;
        sRand = siennaDevice.nv_selector_lo;
        sDom_hi = siennaDevice.nv_selector_hi;

        allDevices = GetAllDevices();
        cnt = allDevices.Count;

        for (device = 0; device < cnt; device++)
        {
            obj = allDevices[device];
            objType = obj.GetType();
            // Only the direct base type is checked, so deeper subclasses of CSiennaActuator are
            // skipped.
            if (objType.BaseType.Name.Equals("CSiennaActuator"))
            {
                actuatorDevice = (CSiennaActuator)obj;

                if ((sGrp_addr == actuatorDevice.group_addr) && (sDom_lo == actuatorDevice.domain_id_low) && (sRand == actuatorDevice.nv_selector_lo) && (sDom_hi == actuatorDevice.nv_selector_hi))
                {
                    if ((sEle_addr == 0x00) || (sEle_addr == actuatorDevice.element_addr))
                    {
                        // Compares the numeric command values, so the range depends on the
                        // numbering returned by GetCmdValue.
                        if ((sensorCommand >= SiennaDeviceUtils.GetCmdValue("NOOP")) &&( sensorCommand <= SiennaDeviceUtils.GetCmdValue("STATUS_go_up")))
                        {
                            actuatorDevice.UpdateState(sensorCommand);
                            stateValue = actuatorDevice.device_state;
                                // The lock is needed because DispatchStateChangeCmd reads and
                                // removes entries of this list from the timer thread.
                                if (objType.Name.Equals("CSiennaAM2"))
                                lock (m_stateChangeArray)
                                {
                                    if ((stateValue != SiennaDeviceUtils.GetActuatorStateValue("AM2_GO_UP")) &&
                                        (stateValue != SiennaDeviceUtils.GetActuatorStateValue("AM2_GO_DOWN")) &&
                                        (stateValue != SiennaDeviceUtils.GetActuatorStateValue("AM2_GO_UP_BLOCK")))
                                    {
                                        // Remove does nothing when the device is not listed.
                                        m_stateChangeArray.Remove(actuatorDevice);
                                    }
                                    else
                                    {
                                        ((CSiennaAM2)actuatorDevice).elapsedTime = 0;
                                        // The timer was reset just above, so a device already
                                        // listed restarts its two-minute window, and the Contains
                                        // check keeps the list free of duplicates.
                                        if (!m_stateChangeArray.Contains(actuatorDevice))
                                        {
                                            m_stateChangeArray.Add(actuatorDevice);
                                        }
                                    }
                                }
                        }
                    }
                }
            }
        }
    }

    // updates actuator state depending on current sensor command
    public bool UpdateActuators(nv_update_struct nvData)
    {
        // Same matching as the private overload, but driven by a received update: the domain low
        // byte comes from the active domain and the other ids from the message. Returns true when
        // at least one matching actuator changed its device_state.
        CSiennaActuator actuatorDevice;
        int cnt, device;
        byte stateValue, oldState;
        ArrayList allDevices;
        object obj;
        Type objType;
        int sDom_lo, sGrp_addr, sEle_addr, sRand, sDom_hi;
        byte sensorCommand;
        bool bStateUpdated = false;

        // Because the low byte comes from m_activeDomain and not from the message, only actuators
        // of the active domain can match.
        sDom_lo = m_activeDomain.id_low;
        sGrp_addr = (byte)nvData.addr_g;
        sEle_addr = (byte)nvData.addr_e;
        sRand = (byte)nvData.selector_lo;
        sDom_hi = (byte)nvData.selector_hi;
        sensorCommand = (byte)nvData.cmd;

        allDevices = GetAllDevices();
        cnt = allDevices.Count;

        for (device = 0; device < cnt; device++)
        {
            obj = allDevices[device];
            objType = obj.GetType();
            if (objType.BaseType.Name.Equals("CSiennaActuator"))
            {
                actuatorDevice = (CSiennaActuator)obj;

                if ((sGrp_addr == actuatorDevice.group_addr) && (sDom_lo == actuatorDevice.domain_id_low) && (sRand == actuatorDevice.nv_selector_lo) && (sDom_hi == actuatorDevice.nv_selector_hi))
                {
                    if ((sEle_addr == 0x00) || (sEle_addr == actuatorDevice.element_addr))
                    {
                        if ((sensorCommand >= SiennaDeviceUtils.GetCmdValue("NOOP")) && (sensorCommand <= SiennaDeviceUtils.GetCmdValue("STATUS_go_up")))
                        {
                            oldState = actuatorDevice.device_state;
                            actuatorDevice.UpdateState(sensorCommand);
                            stateValue = actuatorDevice.device_state;

                            // Once true it stays true for the rest of the loop.
                            bStateUpdated = (stateValue != oldState) ? true : bStateUpdated;

                            if (objType.Name.Equals("CSiennaAM2"))
                            lock (m_stateChangeArray)
                            {
                                if ((stateValue != SiennaDeviceUtils.GetActuatorStateValue("AM2_GO_UP")) &&
                                    (stateValue != SiennaDeviceUtils.GetActuatorStateValue("AM2_GO_DOWN")) &&
                                    (stateValue != SiennaDeviceUtils.GetActuatorStateValue("AM2_GO_UP_BLOCK")))
                                {
                                    m_stateChangeArray.Remove(actuatorDevice);
                                }
                                else
                                {
                                    ((CSiennaAM2)actuatorDevice).elapsedTime = 0;
                                    if (!m_stateChangeArray.Contains(actuatorDevice))
                                    {
                                        m_stateChangeArray.Add(actuatorDevice);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        return bStateUpdated;
    }

    /// <summary>
    /// Routes a channel report to RF master gateways and SMN modules whose msg_group_addr and
    /// domain bytes match and whose updating flag is set; payload, element address and event id go
    /// to SetChannelData. A gateway outside a read cycle ignores the report. Always returns true.
    /// </summary>
    public bool UpdateGatewayChannels(nv_update_struct nvData)
    {
        CSiennaRF rfDevice;
        CSiennaSMN sm8Device;
        int cnt, device;
        ArrayList allDevices;
        CSiennaDevice obj;
        string objType;
        byte sGrp_addr, sEle_addr, sRand, sDom_hi, actChanData, eventId;
        int sDom_lo;

        sDom_lo = m_activeDomain.id_low;
        sGrp_addr = (byte)nvData.addr_g;
        sEle_addr = (byte)nvData.addr_e;
        sRand = (byte)nvData.selector_lo;
        sDom_hi = (byte)nvData.selector_hi;
        actChanData = (byte)nvData.payload;
        eventId = (byte)nvData.event_id;

        allDevices = GetAllDevices();
        cnt = allDevices.Count;

        for (device = 0; device < cnt; device++)
        {
            obj = (CSiennaDevice)allDevices[device];
            objType = obj.GetType().Name;

            if (objType.Equals("CSiennaRF"))
            {
                rfDevice = (CSiennaRF)obj;
                // Matched on msg_group_addr, not group_addr, because GetGroups with gatewayDevice
                // true registers the gateways under that address.
                if ((sGrp_addr == rfDevice.msg_group_addr) && (sDom_lo == rfDevice.domain_id_low) && (sRand == rfDevice.nv_selector_lo) && (sDom_hi == rfDevice.nv_selector_hi))
                {
                    if (rfDevice.masterDev)
                    {
                        if (rfDevice.updating)
                        {
                            rfDevice.SetChannelData(actChanData, sEle_addr, eventId);
                        }
                    }
                }
            }
            else if (objType.Equals("CSiennaSMN"))
            {
                sm8Device = (CSiennaSMN)obj;
                if ((sGrp_addr == sm8Device.msg_group_addr) && (sDom_lo == sm8Device.domain_id_low) && (sRand == sm8Device.nv_selector_lo) && (sDom_hi == sm8Device.nv_selector_hi))
                {
                    if (sm8Device.updating)
                    {
                        sm8Device.SetChannelData(actChanData, sEle_addr, eventId);
                    }
                }
            }

        }
        return true;
    }

    /// <summary>
    /// Same routing as UpdateGatewayChannels for serial master gateways that are currently
    /// updating. Always returns true.
    /// </summary>
    public bool UpdateSerialGateway(nv_update_struct nvData)
    {
        CSiennaSerial serialDevice;
        int cnt, device;
        ArrayList allDevices;
        CSiennaDevice obj;

        byte sGrp_addr, sEle_addr, sRand, sDom_hi, actChanData, eventId;
        int sDom_lo;

        sDom_lo = m_activeDomain.id_low;
        sGrp_addr = (byte)nvData.addr_g;
        sEle_addr = (byte)nvData.addr_e;
        sRand = (byte)nvData.selector_lo;
        sDom_hi = (byte)nvData.selector_hi;
        actChanData = (byte)nvData.payload;
        eventId = (byte)nvData.event_id;

        allDevices = GetAllDevices();
        cnt = allDevices.Count;

        string objType;
        for (device = 0; device < cnt; device++)
        {
            obj = (CSiennaDevice)allDevices[device];
            objType = obj.GetType().Name;
            if (objType.Equals("CSiennaSerial"))
            {
                serialDevice = (CSiennaSerial)obj;

                if ((sGrp_addr == serialDevice.msg_group_addr && sDom_lo == serialDevice.domain_id_low && sRand == serialDevice.nv_selector_lo && sDom_hi == serialDevice.nv_selector_hi))
                {
                    if (serialDevice.masterDev)
                    {
                        if (serialDevice.updating)
                        {
                            serialDevice.SetChannelData(actChanData, sEle_addr, eventId);
                        }
                    }
                }
            }
        }
        
        return true;
    }

    /// <summary>
    /// Stores the payload as brightness on the seven dimmer types recognised by exact type name and
    /// then applies a NOOP state update. Any other type is ignored.
    /// </summary>
    public void UpdateDimmerSetting(nv_update_struct nvData, CSiennaDevice dimmerDevice)
    {
        CSiennaAMDR dim;
        CSiennaAMDRU dimru;
        CSiennaAMD10V dim10V;
        CSiennaAMDN dimN;
        CSiennaAMD dimv;
        CSiennaAMDU dimu;
        byte dimLevel = (byte)nvData.payload;

        string objType = dimmerDevice.GetType().Name;
        if (objType.Equals("CSiennaAMDR"))
        {
            dim = (CSiennaAMDR)dimmerDevice;
            dim.SetBrightness(dimLevel);
            dim.UpdateState((byte)SiennaDeviceUtils.GetCmdValue("NOOP"));
        }
        else if (objType.Equals("CSiennaAMDU"))
        {
            dimu = (CSiennaAMDU)dimmerDevice;
            dimu.SetBrightness(dimLevel);
            dimu.UpdateState((byte)SiennaDeviceUtils.GetCmdValue("NOOP"));
        }
        else if (objType.Equals("CSiennaAMD"))
        {
            dimv = (CSiennaAMD)dimmerDevice;
            dimv.SetBrightness(dimLevel);
            dimv.UpdateState((byte)SiennaDeviceUtils.GetCmdValue("NOOP"));
        }
        else if (objType.Equals("CSiennaAMDN"))
        {
            dimN = (CSiennaAMDN)dimmerDevice;
            dimN.SetBrightness(dimLevel);
            dimN.UpdateState((byte)SiennaDeviceUtils.GetCmdValue("NOOP"));
        }
        else if (objType.Equals("CSiennaAMD10V"))
        {
            dim10V = (CSiennaAMD10V)dimmerDevice;
            dim10V.SetBrightness(dimLevel);
            dim10V.UpdateState((byte)SiennaDeviceUtils.GetCmdValue("NOOP"));
        }
        else if (objType.Equals("CSiennaAMD10VN"))
        {
            CSiennaAMD10VN dim10VN = (CSiennaAMD10VN)dimmerDevice;
            dim10VN.SetBrightness(dimLevel);
            dim10VN.UpdateState((byte)SiennaDeviceUtils.GetCmdValue("NOOP"));
        }
        else if (objType.Equals("CSiennaAMDRU"))
        {
            dimru = (CSiennaAMDRU)dimmerDevice;
            dimru.SetBrightness(dimLevel);
            dimru.UpdateState((byte)SiennaDeviceUtils.GetCmdValue("NOOP"));
        }
    }

    /// <summary>
    /// Stores a reported threshold, with its event id, on the AM1C, AM1CN or AM2LC whose group,
    /// element and domain bytes all match. Element address 0 gets no group-wide treatment here.
    /// </summary>
    public void UpdateAlarmThreshold(nv_update_struct nvData)
    {
        CSiennaAM1C amc;
        CSiennaAM1CN amcn;
        CSiennaAM2LC am2lc;
        CSiennaDevice sienDev;
        ArrayList allDevices;
        int state;
        int listCount;

        byte sGrp_addr, sEle_addr, sRand, sDom_hi, threshold, eventId;
        int sDom_lo;

        sDom_lo = m_activeDomain.id_low;
        sGrp_addr = (byte)nvData.addr_g;
        sEle_addr = (byte)nvData.addr_e;
        sRand = (byte)nvData.selector_lo;
        sDom_hi = (byte)nvData.selector_hi;
        threshold = (byte)nvData.payload;
        eventId = (byte)nvData.event_id;

        allDevices = GetAllDevices();

        listCount = allDevices.Count;
        for (state = 0; state < listCount; state++)
        {
            sienDev = (CSiennaDevice)allDevices[state];
            string objType = sienDev.GetType().Name;
            if (objType.Equals("CSiennaAM1C"))
            {
                amc = (CSiennaAM1C)sienDev;
                if ((sGrp_addr == amc.group_addr) && (sEle_addr == amc.element_addr) && (sDom_lo == amc.domain_id_low) && (sRand == amc.nv_selector_lo) && (sDom_hi == amc.nv_selector_hi))
                {
                    amc.SetThresholdValue(threshold, eventId);
                }
            }
            else if (objType.Equals("CSiennaAM1CN"))
            {
                amcn = (CSiennaAM1CN)sienDev;
                if ((sGrp_addr == amcn.group_addr) && (sEle_addr == amcn.element_addr) && (sDom_lo == amcn.domain_id_low) && (sRand == amcn.nv_selector_lo) && (sDom_hi == amcn.nv_selector_hi))
                {
                    amcn.SetThresholdValue(threshold, eventId);
                }
            }
            else if (objType.Equals("CSiennaAM2LC"))
            {
                am2lc = (CSiennaAM2LC)sienDev;
                if ((sGrp_addr == am2lc.group_addr) && (sEle_addr == am2lc.element_addr) && (sDom_lo == am2lc.domain_id_low) && (sRand == am2lc.nv_selector_lo) && (sDom_hi == am2lc.nv_selector_hi))
                {
                    am2lc.SetThresholdValue(threshold, eventId);
                }
            }
        }
    }

    /// <summary>
    /// Decodes a set-temperature report. Values below 128 go to device_state1 and values of 128 or
    /// more, minus 128, go to device_state2, each shifted right by two when sw_type is 3 or more.
    /// Example with sw_type 3: 212 gives device_state2 21, and 84 gives device_state1 21. The cast
    /// throws InvalidCastException unless the device is a CSiennaSMTMP.
    /// </summary>
    public void UpdateThermostatSetting(nv_update_struct nvData, CSiennaDevice thermostatDevice)
    {
        CSiennaSMTMP smtp;
        byte setDevTemp = (byte)nvData.payload;
        
        smtp = (CSiennaSMTMP)thermostatDevice;
        if (setDevTemp < 128)
        {
            if (smtp.sw_type < 3)
            {
                smtp.device_state1 = setDevTemp;
            }
            else
            {
                smtp.device_state1 = (byte)(setDevTemp >> 2);
            }
        }
        else
        {
            if (smtp.sw_type < 3)
            {
                smtp.device_state2 = (byte)(setDevTemp - 128);
            }
            else
            {
                smtp.device_state2 = (byte)((setDevTemp - 128) >> 2);
            }
        }
    }

    /// <summary>
    /// Stores the reported actual temperature unchanged in device_state1 of a CSiennaSMTMPN.
    /// </summary>
    public void UpdateActualTemperature(nv_update_struct nvData, CSiennaDevice thermostatDevice)
    {
        CSiennaSMTMPN smtp;
        byte setDevTemp = (byte)nvData.payload;

        smtp = (CSiennaSMTMPN)thermostatDevice;
        smtp.device_state1 = setDevTemp;
    }

    /// <summary>
    /// Stores the reported set temperature in device_state2 and clears blocked_state.
    /// </summary>
    public void UpdateSetTemperature(nv_update_struct nvData, CSiennaDevice thermostatDevice)
    {
         CSiennaSMTMPN smtp;
        byte setDevTemp = (byte)nvData.payload;

        smtp = (CSiennaSMTMPN)thermostatDevice;
        smtp.device_state2 = setDevTemp;
        smtp.blocked_state = 0;
    }
    
    /// <summary>
    /// Stores the set temperature and records the block state: 2 for the 3K report, 1 for the 0K
    /// report, and any other command leaves blocked_state unchanged.
    /// </summary>
    public void UpdateSetTemperatureBlkd(nv_update_struct nvData, CSiennaDevice thermostatDevice)
    {
        CSiennaSMTMPN smtp;
        byte setDevTemp = (byte)nvData.payload;

        smtp = (CSiennaSMTMPN)thermostatDevice;
        smtp.device_state2 = setDevTemp;

        if (nvData.cmd == SiennaDeviceUtils.GetCmdValue("REPORT_SET_TEMP_3K"))
        {
            smtp.blocked_state = 2;
        }
        else if (nvData.cmd == SiennaDeviceUtils.GetCmdValue("REPORT_SET_TEMP_0K"))
        {
            smtp.blocked_state = 1;
        }
    }

    /// <summary>
    /// Hands payload, the extra scale byte and the event id to the device, which interprets them
    /// itself.
    /// </summary>
    public void UpdatePT1000Temperature(nv_update_struct nvData, CSiennaDevice pt1000Device)
    {
        CSiennaPT1000 pt1000;
        byte devTemperature = (byte)nvData.payload;
        byte event_id = (byte)nvData.event_id;
        byte scale_factor = (byte)nvData.payload_ext1;

        pt1000 = (CSiennaPT1000)pt1000Device;
        pt1000.ProcessReportValue(devTemperature, scale_factor, event_id);
    }

    /// <summary>
    /// Stores a reported position as it arrives, already in device units; UpdateShadePositions
    /// scales before storing, so both leave the same kind of value. The second test also clears the
    /// blocked flag for AM2POSN.
    /// </summary>
    public void UpdateShadePosition(nv_update_struct nvData, CSiennaDevice shadeDevice)
    {
        CSiennaAM2POSN am2posn;
        CSiennaAM2POS am2pos;

        byte posValue = (byte)nvData.payload;

        string objType = shadeDevice.GetType().Name;
        if (objType.Equals("CSiennaAM2POS"))
        {
            am2pos = (CSiennaAM2POS)shadeDevice;
            am2pos.device_state1 = posValue;
            am2pos.UpdateState((byte)SiennaDeviceUtils.GetCmdValue("STOP"));  // at stop position expected, to terminate AM2 goUp/goDown timer
        }

        if (objType.Equals("CSiennaAM2POSN"))
        {
            am2posn = (CSiennaAM2POSN)shadeDevice;
            am2posn.device_state1 = posValue;
            am2posn.UpdateState((byte)SiennaDeviceUtils.GetCmdValue("STOP"));    // same as above
            am2posn.pos_blocked = false;
        }

    }

    /// <summary>
    /// Same as UpdateShadePosition for AM2POSN only, but marks the position as blocked.
    /// </summary>
    public void UpdateShadePositionBlkd(nv_update_struct nvData, CSiennaDevice shadeDevice)
    {
        CSiennaAM2POSN am2posn;
        byte posValue = (byte)nvData.payload;
        if (shadeDevice.GetType().Name.Equals("CSiennaAM2POSN"))
        {
            am2posn = (CSiennaAM2POSN)shadeDevice;
            am2posn.device_state1 = posValue;
            am2posn.UpdateState((byte)SiennaDeviceUtils.GetCmdValue("STOP"));    // same as above
            am2posn.pos_blocked = true;
        }
    }

    /// <summary>
    /// nvData is not read. The owner, or for a gateway child the gateway's owner, is re-polled and
    /// then the caches of the device's siblings are cleared, the same first steps as in
    /// RefreshDevice.
    /// </summary>
    public void UpdateCurrentSetting(nv_update_struct nvData, CSiennaDevice device)
    {
        // update parent 
        CSiennaDevice parentDevice = device.GetOwner();

        if (parentDevice.GetType().Name.Equals("CSiennaDevice"))
        {
            m_lonInterface.PollSiennaDevice(parentDevice);
            parentDevice.Update(true);   // clear device address cache
        }
        else    // gateway device
        {
            CSiennaDevice gatewayDevice = parentDevice.GetOwner();
            m_lonInterface.PollSiennaDevice(gatewayDevice);
            parentDevice.Update(true);   // clear device address cache
        }

        ArrayList siblings;
        siblings = device.GetSiblingDevices();
        int listCount;
        listCount = siblings.Count;
        for (int sib = 0; sib < listCount; sib++)
        {
            ((CSiennaDevice)siblings[sib]).Update(true);
        }
    }

    /// <summary>
    /// Writes groups of the domain into free slots of the 14-entry table. A group already present
    /// keeps its slot, and a group is recorded only when SetAddress returns true, so a failed write
    /// leaves the slot free for the next call. Example: groups {3, 7} with slots [7, 0, ...] put 3
    /// into slot 1, written as index 2.
    /// </summary>
    public void UpdateAddressTable(sienna_domain domainId)
    {
        int entries;
        int i;
        int groupAddr;
        ArrayList availableGroups;

        availableGroups = GetGroups(domainId, true);
        // GetGroups is sorted ascending, so when there are more than 14 groups the highest
        // addresses are never written.
        if (availableGroups.Count > 14)
        {
            entries = 14;
            i = 0;
        }
        else
        {
            entries = availableGroups.Count;
            i = 0;
        }

        if (entries <= 0)
        {
            return;
        }

        do
        {
            groupAddr = (int)availableGroups[i];
            if (!m_addressArray.Contains(groupAddr))
            {
                // The first free slot is taken, and its index plus 1 is the table index passed to
                // SetAddress.
                int index = m_addressArray.IndexOf(0);
                if (m_lonInterface.SetAddress((byte)(index + 1), (byte)groupAddr, 1) == true)
                {
                    m_addressArray[index] = groupAddr;
                }            
            }
            i++;
        }
        while (i < entries);
    }

    /// <summary>
    /// Seeds the event id of each group in the domain. It starts from the stored value, then takes
    /// device_state of the last sensor found in that group and domain. A result of 0 is replaced by
    /// a random value from 0 to 254, since Next excludes its upper bound.
    /// </summary>
    public void UpdateEventIdTable(sienna_domain domainId)
    {
        int groupCount;
        int i, c;
        CSiennaSensor sensorDevice;
        byte sensorState = 0x00;
        ArrayList availableGroups;
        ArrayList allDevices;
        object dev;
        Type objType;
        int groupAddr;
        Random rnd = new Random();

        availableGroups = GetGroups(domainId, true);    // true = return physical group address of gateways

        groupCount = availableGroups.Count;
        if (groupCount > 0)
        {
            i = 0;
            do
            {
                groupAddr = (int)availableGroups[i];

                if (i < m_eventIdArray.Count)
                {
                    sensorState = (byte)m_eventIdArray[groupAddr];
                }

                c = 0;
                // The flattened list is rebuilt for every group.
                allDevices = GetAllDevices();
                do
                {
                    dev = allDevices[c];
                    objType = dev.GetType();
                    if (objType.BaseType.Name.Equals("CSiennaSensor"))
                    {
                        sensorDevice = (CSiennaSensor)dev;
                        // Each matching sensor overwrites sensorState, so the last sensor in list
                        // order wins.
                        if (groupAddr == sensorDevice.group_addr &&
                            domainId.id_low == sensorDevice.domain_id_low &&
                            domainId.id_random == sensorDevice.nv_selector_lo &&
                            domainId.id_high == sensorDevice.nv_selector_hi)
                        {
                        sensorState = sensorDevice.device_state;
                    }
                    }
                    c++;
                }
                while (c < allDevices.Count);

                // set the lower byte of the event ids to any random number 
                if (sensorState == 0x00)
                {
                    sensorState = (byte)rnd.Next(0, 255);
                }
                
                // Stored as a byte, which keeps the later (byte) unboxing of this table valid.
                m_eventIdArray[groupAddr] = sensorState;
                i++;
            }
            while(i < groupCount);
        }
    }

    /// <summary>
    /// For Domain, Group and DevGroup nodes, finds an existing node with the same key and copies
    /// the new label into it; otherwise the passed node itself is stored. Any other node type is
    /// ignored.
    /// </summary>
    public void UpdateNameArrays(CSiennaNode nodeDevice)
    {
        CSiennaNode tmpCSiennaNode;
        int i;
        string type = nodeDevice.m_nodeType;
        bool itemFound;

        if (type.Equals("Domain"))
        {
            itemFound = false;
            i = 0;
            if (m_domainNameArray.Count > 0)
            {
                do
                {
                    tmpCSiennaNode = (CSiennaNode)m_domainNameArray[i];

                    byte dom_id_lo = tmpCSiennaNode.domain_id_low;
                    if (dom_id_lo.Equals(nodeDevice.domain_id_low))
                    {
                        byte rand_id = tmpCSiennaNode.nv_selector_lo;
                        if (rand_id.Equals(nodeDevice.nv_selector_lo))
                        {
                            byte dom_id_hi = tmpCSiennaNode.nv_selector_hi;
                            if (dom_id_hi.Equals(nodeDevice.nv_selector_hi))
                            {
                                // The existing node is kept and only its label changes, so other
                                // holders of that node see the new label.
                                tmpCSiennaNode.nodeLabel = nodeDevice.nodeLabel;
                                itemFound = true;
                            }
                        }
                    }
                    i++;
                }
                while (i < m_domainNameArray.Count && !itemFound);
            }

            if (!itemFound)
            {
                m_domainNameArray.Add(nodeDevice);
            }
        }
        else if (type.Equals("Group"))
        {
            itemFound = false;
            i = 0;
            if (m_groupNameArray.Count > 0)
            {
                do
                {
                    tmpCSiennaNode = (CSiennaNode)m_groupNameArray[i];

                    byte dom_id_lo = tmpCSiennaNode.domain_id_low;
                    if (dom_id_lo.Equals(nodeDevice.domain_id_low))
                    {
                        byte rand_id = tmpCSiennaNode.nv_selector_lo;
                        if (rand_id.Equals(nodeDevice.nv_selector_lo))
                        {
                            byte dom_id_hi = tmpCSiennaNode.nv_selector_hi;
                            if (dom_id_hi.Equals(nodeDevice.nv_selector_hi))
                            {
                                byte grp_addr = tmpCSiennaNode.group_addr;
                                if (grp_addr.Equals(nodeDevice.group_addr))
                                {
                                    tmpCSiennaNode.nodeLabel = nodeDevice.nodeLabel;
                                    itemFound = true;
                                }
                            }
                        }
                    }
                    i++;
                }
                while (i < m_groupNameArray.Count && !itemFound);
            }

            if (!itemFound)
            {
                m_groupNameArray.Add(nodeDevice);
            }
        }
        else if (type.Equals("DevGroup"))
        {
            itemFound = false;
            i = 0;
            if (m_devgroupNameArray.Count > 0)
            {
                do
                {
                    tmpCSiennaNode = (CSiennaNode)m_devgroupNameArray[i];

                    byte dom_id_lo = tmpCSiennaNode.domain_id_low;
                    if (dom_id_lo.Equals(nodeDevice.domain_id_low))
                    {
                        byte rand_id = tmpCSiennaNode.nv_selector_lo;
                        if (rand_id.Equals(nodeDevice.nv_selector_lo))
                        {
                            byte dom_id_hi = tmpCSiennaNode.nv_selector_hi;
                            if (dom_id_hi.Equals(nodeDevice.nv_selector_hi))
                            {
                                byte grp_addr = tmpCSiennaNode.group_addr;
                                if (grp_addr.Equals(nodeDevice.group_addr))
                                {
                                    byte ele_addr = tmpCSiennaNode.element_addr;
                                    if (ele_addr.Equals(nodeDevice.element_addr))
                                    {
                                        tmpCSiennaNode.nodeLabel = nodeDevice.nodeLabel;
                                        itemFound = true;
                                    }
                                }
                            }
                        }
                    }
                    i++;
                }
                while (i < m_devgroupNameArray.Count && !itemFound);
            }

            if (!itemFound)
            {
                m_devgroupNameArray.Add(nodeDevice);
            }
        }
    }

    /// <summary>
    /// Hands an explicit report to every RFE gateway whose updating flag is set, with no address
    /// check. An RFE state report carries eight bytes and a PL state report four; other message
    /// codes are ignored. Always returns true.
    /// </summary>
    public bool UpdateRFEGatewayChannels(exp_msg_struct channelData)
    {
        int cnt, device;
        CSiennaRFE rfeDevice;
        rfe_channel_data rfData;
        pl_channel_data plData;

        ArrayList allDevices;
        allDevices = GetAllDevices();
        cnt = allDevices.Count;

        for (device = 0; device < cnt; device++)
        {
            CSiennaDevice obj = (CSiennaDevice)allDevices[device];
            string objType = obj.GetType().Name;

            if (objType.Equals("CSiennaRFE"))
            {
                rfeDevice = (CSiennaRFE)obj;
                if (rfeDevice.updating)
                {
                    if (channelData.msgCode == SiennaDeviceUtils.GetExplicitMsgValue("REPORT_RFE_STATE"))
                    {
                        rfData = new rfe_channel_data();
                        rfData.byte0 = channelData.byte0;
                        rfData.byte1 = channelData.byte1;
                        rfData.byte2 = channelData.byte2;
                        rfData.byte3 = channelData.byte3;
                        rfData.byte4 = channelData.byte4;
                        rfData.byte5 = channelData.byte5;
                        rfData.byte6 = channelData.byte6;
                        rfData.byte7 = channelData.byte7;
                        rfeDevice.SetRFChannel(rfData);
                    }
                    else if (channelData.msgCode == SiennaDeviceUtils.GetExplicitMsgValue("REPORT_PL_STATE"))
                    {
                        plData = new pl_channel_data();
                        plData.byte0 = channelData.byte0;
                        plData.byte1 = channelData.byte1;
                        plData.byte2 = channelData.byte2;
                        plData.byte3 = channelData.byte3;
                        rfeDevice.SetPLChannel(plData);
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Collects the distinct domain keys of all flattened devices in first-seen order. The 255 key
    /// is added when m_lonDevices holds more entries than m_siennaDevices. Contains compares the
    /// boxed structs field by field, so each key appears once, and reusing domainId is fine because
    /// Add stores a boxed copy.
    /// </summary>
    public ArrayList GetDomains()
    {
        ArrayList domainArray;
        int deviceCount, i;
        CSiennaDevice device;
        sienna_domain domainId = new sienna_domain();
        ArrayList devices;

        domainArray = new ArrayList();

        devices = GetAllDevices();
        deviceCount = devices.Count;

        i = 0;
        if (deviceCount > 0)
        {
            do
            {
                device = (CSiennaDevice)devices[i];

                domainId.id_high = device.nv_selector_hi;
                domainId.id_low = device.domain_id_low;
                domainId.id_random = device.nv_selector_lo;
                bool isActive;
                isActive = device.domainIsActive;

                if (domainArray.Contains(domainId) == false)
                {
                    domainArray.Add(domainId);
                }
                i++;
            }
            while (i < deviceCount);
        }

        // add default domain, if there are more LON devices than Sienna devices
        int numSienDevices = m_lonInterface.m_siennaDevices.Count;
        // GetGroups treats a key with id_high 255 as this all-devices domain.
        if (m_lonInterface.m_lonDevices.Count > numSienDevices)
        {
            domainId.id_high = 255;
            domainId.id_low = 255;
            domainId.id_random = 255;
            if (domainArray.Contains(domainId) == false)
            {
                domainArray.Add(domainId);
            }
        }
        return domainArray;
    }

    /// <summary>
    /// Scans every entry and returns the label of the last node whose three domain bytes match, or
    /// null when none matches.
    /// </summary>
    public string GetDomainLabel(sienna_domain domainId)
    {
        CSiennaNode tmpCSiennaNode;
        int i;
        string tmpString = null;

        i = 0;
        if (m_domainNameArray.Count > 0)
        {
            do 
            {
                tmpCSiennaNode = (CSiennaNode)m_domainNameArray[i];

                byte dom_id_lo = tmpCSiennaNode.domain_id_low;
                if (dom_id_lo.Equals(domainId.id_low))
                {
                    byte rand_id = tmpCSiennaNode.nv_selector_lo;
                    if (rand_id.Equals(domainId.id_random))
                    {
                        byte dom_id_hi = tmpCSiennaNode.nv_selector_hi;
                        if (dom_id_hi.Equals(domainId.id_high))
                        {
                            tmpString = tmpCSiennaNode.nodeLabel;
                        }
                    }
                }
                i++;
            }
            while (i < m_domainNameArray.Count);
        }
        return tmpString;
    }

    /// <summary>
    /// Returns the distinct group addresses of a domain as boxed ints in ascending order. For the
    /// all-devices key, entries of m_lonDevices without owned devices are counted by group_id. For
    /// any other key, RF, serial and SMN devices contribute msg_group_addr when gatewayDevice is
    /// true and group_addr otherwise.
    /// </summary>
    public ArrayList GetGroups(sienna_domain domainId, bool gatewayDevice)
    {
        int i, groupAddr;
        CSiennaDevice device;
        ArrayList groupArray;
        int count;
        ArrayList allDevices;
        string deviceType;
        CSiennaSMN smnDevice;
        CSiennaSerial serialDevice;
        CSiennaRF rfDevice;

        groupArray = new ArrayList();

        // check if domain is the ALL Devices domain (high = 255 and low = 255 and random = 255)"
        // this means the ALL Devices domain, only available if more LON devices than sienna devices are found 
        if (domainId.id_high == 255)
        {
            // Only id_high is tested, so any key whose id_high is 255 takes this branch.
            CLonDevice dev;

            count = m_lonInterface.m_lonDevices.Count;
            i = 0;
            if (count > 0)
            {
                do
                {
                    dev = (CLonDevice)m_lonInterface.m_lonDevices[i];
                    if (dev.ownedDevices.Count == 0)  // gateway
                    {
                        groupAddr = dev.group_id;

                        if (groupArray.Contains(groupAddr) == false)
                        {
                            groupArray.Add(groupAddr);
                        }
                    }
                    i++;
                }
                while (i < count);
            }
        }
        else    // we have a specific domain
        {
            allDevices = GetAllDevices();
            count = allDevices.Count;
            i = 0;
            if (count > 0)
            {
                do
                {
                    device = (CSiennaDevice)allDevices[i];
                    if (device.domain_id_low == domainId.id_low &&
                   device.nv_selector_hi == domainId.id_high &&
                   device.nv_selector_lo == domainId.id_random)
                    {

                        deviceType = device.GetType().Name;
                        if (deviceType.Equals("CSiennaRF"))
                        {
                            rfDevice = (CSiennaRF)device;
                            // The address is stored in an int variable so that every element of
                            // the result is a boxed int.
                            groupAddr = (gatewayDevice == true) ? rfDevice.msg_group_addr : rfDevice.group_addr;
                        }
                        else if (deviceType.Equals("CSiennaSerial"))
                        {
                            serialDevice = (CSiennaSerial)device;
                            groupAddr = (gatewayDevice == true) ? serialDevice.msg_group_addr : serialDevice.group_addr;
                        }
                        else if (deviceType.Equals("CSiennaSMN"))
                        {
                            smnDevice = (CSiennaSMN)device;
                            groupAddr = (gatewayDevice == true) ? smnDevice.msg_group_addr : smnDevice.group_addr;
                        }
                        else
                        {
                            groupAddr = (int)device.group_addr;
                        }

                        if (groupArray.Contains(groupAddr) == false)
                        {
                            groupArray.Add(groupAddr);
                        }
                    }
                    i++;
                }
                while (i < count);
            }
        }

        // ArrayList.Sort compares the boxed values with each other and throws if their types
        // differ, which is why every add above boxes an int.
        groupArray.Sort();

        return groupArray;
    } 
    
    /// <summary>
    /// Like GetDomainLabel with the group address added to the key. groupAddr is narrowed to byte
    /// before comparing, so 256 compares as 0.
    /// </summary>
    public string GetGroupLabel(sienna_domain domainId, int groupAddr)
    {
        CSiennaNode tmpCSiennaNode;
        int i;
        string tmpString = null;

        i = 0;
        if (m_groupNameArray.Count > 0)
        {
            do 
            {
                tmpCSiennaNode = (CSiennaNode)m_groupNameArray[i];

                byte dom_id_lo = tmpCSiennaNode.domain_id_low;
                if (dom_id_lo.Equals(domainId.id_low))
                {
                    byte rand_id = tmpCSiennaNode.nv_selector_lo;
                    if (rand_id.Equals(domainId.id_random))
                    {
                        byte dom_id_hi = tmpCSiennaNode.nv_selector_hi;
                        if (dom_id_hi.Equals(domainId.id_high))
                        {
                            byte grp_addr = tmpCSiennaNode.group_addr;
                            if (grp_addr.Equals((byte)groupAddr))
                            {
                                tmpString = tmpCSiennaNode.nodeLabel;
                            }
                        }
                    }
                }
                i++;
            }
            while (i < m_groupNameArray.Count);
        }
        return tmpString;
    }

    /// <summary>
    /// Returns the distinct element addresses of the devices in one group of a domain, sorted, as
    /// boxed ints; callers must unbox them as int.
    /// </summary>
    public ArrayList GetDevgroups(sienna_domain domainId, int groupAddr)
    {
        CSiennaDevice device;
        int i;
        ArrayList devGroupArray;
        int count;
        ArrayList allDevices;

        devGroupArray = new ArrayList();

        allDevices = GetAllDevices();
        count = allDevices.Count;

        i = 0;
        if (count > 0)
        {
            do
            {
                device = (CSiennaDevice)allDevices[i];

                int device_domain_id_lo = device.domain_id_low;
                int device_nv_selector_hi = device.nv_selector_hi;
                int device_nv_selector_lo = device.nv_selector_lo;
                byte device_group_addr = device.group_addr;
                int device_element_addr = device.element_addr;

                if (device_group_addr == groupAddr && device_domain_id_lo == domainId.id_low &&
                   device_nv_selector_hi == domainId.id_high &&
                   device_nv_selector_lo == domainId.id_random &&
                    !devGroupArray.Contains(device_element_addr))
                {
                        devGroupArray.Add(device_element_addr);
                }
                i++;
            }
            while (i < count);
        }

        devGroupArray.Sort();

        return devGroupArray;
    }

    /// <summary>
    /// Like GetGroupLabel with the element address added to the key; returns the last matching
    /// label or null.
    /// </summary>
    public string GetDevgroupLabel(sienna_domain domainId, int groupAddr, int elementAddr)
    {
        CSiennaNode tmpCSiennaNode;
        int i;
        string tmpString = null;

        i = 0;
        if (m_devgroupNameArray.Count > 0)
        {
            do 
            {
                tmpCSiennaNode = (CSiennaNode)m_devgroupNameArray[i];

                byte dom_id_lo = tmpCSiennaNode.domain_id_low;
                if (dom_id_lo.Equals(domainId.id_low))
                {
                    byte rand_id = tmpCSiennaNode.nv_selector_lo;
                    if (rand_id.Equals(domainId.id_random))
                    {
                        byte dom_id_hi = tmpCSiennaNode.nv_selector_hi;
                        if (dom_id_hi.Equals(domainId.id_high))
                        {
                            byte grp_addr = tmpCSiennaNode.group_addr;
                            if (grp_addr.Equals((byte)groupAddr))
                            {
                                byte ele_addr = tmpCSiennaNode.element_addr;
                                if (ele_addr.Equals((byte)elementAddr))
                                {
                                    tmpString = tmpCSiennaNode.nodeLabel;
                                }
                            }
                        }
                    }
                }
                i++;
            }
            while (i < m_devgroupNameArray.Count);
        }
        return tmpString;
    }

    /// <summary>
    /// Returns every flattened device at one domain, group and element address, in list order, or
    /// an empty list.
    /// </summary>
    public ArrayList GetElements(sienna_domain domainId, int groupAddr, int elementAddr)
    {
        CSiennaDevice device;
        int count, i;
        ArrayList allDevices;
        ArrayList elArray = new ArrayList();

        allDevices = GetAllDevices();
        count = allDevices.Count;

        i = 0;
        if (count > 0)
        {
            do
            {
                device = (CSiennaDevice)allDevices[i];

                int device_domain_id_lo = device.domain_id_low;
                int device_nv_selector_hi = device.nv_selector_hi;
                int device_nv_selector_lo = device.nv_selector_lo;
                byte device_group_addr = device.group_addr;
                int device_element_addr = device.element_addr;

                if (device_group_addr == groupAddr && device_domain_id_lo == domainId.id_low &&
                   device_nv_selector_hi == domainId.id_high &&
                   device_nv_selector_lo == domainId.id_random &&
                   device_element_addr == elementAddr)
                {
                    elArray.Add(device);
                }
                i++;
            }
            while (i < count);
        }            
        return elArray;
    }

    /// <summary>
    /// Returns the channel group list of an RF, serial or SMN gateway, and an empty list for any
    /// other type.
    /// </summary>
    public ArrayList ChannelGroupList(CSiennaDevice selectedDevice)
    {
        ArrayList groupArray = new ArrayList();

        string deviceType = selectedDevice.GetType().Name;
        if (deviceType.Equals("CSiennaRF"))
        {
            groupArray = ((CSiennaRF)selectedDevice).GetChannelGrpList();
        }
        else if (deviceType.Equals("CSiennaSerial"))
        {
            groupArray = ((CSiennaSerial)selectedDevice).GetChannelGrpList();
        }
        else if (deviceType.Equals("CSiennaSMN"))
        {
            groupArray = ((CSiennaSMN)selectedDevice).GetChannelGrpList();
        }

        return groupArray;
    }

    /// <summary>
    /// Returns the channel addresses of an RF, serial or SMN gateway, and an empty list for any
    /// other type.
    /// </summary>
    public ArrayList ChannelData(CSiennaDevice selectedDevice)
    {
        ArrayList addrArray = new ArrayList();

        string deviceType = selectedDevice.GetType().Name;
        if (deviceType.Equals("CSiennaRF"))
        {
            addrArray = ((CSiennaRF)selectedDevice).GetChannelAddr();
        }
        else if (deviceType.Equals("CSiennaSerial"))
        {
            addrArray = ((CSiennaSerial)selectedDevice).GetChannelAddr();
        }
        else if (deviceType.Equals("CSiennaSMN"))
        {
            addrArray = ((CSiennaSMN)selectedDevice).GetChannelAddr();
        }

        return addrArray;
    }

    /// <summary>
    /// Returns the channel data of an RF, serial or SMN gateway, and an empty list for any other
    /// type.
    /// </summary>
    public ArrayList GetGatewayChannels(CSiennaDevice selectedDevice)
    {
        ArrayList chans = new ArrayList();

        string deviceType = selectedDevice.GetType().Name;
        if (deviceType.Equals("CSiennaRF"))
        {
            chans = ((CSiennaRF)selectedDevice).GetChannelData();
        }
        else if (deviceType.Equals("CSiennaSerial"))
        {
            chans = ((CSiennaSerial)selectedDevice).GetChannelData();
        }
        else if (deviceType.Equals("CSiennaSMN"))
        {
            chans = ((CSiennaSMN)selectedDevice).GetChannelData();
        }

        return chans;
    }

    /// <summary>
    /// RF and serial limits come from a table looked up by type name, and the SMN limit from the
    /// module itself. Any other type gives 0.
    /// </summary>
    public int GetMaxGatewayChannels(CSiennaDevice selectedDevice)
    {
        string deviceType;

        int maxGatewayChannels = 0;
        CSiennaSMN sm8Device;

        deviceType = selectedDevice.GetType().Name;
        if (deviceType.Equals("CSiennaRF") || deviceType.Equals("CSiennaSerial"))
        {
            maxGatewayChannels = SiennaDeviceUtils.GetMaxGatewayChannels(deviceType);
        }
        else if (deviceType.Equals("CSiennaSMN"))
        {
            sm8Device = (CSiennaSMN)selectedDevice;
            maxGatewayChannels = sm8Device.GetMaxAllowedChannels();
        }

        return maxGatewayChannels;
    }

    /// <summary>
    /// Only an SMN can report dual-channel mode; every other type gives false.
    /// </summary>
    public bool GetDualChannelMode(CSiennaDevice selectedDevice)
    {
        bool dualChanMode = false;
        CSiennaSMN sm8Device;


        string deviceType = selectedDevice.GetType().Name;
        if (deviceType.Equals("CSiennaSMN"))
        {
            sm8Device = (CSiennaSMN)selectedDevice;
            dualChanMode = sm8Device.GetDualChannelMode();
        }
        return dualChanMode;
    }

    /// <summary>
    /// Scans the whole list and returns the last entry with the given group_id, or null when none
    /// matches.
    /// </summary>
    public CLonDevice GetLonDevice(int group_id)
    {
        int i, cnt;
        CLonDevice lonDevice;
        CLonDevice lonDev = null;

        cnt = m_lonInterface.m_lonDevices.Count;
        i = 0;
        if (cnt > 0)
        {
            do
            {
                lonDevice = (CLonDevice)m_lonInterface.m_lonDevices[i];
                if (lonDevice.group_id == group_id)
                {
                    lonDev = lonDevice;
                }
                i++;
            }
            while (i < cnt);
        }
        return lonDev;
    }

	/// <summary>
	/// Builds a new flat list on each call; the device objects in it are shared, not copied.
	/// Containers listed in the branches that use AddRange contribute only their owned devices. RF
	/// and serial masters, SMN and PT1000 add themselves followed by their owned devices, and every
	/// other type adds itself. Every caller rebuilds it, so loops that call it repeatedly repeat
	/// this work.
	/// </summary>
	public ArrayList GetAllDevices()
	{
        ArrayList allDevices = new ArrayList();

        object siennaDevice;
        string deviceType;
        int i = 0;
        // An empty m_deviceArray gives an empty list, which the do-while would otherwise index.
        if (m_deviceArray.Count > 0)
        {
            do
            {
                siennaDevice = m_deviceArray[i];
                deviceType = siennaDevice.GetType().Name;
                if (deviceType.Equals("CSiennaAM1"))
                {
                    CSiennaAM1 am = (CSiennaAM1)siennaDevice;
                    allDevices.Add(am);
                }
                else if (deviceType.Equals("CSiennaAM1A"))
                {
                    CSiennaAM1A am = (CSiennaAM1A)siennaDevice;
                    allDevices.Add(am);
                }
                else if (deviceType.Equals("CSiennaAM1C"))
                {
                    CSiennaAM1C am = (CSiennaAM1C)siennaDevice;
                    allDevices.Add(am);
                }
                else if (deviceType.Equals("CSiennaAM1CN"))
                {
                    CSiennaAM1CN am = (CSiennaAM1CN)siennaDevice;
                    allDevices.Add(am);
                }
                else if (deviceType.Equals("CSiennaAMXA"))
                {
                    CSiennaAMXA xa = (CSiennaAMXA)siennaDevice;
                    allDevices.Add(xa);
                }
                else if (deviceType.Equals("CSiennaAM1P"))
                {
                    CSiennaAM1P am1p = (CSiennaAM1P)siennaDevice;
                    allDevices.Add(am1p);
                }
                else if (deviceType.Equals("CSiennaAM2"))
                {
                    CSiennaAM2 am2 = (CSiennaAM2)siennaDevice;
                    allDevices.Add(am2);
                }
                else if (deviceType.Equals("CSiennaAM2POS"))
                {
                    CSiennaAM2POS am2pos = (CSiennaAM2POS)siennaDevice;
                    allDevices.Add(am2pos);
                }
                else if (deviceType.Equals("CSiennaAM2POSN"))
                {
                    CSiennaAM2POSN am2posn = (CSiennaAM2POSN)siennaDevice;
                    allDevices.Add(am2posn);
                }
                else if (deviceType.Equals("CSiennaAM2L"))
                {
                    CSiennaAM2L am2l = (CSiennaAM2L)siennaDevice;
                    // An AM2L appears only through its owned devices, never as an entry itself.
                    allDevices.AddRange(am2l.ownedDevices);
                }
                else if (deviceType.Equals("CSiennaAM2LC"))
                {
                    CSiennaAM2LC am2lc = (CSiennaAM2LC)siennaDevice;
                    allDevices.Add(am2lc);
                }
                else if (deviceType.Equals("CSiennaAMDR"))
                {
                    CSiennaAMDR dim = (CSiennaAMDR)siennaDevice;
                    allDevices.Add(dim);
                }
                else if (deviceType.Equals("CSiennaAMDU"))
                {
                    CSiennaAMDU dimu = (CSiennaAMDU)siennaDevice;
                    allDevices.Add(dimu);
                }
                else if (deviceType.Equals("CSiennaAMD"))
                {
                    CSiennaAMD dimv = (CSiennaAMD)siennaDevice;
                    allDevices.Add(dimv);
                }
                else if (deviceType.Equals("CSiennaAMDN"))
                {
                    CSiennaAMDN dimN = (CSiennaAMDN)siennaDevice;
                    allDevices.Add(dimN);
                }
                else if (deviceType.Equals("CSiennaAMDRU"))
                {
                    CSiennaAMDRU dimru = (CSiennaAMDRU)siennaDevice;
                    allDevices.Add(dimru);
                }
                else if (deviceType.Equals("CSiennaAMD10V"))
                {
                    CSiennaAMD10V dim10v = (CSiennaAMD10V)siennaDevice;
                    allDevices.Add(dim10v);
                }
                else if (deviceType.Equals("CSiennaAMD10VN"))
                {
                    CSiennaAMD10VN dim10vn = (CSiennaAMD10VN)siennaDevice;
                    allDevices.Add(dim10vn);
                }
                        else if (deviceType.Equals("CSiennaSM1"))
                {
                    CSiennaSM1 sm1 = (CSiennaSM1)siennaDevice;
                    allDevices.Add(sm1);
                }
                else if (deviceType.Equals("CSiennaSM1B"))
                {
                    CSiennaSM1B sm1b = (CSiennaSM1B)siennaDevice;
                    allDevices.Add(sm1b);
                }
                else if (deviceType.Equals("CSiennaSM1L"))
                {
                    CSiennaSM1L sm1l = (CSiennaSM1L)siennaDevice;
                    allDevices.Add(sm1l);
                }
                else if (deviceType.Equals("CSiennaSM1X"))
                {
                    CSiennaSM1X sm1x = (CSiennaSM1X)siennaDevice;
                    allDevices.Add(sm1x);
                }
                else if (deviceType.Equals("CSiennaSM1LT"))
                {
                    CSiennaSM1LT sm1lt = (CSiennaSM1LT)siennaDevice;
                    allDevices.Add(sm1lt);
                }
                else if (deviceType.Equals("CSiennaSM2"))
                {
                    CSiennaSM2 sm2 = (CSiennaSM2)siennaDevice;
                    // The SM2, SM23, SM2G, SM3G, SAM, SAM1LT, SAMDR, SAMDRU, SAMDN, SM1LR and SAM2
                    // variants are likewise replaced by their owned devices.
                    allDevices.AddRange(sm2.ownedDevices);
                }
                else if (deviceType.Equals("CSiennaSM23"))
                {
                    CSiennaSM23 sm23 = (CSiennaSM23)siennaDevice;
                    allDevices.AddRange(sm23.ownedDevices);
                }
                else if (deviceType.Equals("CSiennaSM2G"))
                {
                    CSiennaSM2G sm2g = (CSiennaSM2G)siennaDevice;
                    allDevices.AddRange(sm2g.ownedDevices);
                }
                else if (deviceType.Equals("CSiennaSM3"))
                {
                    CSiennaSM3 sm3 = (CSiennaSM3)siennaDevice;
                    allDevices.Add(sm3);
                }
                else if (deviceType.Equals("CSiennaSM3G"))
                {
                    CSiennaSM3G sm3g = (CSiennaSM3G)siennaDevice;
                    allDevices.AddRange(sm3g.ownedDevices);
                }
                else if (deviceType.Equals("CSiennaSMTMP"))
                {
                    CSiennaSMTMP smtp = (CSiennaSMTMP)siennaDevice;
                    allDevices.Add(smtp);
                }
                else if (deviceType.Equals("CSiennaSMTMPN"))
                {
                    CSiennaSMTMPN smtpn = (CSiennaSMTMPN)siennaDevice;
                    allDevices.Add(smtpn);
                }
                else if (deviceType.Equals("CSiennaRPT"))
                {
                    CSiennaRPT rpt = (CSiennaRPT)siennaDevice;
                    allDevices.Add(rpt);
                }
                else if (deviceType.Equals("CSiennaSAM1"))
                {
                    CSiennaSAM1 sm1 = (CSiennaSAM1)siennaDevice;
                    allDevices.AddRange(sm1.ownedDevices);
                }
                else if (deviceType.Equals("CSiennaSAM1LT"))
                {
                    CSiennaSAM1LT sm1lt = (CSiennaSAM1LT)siennaDevice;
                    allDevices.AddRange(sm1lt.ownedDevices);
                }
                else if (deviceType.Equals("CSiennaSAMDR"))
                {
                    CSiennaSAMDR sm1d = (CSiennaSAMDR)siennaDevice;
                    allDevices.AddRange(sm1d.ownedDevices);
                }
                else if (deviceType.Equals("CSiennaSAMDRU"))
                {
                    CSiennaSAMDRU sm1du = (CSiennaSAMDRU)siennaDevice;
                    allDevices.AddRange(sm1du.ownedDevices);
                }
                else if (deviceType.Equals("CSiennaSAMDN"))
                {
                    CSiennaSAMDN sm1dn = (CSiennaSAMDN)siennaDevice;
                    allDevices.AddRange(sm1dn.ownedDevices);
                }
                else if (deviceType.Equals("CSiennaSM1LR"))
                {
                    CSiennaSM1LR sm1lr = (CSiennaSM1LR)siennaDevice;
                    allDevices.AddRange(sm1lr.ownedDevices);
                }
                else if (deviceType.Equals("CSiennaSAM2"))
                {
                    CSiennaSAM2 sm2l = (CSiennaSAM2)siennaDevice;
                    allDevices.AddRange(sm2l.ownedDevices);
                }
                else if (deviceType.Equals("CSiennaSAM2POS"))
                {
                    CSiennaSAM2POS sm2pos = (CSiennaSAM2POS)siennaDevice;
                    allDevices.AddRange(sm2pos.ownedDevices);
                }
                else if (deviceType.Equals("CSiennaSAM2POSN"))
                {
                    CSiennaSAM2POSN sm2posn = (CSiennaSAM2POSN)siennaDevice;
                    allDevices.AddRange(sm2posn.ownedDevices);
                }
                else if (deviceType.Equals("CSiennaSAM2L"))
                {
                    CSiennaSAM2L sm2l = (CSiennaSAM2L)siennaDevice;
                    allDevices.AddRange(sm2l.ownedDevices);
                }
                else if (deviceType.Equals("CSiennaRF"))
                {
                    CSiennaRF rfDevice = (CSiennaRF)siennaDevice;
                    // A non-master RF entry adds nothing at all to the result.
                    if (rfDevice.masterDev)
                    {
                        allDevices.Add(rfDevice);
                        allDevices.AddRange(rfDevice.ownedDevices);
                    }
                }
                else if (deviceType.Equals("CSiennaRFE"))
                {
                    CSiennaRFE rfeDevice = (CSiennaRFE)siennaDevice;
                    // An RFE adds only itself, so its owned devices never reach this list.
                    allDevices.Add(rfeDevice);
                }
                else if (deviceType.Equals("CSiennaSerial"))
                {
                    CSiennaSerial serialDevice = (CSiennaSerial)siennaDevice;
                    if (serialDevice.masterDev)
                    {
                        allDevices.Add(serialDevice);
                        allDevices.AddRange(serialDevice.ownedDevices);
                    }
                }
                else if (deviceType.Equals("CSiennaSMN"))
                {
                    CSiennaSMN smnDevice = (CSiennaSMN)siennaDevice;
                    // The SMN comes first, followed by its children.
                    allDevices.Add(smnDevice);
                    allDevices.AddRange(smnDevice.ownedDevices);
                }
                else if (deviceType.Equals("CSiennaPT1000"))
                {
                    CSiennaPT1000 pt1000Device = (CSiennaPT1000)siennaDevice;
                    allDevices.Add(pt1000Device);
                    allDevices.AddRange(pt1000Device.ownedDevices);
                }
                else
                {
                    // Any other type is added as itself; an entry that is not a CSiennaDevice
                    // makes this cast throw.
                    CSiennaDevice dev = (CSiennaDevice)siennaDevice;
                    allDevices.Add(dev);
                }
                i++;
            }
            while (i < m_deviceArray.Count);
        }
        return allDevices;
	}

    /// <summary>
    /// Returns the online AM2LC devices of the active domain, in flattened order.
    /// </summary>
    public ArrayList GetAlarmLoggingDevices()
    {
        ArrayList alarmLoggingDevices = new ArrayList();
        ArrayList allDevices;
        int i, cnt;
        object device;
        CSiennaAM2LC tmpAM2lc;
        bool isOnline = true;

        allDevices = GetAllDevices();
        cnt = allDevices.Count;

        i = 0;
        if (cnt > 0)
        {
            do
            {
                device = allDevices[i];
                if (device.GetType().Name.Equals("CSiennaAM2LC"))
                {
                    tmpAM2lc = (CSiennaAM2LC)device;
                    if (tmpAM2lc.domain_id_low == m_activeDomain.id_low &&
                    tmpAM2lc.nv_selector_hi == m_activeDomain.id_high &&
                    tmpAM2lc.nv_selector_lo == m_activeDomain.id_random &&
                    tmpAM2lc.online == isOnline)
                {
                        alarmLoggingDevices.Add(tmpAM2lc);
                    }
                }
                i++;
            }
            while (i < cnt);
        }
        return alarmLoggingDevices;
    }

    /// <summary>
    /// Rebuilds the domain list and deactivates when the active domain key no longer occurs among
    /// the devices, for example after devices reported new ids.
    /// </summary>
    public void CheckForActiveDomain()
    {
        // check if active domain system exists
        // rand_id's may have changed
        if (GetDomains().Contains(m_activeDomain) == false)
        {
            // deactivate
            if (m_domainActivated == true)
            {
                DeactivateDomain();
            }
        }
    }

    /// <summary>
    /// Removes entries of m_lonDevices whose nid equals the given device's. Each outer pass removes
    /// the first match, and the passes stop once the counter reaches the shrinking Count. Any
    /// exception is shown in a message box with the failing method's name.
    /// </summary>
    public void RemoveDevice(CLonDevice nodeDevice)
    {
        nid_structs nid;
        int i;
        bool deviceFound;
        CLonDevice lonDev = null;

        try
        {
            nid = nodeDevice.nid;            

            i = 0;
            while (i < m_lonInterface.m_lonDevices.Count)
            {
                int ix = 0;
                deviceFound = false;

                do
                {
                    lonDev = (CLonDevice)m_lonInterface.m_lonDevices[ix];
                    nid_structs dev_nid = lonDev.nid;
                    // nid_structs values are compared with Equals, not by reference.
                    if (nid.Equals(dev_nid))
                    {
                        deviceFound = true;
                    }
                    ix++;
                }
                while (ix < (m_lonInterface.m_lonDevices.Count) && !deviceFound);

                if (deviceFound)
                {
                    m_lonInterface.m_lonDevices.Remove(lonDev);
                }

                i++;
            }
        }
        catch (Exception e)
        {
            MessageBox.Show(e.TargetSite.Name + "::" + ResourceHelper.GetString("error_deleteDevice"),
                            ResourceHelper.GetCaption(),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Removes the device by nid from m_deviceArray, m_lonInterface.m_siennaDevices and
    /// m_lonInterface.m_lonDevices. It then deactivates the active domain if that domain has lost
    /// its last device. An exception, including an InvalidCastException from the CLonDevice casts,
    /// is shown in a message box and the remaining steps are skipped.
    /// </summary>
    public void RemoveDevice(CSiennaDevice nodeDevice)
    {
        nid_structs nid;
        int i;
        bool deviceFound;
        CSiennaDevice sienDev = null;
        sienna_domain deleteDomain;
        CSiennaDevice tmpDevice;
        CSiennaDevice tmpSienDev = null;
        CLonDevice lonDev = null;
        CLonDevice lonDev1 = null;
        CSiennaDevice lonDev2 = null;
        Exception excpt = null;

        try
        {
            // The domain bytes are copied before the device leaves the lists, because the final
            // check needs them after every reference is gone.
            deleteDomain = new sienna_domain();
            deleteDomain.id_low      = nodeDevice.domain_id_low;
            deleteDomain.id_high     = nodeDevice.nv_selector_hi;
            deleteDomain.id_random   = nodeDevice.nv_selector_lo;

            nid = ((CLonDevice)nodeDevice).nid;

            i = 0;
            while (i < m_deviceArray.Count)
            {
                int ix = 0;
                deviceFound = false;

                do
                {
                    tmpDevice = (CSiennaDevice)m_deviceArray[ix];
                    nid_structs dev_nid = ((CLonDevice)tmpDevice).nid;
                    if (nid.Equals(dev_nid))
                    {
                        deviceFound = true;
                        tmpSienDev = tmpDevice;
                    }
                    ix++;
                }
                while (ix < (m_deviceArray.Count) && !deviceFound);

                if (deviceFound)
                {
                    m_deviceArray.Remove(tmpSienDev);
                }

                // The counter advances only when a scan found no match, so after each removal the
                // list is scanned again from the start.
                if (!deviceFound) i++;
            }

            int j = 0;
            // Only one removal per pass here; passes stop when the counter reaches the shrinking
            // Count.
            while (j < m_lonInterface.m_siennaDevices.Count)
            {
                int ix = 0;
                deviceFound = false;

                do
                {
                    lonDev2 = (CSiennaDevice)m_lonInterface.m_siennaDevices[ix];
                    nid_structs dev_nid = ((CLonDevice)lonDev2).nid;
                    if (nid.Equals(dev_nid))
                    {
                        deviceFound = true;
                        sienDev = lonDev2;
                    }
                    ix++;
                }
                while (ix < (m_lonInterface.m_siennaDevices.Count) && !deviceFound);

                if (deviceFound)
                {
                    m_lonInterface.m_siennaDevices.Remove(sienDev);
                }

                j++;
            }

            int k = 0;
            while (k < m_lonInterface.m_lonDevices.Count)
            {
                int ix = 0;
                deviceFound = false;

                do
                {
                    lonDev = (CLonDevice)m_lonInterface.m_lonDevices[ix];
                    nid_structs dev_nid = lonDev.nid;
                    if (nid.Equals(dev_nid))
                    {
                        deviceFound = true;
                        lonDev1 = lonDev;
                    }
                    ix++;
                }
                while (ix < (m_lonInterface.m_lonDevices.Count) && !deviceFound);

                if (deviceFound)
                {
                    m_lonInterface.m_lonDevices.Remove(lonDev1);
                }

                k++;
            }

            // check if active domain exists, we deleted last member(s) of the domain!!
            if ((GetDomains().Contains(deleteDomain) == false) && (m_activeDomain.Equals(deleteDomain) == true) && (true == m_domainActivated))
            {
                // deactivate, we don't have the domain anymore
                DeactivateDomain();
            }
        }
        catch (Exception e)
        {
            // TargetSite is the method that threw, which puts its name in front of the error text.
            excpt = e;
            MessageBox.Show(excpt.TargetSite.Name + "::" + ResourceHelper.GetString("error_deleteDevice"),
                            ResourceHelper.GetCaption(),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Loads a saved configuration. FillArrays merges the file's objects into the interface lists
    /// and name arrays, and m_deviceArray is replaced by a list built from them. A System node sets
    /// the active domain ids. Returns false and changes nothing when the file yields no objects.
    /// </summary>
    public bool ImportFromXml(string fileName)
    {
        ArrayList readList;
        CSiennaNode sNode;
        int i;
        object obj;
        bool rtn = false;

        readList = Sienna.CXmlUtil.ImportFromFile(fileName);
        // The format version recorded by the importer is passed on to PopulateDeviceArray.
        int xmlVersion = Sienna.CXmlUtil.m_version;

        if (readList.Count > 0)
        {
            // Must run first: it adds the device objects to m_lonInterface's lists, which
            // PopulateDeviceArray reads on the next line.
            FillArrays(readList);
            m_deviceArray = SiennaDeviceUtils.PopulateDeviceArray(m_lonInterface.m_siennaDevices, readList, xmlVersion);

            i = 0;
            if (readList.Count > 0)
            {
                do
                {
                    obj = readList[i];
                       if (obj.GetType().Name.Equals("CSiennaNode")==true)
                    {
                        sNode = (CSiennaNode)obj;
                        if (sNode.m_nodeType.Equals("System"))
                        {
                            // Only the ids are set; m_domainActivated is left unchanged, so the
                            // domain still has to be activated before commands are sent.
                            m_activeDomain.id_random = sNode.nv_selector_lo;
                            m_activeDomain.id_high = sNode.nv_selector_hi;
                            m_activeDomain.id_low = sNode.domain_id_low;
                        }
                    }
                    i++;
                }
                while (i < readList.Count);
            }        
            rtn = true;
        }
        return rtn;
    }

	/// <summary>
	/// Empties the device, interface, alarm and communication test lists and zeroes every event id
	/// in place, so all 256 slots remain. The address table and the name arrays are kept.
	/// </summary>
	public void ClearAllArrays()
    {
        m_deviceArray.Clear();
        m_lonInterface.m_lonDevices.Clear();
        m_lonInterface.m_siennaDevices.Clear();
        m_alarmArray.Clear();
        m_commTestArray.Clear();
        int i = 0;
        if (m_eventIdArray.Count > 0)
        {
            do
            {
                // Writes boxed bytes so later (byte) unboxing of this table stays valid.
                m_eventIdArray[i] = (byte)0;
                i++;
            }
            while (i < m_eventIdArray.Count);
        }
    }

    public void ClearNameArrays()
    {
        m_domainNameArray.Clear();
        m_groupNameArray.Clear();
        m_devgroupNameArray.Clear();
    }

    /// <summary>
    /// Returns true when a device in m_deviceArray has the given neuron ID and the node's three
    /// domain bytes. Stored IDs pass through AppUtils.ConvertNid before the comparison, and a
    /// device with a matching ID in another domain does not end the search.
    /// </summary>
    public bool CompareMsgDomain(nid_struct neuronId, CSiennaNode domainNode)
    {
        CSiennaDevice device;
        int i;
        bool match = false;
        nid_struct dev_nid = new nid_struct();

        i = 0;
        if (m_deviceArray.Count > 0)
        {
            do
            {
                device = (CSiennaDevice)m_deviceArray[i];
                dev_nid = AppUtils.ConvertNid(((CLonDevice)device).nid);
                if (dev_nid.Equals(neuronId))  
                {
                    if (device.domain_id_low == domainNode.domain_id_low && device.nv_selector_hi == domainNode.nv_selector_hi && device.nv_selector_lo == domainNode.nv_selector_lo)
                    {
                        match = true;
                    }
                }
                i++;
            }
            while (i < m_deviceArray.Count && match == false);
        }
        return match;
    }

    public bool CompareMsgDomain(exp_msg_struct expData, CSiennaNode domainNode)
    {
        bool match = false;

        // address_lo is matched against domain_id_low, address_hi against nv_selector_hi and
        // random against nv_selector_lo.
        if ((expData.address_lo == domainNode.domain_id_low) && (expData.address_hi == domainNode.nv_selector_hi))
        {
            if (expData.random == domainNode.nv_selector_lo)
        {
            match = true;
        }
        }
        return match;
    }

    /// <summary>
    /// Returns the domain bytes of the first device whose converted neuron ID matches. When none
    /// matches, a default sienna_domain is returned.
    /// </summary>
    public sienna_domain GetMsgDomain(nid_struct neuronId)
    {
        CSiennaDevice device;
        int i;
        bool match = false;
        sienna_domain msgDomain = new sienna_domain();
        nid_struct dev_nid = new nid_struct();

        i = 0;
        if (m_deviceArray.Count > 0)
        {
            do
            {
                device = (CSiennaDevice)m_deviceArray[i];

                dev_nid = AppUtils.ConvertNid(((CLonDevice)device).nid);
                if (dev_nid.Equals(neuronId))
                {
                    msgDomain.id_low = device.domain_id_low;
                    msgDomain.id_high = device.nv_selector_hi;
                    msgDomain.id_random = device.nv_selector_lo;
                    match = true;
                }
                i++;
            }
            while (i < m_deviceArray.Count && match == false);
        }
        return msgDomain;
    }

    /// <summary>
    /// Creates a new alarm log file named with the current date and time, under the user's
    /// application data folder, and writes an opening stamp. FileMode.Create overwrites an existing
    /// file of the same name.
    /// </summary>
    public void OpenAlarmLog()
    {
        string logDateFormat;
        string userAppPath;
        string[] stringArray;
        string logPath;
        string timeMin;
        string timeString;
        string logDate;
        DateTime logTime;

        logTime = System.DateTime.Now;
        logDateFormat = logTime.ToShortDateString();
        // Only the first separator found in this chain is removed, and a date text with none of
        // them stays as it is.
        if (logDateFormat.Contains(".") == true)
        {
            logDateFormat = logDateFormat.Replace(".", "");
        }
        else if (logDateFormat.Contains(@"/") == true)
        {
            logDateFormat = logDateFormat.Replace(@"/", "");
        }
        else if (logDateFormat.Contains(@"\") == true)
        {
            logDateFormat = logDateFormat.Replace(@"\", "");
        }
        else if (logDateFormat.Contains("<") == true)
        {
            logDateFormat = logDateFormat.Replace("<", "");
        }
        else if (logDateFormat.Contains(">") == true)
        {
            logDateFormat = logDateFormat.Replace(">", "");
        }
        else if (logDateFormat.Contains("?") == true)
        {
            logDateFormat = logDateFormat.Replace("?", "");
        }
        else if (logDateFormat.Contains(":") == true)
        {
            logDateFormat = logDateFormat.Replace(":", "");
        }
        else if (logDateFormat.Contains("|") == true)
        {
            logDateFormat = logDateFormat.Replace("|", "");
        }

        timeMin = Convert.ToString(logTime.Minute);
        timeString = Convert.ToString(logTime.Hour);
        // Hour and minute are joined without padding, so 9:05 gives "95" and 14:30 gives "1430".
        logDate = logDateFormat + "_" + timeString + timeMin;

        // get the application data path
        userAppPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        // Application.CompanyName and ProductName come from the assembly attributes and name the
        // folder under ApplicationData.
        stringArray = new string[5] { userAppPath, "\\", Application.CompanyName, "\\", Application.ProductName };
        logPath = string.Concat(stringArray);
        
        if (!Directory.Exists(logPath))
        {
            Directory.CreateDirectory(logPath);
        }

        stringArray = new string[5] { logPath, "\\", "AlarmLog_", logDate, ".txt" };
        // FileShare.Read lets other programs open the file for reading while the log is open.
        m_alarmLogFile = new System.IO.StreamWriter(new System.IO.FileStream(string.Concat(stringArray), System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read));

        // AutoFlush writes each entry to the file at once, so the log is current even while it
        // stays open.
        m_alarmLogFile.AutoFlush = true;

        m_alarmLogFile.Write(ResourceHelper.GetString("txt_date_time"));
        m_alarmLogFile.Write(logTime.ToShortDateString());
        m_alarmLogFile.Write(" / ");
        m_alarmLogFile.WriteLine(logTime.ToShortTimeString());
        m_alarmLogFile.WriteLine(ResourceHelper.GetString("txt_online_check_on"));
        m_alarmLogFile.WriteLine(" ");
    }

    /// <summary>
    /// Does nothing when no log is open. Otherwise it writes a closing stamp, closes the file and
    /// sets the field to null so UpdateAlarmLog stops writing.
    /// </summary>
    public void CloseAlarmLog()
    {
        DateTime logTime;

        if (m_alarmLogFile != null)
        {
            logTime = System.DateTime.Now;

            m_alarmLogFile.Write(ResourceHelper.GetString("txt_date_time"));
            m_alarmLogFile.Write(logTime.ToShortDateString());
            m_alarmLogFile.Write(" / ");
            m_alarmLogFile.WriteLine(logTime.ToShortTimeString());
            m_alarmLogFile.WriteLine(ResourceHelper.GetString("txt_online_check_off"));

            m_alarmLogFile.Flush();
            m_alarmLogFile.Close();
            m_alarmLogFile = null;
        }
    }

    /// <summary>
    /// Each entry is a time stamp line, the message and a blank line; nothing is written while no
    /// log is open.
    /// </summary>
    public void UpdateAlarmLog(string message)
    {
        DateTime logTime;

        if (m_alarmLogFile != null)
        {
            logTime = System.DateTime.Now;

            m_alarmLogFile.Write(ResourceHelper.GetString("txt_date_time"));
            m_alarmLogFile.Write(logTime.ToShortDateString());
            m_alarmLogFile.Write(" / ");
            m_alarmLogFile.WriteLine(logTime.ToShortTimeString());
            m_alarmLogFile.WriteLine(message);
            m_alarmLogFile.WriteLine(" ");
        }
    }

    /// <summary>
    /// Creates the communication test log, named with the label of the tested group plus date and
    /// time, under the Personal folder rather than ApplicationData. The group label is looked up in
    /// AppUtils.GrpNameArray by grpAddr.
    /// </summary>
    public void OpenCommTestLog(comm_test_struct comm_test_data)
    {
        string logDateFormat;
        string userAppPath;
        string[] stringArray;
        string[] comString;
        string logPath;
        string timeMin;
        string timeString;
        string logFileName;
        DateTime logTime;

        string sGroupSel = ResourceHelper.GetString("c_group_str") + AppUtils.GrpNameArray[comm_test_data.grpAddr];

        logTime = System.DateTime.Now;
        logDateFormat = logTime.ToShortDateString();
        // Only the first separator found in this chain is removed, as in OpenAlarmLog.
        if (logDateFormat.Contains(".") == true)
        {
            logDateFormat = logDateFormat.Replace(".", "");
        }
        else if (logDateFormat.Contains(@"/") == true)
        {
            logDateFormat = logDateFormat.Replace(@"/", "");
        }
        else if (logDateFormat.Contains(@"\") == true)
        {
            logDateFormat = logDateFormat.Replace(@"\", "");
        }
        else if (logDateFormat.Contains("<") == true)
        {
            logDateFormat = logDateFormat.Replace("<", "");
        }
        else if (logDateFormat.Contains(">") == true)
        {
            logDateFormat = logDateFormat.Replace(">", "");
        }
        else if (logDateFormat.Contains("?") == true)
        {
            logDateFormat = logDateFormat.Replace("?", "");
        }
        else if (logDateFormat.Contains(":") == true)
        {
            logDateFormat = logDateFormat.Replace(":", "");
        }
        else if (logDateFormat.Contains("|") == true)
        {
            logDateFormat = logDateFormat.Replace("|", "");
        }

        timeMin = Convert.ToString(logTime.Minute);
        timeString = Convert.ToString(logTime.Hour);

        comString = new string[6] { sGroupSel, "_", logDateFormat, "_", timeString, timeMin };
        logFileName = string.Concat(comString);

        // get the application data path
        userAppPath = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
        stringArray = new string[5] { userAppPath, "\\", Application.CompanyName, "\\", Application.ProductName };
        logPath = string.Concat(stringArray);

        if (!Directory.Exists(logPath))
        {
            Directory.CreateDirectory(logPath);
        }

        stringArray = new string[5] { logPath, "\\", "TestLog_", logFileName, ".txt" };
        // FileMode.Create overwrites an earlier test log of the same name, and AutoFlush makes
        // each line visible immediately.
        m_commTestLogFile = new System.IO.StreamWriter(new System.IO.FileStream(string.Concat(stringArray), System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read));
        m_commTestLogFile.AutoFlush = true;

        m_commTestLogFile.Write(ResourceHelper.GetString("txt_date_time"));
        m_commTestLogFile.Write(logTime.ToShortDateString());
        m_commTestLogFile.Write(" / ");
        m_commTestLogFile.WriteLine(logTime.ToShortTimeString());
        m_commTestLogFile.WriteLine(ResourceHelper.GetString("txt_comm_test_start"));
        m_commTestLogFile.WriteLine(" ");
    }

    /// <summary>
    /// Does nothing when no test log is open; otherwise writes a closing stamp, closes the file and
    /// sets the field to null.
    /// </summary>
    public void CloseCommTestLog()
    {
        DateTime logTime;

        if (m_commTestLogFile != null)
        {
            logTime = System.DateTime.Now;

            m_commTestLogFile.Write(ResourceHelper.GetString("txt_date_time"));
            m_commTestLogFile.Write(logTime.ToShortDateString());
            m_commTestLogFile.Write(" / ");
            m_commTestLogFile.WriteLine(logTime.ToShortTimeString());
            m_commTestLogFile.WriteLine(ResourceHelper.GetString("txt_comm_test_end"));

            m_commTestLogFile.Flush();
            m_commTestLogFile.Close();
            m_commTestLogFile = null;
        }
    }

    /// <summary>
    /// Writes one line, without a time stamp, and only while a test log is open.
    /// </summary>
    public void UpdateCommTestLog(string message)
    {
        if (m_commTestLogFile != null)
        {
            m_commTestLogFile.WriteLine(message);
        }
    }

    /// <summary>
    /// Logs every message. A message from the address PeriodicSwitching is waiting for, with a
    /// command from 9 to 16, also sets response_rcvd and is followed by a blank line. Any other
    /// command from that address is logged without counting as the reply.
    /// </summary>
    public void UpdateCommTestLog(string message, nv_update_struct nvData)
    {
        // check if message corresponds to response message
        if ((nvData.addr_e == m_response.eAddr) && (nvData.addr_g == m_response.grpAddr))
        {
            byte cmd = (byte)nvData.cmd;
            // Values 9 to 16 inclusive count as the reply.
            if (cmd > 8 && cmd < 17)
            {
                m_response.response_rcvd = true;

                if (m_commTestLogFile != null)
                {
                    m_commTestLogFile.WriteLine(message);
                    m_commTestLogFile.WriteLine(" ");
                }
            }
            else
            {
                if (m_commTestLogFile != null)
                {
                    m_commTestLogFile.WriteLine(message);
                }
            }
        }
        else
        {
            if (m_commTestLogFile != null)
            {
                m_commTestLogFile.WriteLine(message);
            }
        }     
    }

    /// <summary>
    /// Returns the parameters of the last entry whose group matches; when none matches, grpAddr,
    /// both periods and active are all reset.
    /// </summary>
    public comm_test_struct GetCommTestParam(int groupAddr)
    {
        byte grpAddr;

        comm_test_struct comm_test_params = new comm_test_struct();

        // reset
        comm_test_params.grpAddr = 0;
        comm_test_params.offPeriod = 0;
        comm_test_params.onPeriod = 0;
        comm_test_params.active = false;

        if (m_commTestArray.Count > 0)
        {
            foreach(object _cs in m_commTestArray)
            {
                comm_test_struct currentParams = (comm_test_struct)_cs;
                grpAddr = currentParams.grpAddr;
                if (grpAddr == groupAddr)
                {
                    // get parameters
                    comm_test_params.grpAddr = grpAddr;
                    comm_test_params.offPeriod = currentParams.offPeriod;
                    comm_test_params.onPeriod = currentParams.onPeriod;
                    comm_test_params.active = currentParams.active;
                }
            }
        }
        return comm_test_params;
    }

    /// <summary>
    /// Returns true when no entry is active. Otherwise the result follows the last active entry
    /// only. Example: active entries for groups 2 and 5, in that order, give false for a query
    /// about group 2.
    /// </summary>
    public bool CheckCommTestParam(int groupAddr)
    {
        int grpAddr;
        bool grpAddrFound = true;

        if (m_commTestArray.Count > 0)
        {
            foreach(object _cs in m_commTestArray)
            {
                comm_test_struct currentTestParams = (comm_test_struct)_cs;
                grpAddr = currentTestParams.grpAddr;
                bool commTest = currentTestParams.active;
                if (commTest == true)
                {
                    grpAddrFound = (grpAddr == groupAddr) ? true : false;
                }
            }
        }
        return grpAddrFound;
    }

    /// <summary>
    /// Removes the last entry with the same group, at most one, and appends comm_test_data. An
    /// updated group therefore moves to the end of the list, and each group appears once as long as
    /// every insertion goes through this method.
    /// </summary>
    public void UpdateCommTestParam(comm_test_struct comm_test_data)
    {
        int i;
        bool containsDev = false;
        int index =0;

        i = 0;
        if (m_commTestArray.Count > 0)
        {
            do
            {
                comm_test_struct currentTestParams = (comm_test_struct)m_commTestArray[i];
                if (currentTestParams.grpAddr == comm_test_data.grpAddr)
                {
                    currentTestParams.offPeriod = comm_test_data.offPeriod;
                    currentTestParams.onPeriod = comm_test_data.onPeriod;
                    currentTestParams.active = comm_test_data.active;
                    containsDev = true;
                        index = i;
                }
                i++;
            }
            while (i < m_commTestArray.Count);
            if (containsDev == true)
        {
                m_commTestArray.RemoveAt(index);
            }
        }
        // insert new test parameters
        m_commTestArray.Add(comm_test_data);
    }

    /// <summary>
    /// Checks every element address of every group in the active domain for incompatible device
    /// types. Each mixed zone shows its own warning, and the result is true if any zone was mixed.
    /// </summary>
    public bool CheckForMixedDeviceTypes()
    {
        bool resultFlag = false;
        int group, devgroup;
        ArrayList availableGroups;
        ArrayList availableDevgroups;
        int groupAddr;
        int devgroupAddr;

        availableGroups = GetGroups(m_activeDomain, true);

        group = 0;
        if (availableGroups.Count > 0)
        {
            do
            {
                groupAddr = (int)availableGroups[group];
                availableDevgroups = GetDevgroups(m_activeDomain, groupAddr);

                // check if only one instance of alarm device is added to domain and device array
                // only one instance of alarm device should be mounted, mixed alarm devices are not regarded!
                devgroup = 0;
                if (availableDevgroups.Count > 0)
                {
                    do
                    {
                        devgroupAddr = (int)availableDevgroups[devgroup];
                        // The check is called before the || so it runs for every zone even after a
                        // hit; with the operands swapped, short-circuiting would skip the
                        // remaining zones and their warnings.
                        resultFlag = DevGroupHasMixedDeviceTypes(m_activeDomain, groupAddr, devgroupAddr) || resultFlag;
                        devgroup++;
                    }
                    while (devgroup < availableDevgroups.Count);
                }

                group++;
            }
            while (group < availableGroups.Count);
        }

        return resultFlag;
    }

    /// <summary>
    /// Flags one zone when it holds both sides of any of four type pairs: AMDR, AMDU, AMD or AMD10V
    /// with AMDN or AMD10VN; AM2 or AM2POS with AM2POSN; SMTMP with SMTMPN; AM1C with AM1CN. A
    /// mixed zone shows a warning naming the group, device group and zone, and returns true. An
    /// empty zone returns false.
    /// </summary>
    public bool DevGroupHasMixedDeviceTypes(sienna_domain domainId, int groupAddr, int elementAddr)
    {
        bool dimFlag = false;
        bool dimFlag02 = false;
        bool smFlag = false;
        bool smFlag02 = false;
        bool alarmFlag = false;
        bool alarmFlag02 = false;
        bool hvacFlag = false;
        bool hvacFlag02 = false;
        string deviceType;
        string sMsg;

        CSiennaDevice device;
        ArrayList allDevices;
        int count;
        int i;
        int device_domain_id_lo;
        int device_nv_selector_hi;
        int device_nv_selector_lo;
        byte device_group_addr;
        int device_element_addr;

        ArrayList mixedDevices = new ArrayList();

        allDevices = GetAllDevices();
        count = allDevices.Count;

        i = 0;
        if (count > 0)
        {
            do
            {
                device = (CSiennaDevice)allDevices[i];

                device_domain_id_lo = device.domain_id_low;
                device_nv_selector_hi = device.nv_selector_hi;
                device_nv_selector_lo = device.nv_selector_lo;
                device_group_addr = device.group_addr;
                device_element_addr = device.element_addr;

                if (device_group_addr == groupAddr && device_domain_id_lo == domainId.id_low &&
                   device_nv_selector_hi == domainId.id_high &&
                   device_nv_selector_lo == domainId.id_random &&
                   device_element_addr == elementAddr)
                {
                    deviceType = allDevices[i].GetType().Name;
                    if (deviceType.Equals("CSiennaAMDR")|| deviceType.Equals("CSiennaAMDU") || deviceType.Equals("CSiennaAMD" )|| deviceType.Equals("CSiennaAMD10V"))
                    {
                        dimFlag = true;
                    }

                    if (deviceType.Equals("CSiennaAMDN") || deviceType.Equals("CSiennaAMD10VN"))
                    {
                        dimFlag02 = true;
                    }


                    if (deviceType.Equals("CSiennaAM2") || deviceType.Equals("CSiennaAM2POS"))
                    {
                        smFlag = true;
                    }

                    bool isCurrentDevice2 = (deviceType.Equals("CSiennaAM2POSN")) ? true : false;
                    smFlag02 = (isCurrentDevice2 == true) ? true : smFlag02;

                    bool isCurrentDevice3 = (deviceType.Equals("CSiennaSMTMP")) ? true : false;
                    alarmFlag = (isCurrentDevice3 == true) ? true : alarmFlag;

                    bool isCurrentDevice4 = (deviceType.Equals("CSiennaSMTMPN")) ? true : false;
                    alarmFlag02 = (isCurrentDevice4 == true) ? true : alarmFlag02;

                    bool isCurrentDevice5 = (deviceType.Equals("CSiennaAM1C")) ? true : false;
                    hvacFlag = (isCurrentDevice5 == true) ? true : hvacFlag;

                    bool isCurrentDevice6 = (deviceType.Equals("CSiennaAM1CN")) ? true : false;
                    hvacFlag02 = (isCurrentDevice6 == true) ? true : hvacFlag02;
                }
                i++;
            }
            while (i < count);

            if ((dimFlag02 && dimFlag) || (smFlag && smFlag02) || (alarmFlag && alarmFlag02) || (hvacFlag && hvacFlag02))
            {
                // compose message
                sMsg = GetGroupLabel(domainId, groupAddr) + "\r\n";
                sMsg = sMsg + GetDevgroupLabel(domainId, groupAddr, elementAddr) + "\r\n";
                sMsg = sMsg + ResourceHelper.GetString("c_zone") + " ";
                // The zone is shown as the group's name from AppUtils.GetGroupAddr followed
                // directly by the element number.
                sMsg = sMsg + AppUtils.GetGroupAddr(groupAddr) + Convert.ToString(elementAddr);
                sMsg = sMsg + " " + ResourceHelper.GetString("error_mixed_devices");

                MessageBox.Show(sMsg,
                 ResourceHelper.GetCaption(),
                 MessageBoxButtons.OK,
                 MessageBoxIcon.Warning);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Merges imported objects into the current lists. CLonDevice entries are added once per neuron
    /// ID. Label nodes are added once per key, and a System node sets the root label. File objects,
    /// except gateway slaves, become a new CLonDevice with one owned device when their neuron ID is
    /// not known yet.
    /// </summary>
    private void FillArrays(ArrayList fileObjectList)
    {
        CSiennaFileObject fileObject;

        CSiennaDevice siennaDevice;
        CSiennaNode sNode;
        CLonDevice ldev;
        CSiennaNode tmpCSiennaNode;

        string nodeType;
        int domainCount, groupCount, devgroupCount;
        int i, c;
        bool itemFound;
        int  deviceType;
        bool isMasterDevice;
        int serialCode, rfCode;
        object fileObj;
        
        i = 0;
        if (fileObjectList.Count > 0)
        {
            do
            {
                fileObj = fileObjectList[i];
                string fileObjType = fileObj.GetType().Name;

                if (fileObjType.Equals("CLonDevice"))
                {
                    ldev = (CLonDevice)fileObj;

                    itemFound = false;
                    c = 0;
                    if (m_lonInterface.m_lonDevices.Count > 0)
                    {
                        do
                        {
                            CLonDevice lonDev = (CLonDevice)m_lonInterface.m_lonDevices[c];
                            nid_structs dev_nid = ldev.nid;
                            if (lonDev.nid.Equals(dev_nid))
                            {
                                itemFound = true;
                            }                        
                            c++;
                        }
                        while (c < m_lonInterface.m_lonDevices.Count && !itemFound);
                    }

                    // A device already known by neuron ID keeps its current object, and the file's
                    // copy is dropped.
                    if (!itemFound)
                    {
                        m_lonInterface.m_lonDevices.Add(ldev);
                    }
                }
                else if (fileObjType.Equals("CSiennaNode"))
                {
                    sNode = (CSiennaNode)fileObj;
                    nodeType = sNode.m_nodeType;
                    if (nodeType.Equals("System"))
                    {
                        m_rootNodeLabel = sNode.nodeLabel;
                    }
                    else if (nodeType.Equals("Domain"))
                    {
                        itemFound = false;
                        domainCount = 0;
                        if (m_domainNameArray.Count > 0)
                        {
                            do
                            {
                                tmpCSiennaNode = (CSiennaNode)m_domainNameArray[domainCount];

                                byte dom = tmpCSiennaNode.domain_id_low;
                                if (dom.Equals(sNode.domain_id_low))
                                {
                                    byte rand = tmpCSiennaNode.nv_selector_lo;
                                    if (rand.Equals(sNode.nv_selector_lo))
                                    {
                                        byte domhig = tmpCSiennaNode.nv_selector_hi;
                                        if (domhig.Equals(sNode.nv_selector_hi))
                                        {
                                            itemFound = true;
                                        }
                                    }
                                }                            
                                domainCount++;
                            }
                            while (domainCount < m_domainNameArray.Count && !itemFound);
                        }

                        // An existing label node with the same key is not updated from the file,
                        // unlike UpdateNameArrays.
                        if (!itemFound)
                        {
                            m_domainNameArray.Add(sNode);
                        }
                    }
                    else if (nodeType.Equals("Group"))
                    {
                        itemFound = false;
                        groupCount = 0;
                        if (m_groupNameArray.Count > 0)
                        {
                            do
                            {
                                tmpCSiennaNode = (CSiennaNode)m_groupNameArray[groupCount];

                                byte dom = tmpCSiennaNode.domain_id_low;
                                if (dom.Equals(sNode.domain_id_low))
                                {
                                    byte rand = tmpCSiennaNode.nv_selector_lo;
                                    if (rand.Equals(sNode.nv_selector_lo))
                                    {
                                        byte domhig = tmpCSiennaNode.nv_selector_hi;
                                        if (domhig.Equals(sNode.nv_selector_hi))
                                        {
                                            byte grpadr = tmpCSiennaNode.group_addr;
                                            if (grpadr.Equals(sNode.group_addr))
                                            {
                                                itemFound = true;
                                            }
                                        }
                                    }
                                }                          
                                groupCount++;
                            }
                            while (groupCount < m_groupNameArray.Count && !itemFound);
                        }

                        if (!itemFound)
                        {
                            m_groupNameArray.Add(sNode);
                        }
                    }
                    else if (nodeType.Equals("DevGroup"))
                    {           
                        itemFound = false;
                        devgroupCount = 0;
                        if (m_devgroupNameArray.Count > 0)
                        {
                            do
                            {
                                tmpCSiennaNode = (CSiennaNode)m_devgroupNameArray[devgroupCount];

                                byte dom = tmpCSiennaNode.domain_id_low;
                                if (dom.Equals(sNode.domain_id_low))
                                {
                                    byte rand = tmpCSiennaNode.nv_selector_lo;
                                    if (rand.Equals(sNode.nv_selector_lo))
                                    {
                                        byte domhig = tmpCSiennaNode.nv_selector_hi;
                                        if (domhig.Equals(sNode.nv_selector_hi))
                                        {
                                            byte grpadr = tmpCSiennaNode.group_addr;
                                            if (grpadr.Equals(sNode.group_addr))
                                            {
                                                byte ele_addr = tmpCSiennaNode.element_addr;
                                                if (ele_addr.Equals(sNode.element_addr))
                                                {
                                                    itemFound = true;
                                                }
                                            }
                                        }
                                    }
                                }
                                devgroupCount++;
                            }
                            while (devgroupCount < m_devgroupNameArray.Count && !itemFound);
                        }

                        if (!itemFound)
                        {
                            m_devgroupNameArray.Add(sNode);
                        }
                    }
                }
                else if (fileObjType.Equals("CSiennaFileObject"))
                {
                    fileObject = (CSiennaFileObject)fileObj;
                    itemFound = false;

                    isMasterDevice = fileObject.m_masterDev;
                    deviceType = fileObject.m_deviceType;

                    c = 0;
                    rfCode = SiennaDeviceUtils.GetRFDevType();
                    serialCode = SiennaDeviceUtils.GetSerialDevType();

                    // gateway slave devices are skipped
                    if (((deviceType != rfCode) && (deviceType != serialCode)) || isMasterDevice)
                    {
                        // Only RF and serial entries that are not masters are skipped; every other
                        // file object reaches this check.
                        if (m_lonInterface.m_lonDevices.Count > 0)
                        {
                            do
                            {
                                CLonDevice lonDev = (CLonDevice)m_lonInterface.m_lonDevices[c];
                                nid_structs dev_nid = fileObject.m_nid;
                                if (lonDev.nid.Equals(dev_nid)==true)
                                {
                                    itemFound = true;
                                }
                                c++;
                            }
                            while (c < m_lonInterface.m_lonDevices.Count && !itemFound);
                        }

                        if (!itemFound)
                        {
                            // add LON device
                            ldev = new CLonDevice();
                            // The new device object is created with the file's neuron ID and group
                            // address.
                            ldev.nid = fileObject.m_nid;
                            ldev.group_id = fileObject.m_group_addr;
                            m_lonInterface.m_lonDevices.Add(ldev);

                            // add Sienna device
                            siennaDevice = new CSiennaDevice();
                            siennaDevice.nid = fileObject.m_nid;
                            siennaDevice.base_type = fileObject.m_base_type;
                            siennaDevice.domain_id_low = fileObject.m_domain_id_low;
                            siennaDevice.nv_selector_hi = fileObject.m_nv_selector_hi;
                            siennaDevice.nv_selector_lo = fileObject.m_nv_selector_lo;
                            // Converts the stored element address back using the instance id:
                            // element 5 with instance 3 gives 3. A negative result wraps in the
                            // byte cast.
                            siennaDevice.element_addr = (byte) (fileObject.m_element_addr - fileObject.m_instance_id + 1);
 
                            siennaDevice.group_addr = fileObject.m_group_addr;
                            siennaDevice.device_state = fileObject.m_device_state;
                            siennaDevice.hw_ver = fileObject.m_hw_ver;
                            siennaDevice.online = fileObject.m_online;
                            siennaDevice.configured = fileObject.m_configured;
                            siennaDevice.sw_switch = fileObject.m_sw_switch;
                            siennaDevice.sw_type = fileObject.m_sw_type;
                            siennaDevice.sw_ver = fileObject.m_sw_ver;
                            siennaDevice.device_state2 = fileObject.m_device_state2;
                            siennaDevice.device_state1 = fileObject.m_device_state1;
                            siennaDevice.device_state3 = fileObject.m_device_state3;

                            // The new device and its parent are linked in both directions, so
                            // GetOwner-style lookups and the owner's ownedDevices agree.
                            siennaDevice.parent = ldev;
                            ldev.ownedDevices.Add(siennaDevice);
                    
                            // PopulateDeviceArray builds m_deviceArray from this list after
                            // FillArrays has finished.
                            m_lonInterface.m_siennaDevices.Add(siennaDevice);
                        }
                    }
                }

                i++;
            }
            while (i < fileObjectList.Count);
        }
    }

    /// <summary>
    /// Mirrors a dimmer level on the dimmers of the sender's group and domain, for the same element
    /// address or every element when it is 0. The brightness is set, then ON or OFF is applied
    /// depending on the resulting brightness, then NOOP.
    /// </summary>
    private void UpdateDimmers(CSiennaDevice siennaDevice, byte dimPower)
    {
        CSiennaAMDR dimr;
        CSiennaAMDRU dimru;
        CSiennaAMD10V dim10v;
        CSiennaAMD10VN dimn;
        CSiennaAMD dimv;
        CSiennaAMDN dimN;
        CSiennaAMDU dimu;

        int deviceCount, i;
        object dim;
        string type;

        int sDom_lo, sGrp_addr, sEle_addr, sRand, sDom_hi;

        sDom_lo = siennaDevice.domain_id_low;
        sGrp_addr = (byte)siennaDevice.group_addr;
        sEle_addr = (byte)siennaDevice.element_addr;
        sRand = (byte)siennaDevice.nv_selector_lo;
        sDom_hi = (byte)siennaDevice.nv_selector_hi;

        ArrayList allDevices;
        allDevices = GetAllDevices();
        deviceCount = allDevices.Count;

        i = 0;
        if (deviceCount > 0)
        {
        do
        {
            dim = allDevices[i];
            type = dim.GetType().Name;
            if (type.Equals("CSiennaAMDR"))
            {
                dimr = (CSiennaAMDR)dim;
                if ((sGrp_addr == dimr.group_addr) && (sDom_lo == dimr.domain_id_low) && (sRand == dimr.nv_selector_lo) && (sDom_hi == dimr.nv_selector_hi))
                {
                    if ((sEle_addr == dimr.element_addr) || (sEle_addr == 0x00))
                    {
                        dimr.SetBrightness(dimPower);
                        // The ON or OFF choice reads brightness after SetBrightness, so it follows
                        // the stored value rather than the dimPower argument.
                        if (dimr.brightness > 0x00)
                        {
                            dimr.UpdateState((byte)SiennaDeviceUtils.GetCmdValue("ON"));
                        }
                        else
                        {
                            dimr.UpdateState((byte)SiennaDeviceUtils.GetCmdValue("OFF"));
                        }
                        dimr.UpdateState((byte)SiennaDeviceUtils.GetCmdValue("NOOP"));
                    }
                }
            }
            else if (type.Equals("CSiennaAMDU"))
            {
                dimu = (CSiennaAMDU)dim;
                if ((sGrp_addr == dimu.group_addr) && (sDom_lo == dimu.domain_id_low) && (sRand == dimu.nv_selector_lo) && (sDom_hi == dimu.nv_selector_hi))
                {
                    if ((sEle_addr == dimu.element_addr) || (sEle_addr == 0x00))
                    {
                        dimu.SetBrightness(dimPower);
                        if (dimu.brightness > 0x00)
                        {
                            dimu.UpdateState((byte)SiennaDeviceUtils.GetCmdValue("ON"));
                        }
                        else
                        {
                            dimu.UpdateState((byte)SiennaDeviceUtils.GetCmdValue("OFF"));
                        }
                        dimu.UpdateState((byte)SiennaDeviceUtils.GetCmdValue("NOOP"));
                    }
                }
            }
            else if (type.Equals("CSiennaAMD"))
            {
                dimv = (CSiennaAMD)dim;
                if ((sGrp_addr == dimv.group_addr) && (sDom_lo == dimv.domain_id_low) && (sRand == dimv.nv_selector_lo) && (sDom_hi == dimv.nv_selector_hi))
                {
                    if ((sEle_addr == dimv.element_addr) || (sEle_addr == 0x00))
                    {
                        dimv.SetBrightness(dimPower);
                        if (dimv.brightness > 0x00)
                        {
                            dimv.UpdateState((byte)SiennaDeviceUtils.GetCmdValue("ON"));
                        }
                        else
                        {
                            dimv.UpdateState((byte)SiennaDeviceUtils.GetCmdValue("OFF"));
                        }
                        dimv.UpdateState((byte)SiennaDeviceUtils.GetCmdValue("NOOP"));
                    }
                }
            }
            else if (type.Equals("CSiennaAMDN"))
            {
                dimN = (CSiennaAMDN)dim;
                if ((sGrp_addr == dimN.group_addr) && (sDom_lo == dimN.domain_id_low) && (sRand == dimN.nv_selector_lo) && (sDom_hi == dimN.nv_selector_hi))
                {
                    if ((sEle_addr == dimN.element_addr) || (sEle_addr == 0x00))
                    {
                        dimN.SetBrightness(dimPower);
                        if (dimN.brightness > 0x00)
                        {
                            dimN.UpdateState((byte)SiennaDeviceUtils.GetCmdValue("ON"));
                        }
                        else
                        {
                            dimN.UpdateState((byte)SiennaDeviceUtils.GetCmdValue("OFF"));
                        }
                        dimN.UpdateState((byte)SiennaDeviceUtils.GetCmdValue("NOOP"));
                    }
                }
            }
            else if (type.Equals("CSiennaAMD10V"))
            {
                dim10v = (CSiennaAMD10V)dim;
                if ((sGrp_addr == dim10v.group_addr) && (sDom_lo == dim10v.domain_id_low) && (sRand == dim10v.nv_selector_lo) && (sDom_hi == dim10v.nv_selector_hi))
                {
                    if ((sEle_addr == dim10v.element_addr) || (sEle_addr == 0x00))
                    {
                        dim10v.SetBrightness(dimPower);
                        if (dim10v.brightness > 0x00)
                        {
                            dim10v.UpdateState((byte)SiennaDeviceUtils.GetCmdValue("ON"));
                        }
                        else
                        {
                            dim10v.UpdateState((byte)SiennaDeviceUtils.GetCmdValue("OFF"));
                        }
                        dim10v.UpdateState((byte)SiennaDeviceUtils.GetCmdValue("NOOP"));
                    }
                }
            }
            else if (type.Equals("CSiennaAMD10VN"))
            {
                dimn = (CSiennaAMD10VN)dim;
                if ((sGrp_addr == dimn.group_addr) && (sDom_lo == dimn.domain_id_low) && (sRand == dimn.nv_selector_lo) && (sDom_hi == dimn.nv_selector_hi))
                {
                    if ((sEle_addr == dimn.element_addr) || (sEle_addr == 0x00))
                    {
                        dimn.SetBrightness(dimPower);
                        if (dimn.brightness > 0x00)
                        {
                            dimn.UpdateState((byte)SiennaDeviceUtils.GetCmdValue("ON"));
                        }
                        else
                        {
                            dimn.UpdateState((byte)SiennaDeviceUtils.GetCmdValue("OFF"));
                        }
                        dimn.UpdateState((byte)SiennaDeviceUtils.GetCmdValue("NOOP"));
                    }
                }
            }
            else if (type.Equals("CSiennaAMDRU"))
            {
                dimru = (CSiennaAMDRU)dim;
                if ((sGrp_addr == dimru.group_addr) && (sDom_lo == dimru.domain_id_low) && (sRand == dimru.nv_selector_lo) && (sDom_hi == dimru.nv_selector_hi))
                {
                    if ((sEle_addr == dimru.element_addr) || (sEle_addr == 0x00))
                    {
                        dimru.SetBrightness(dimPower);
                        if (dimru.brightness > 0x00)
                        {
                            dimru.UpdateState((byte)SiennaDeviceUtils.GetCmdValue("ON"));
                        }
                        else
                        {
                            dimru.UpdateState((byte)SiennaDeviceUtils.GetCmdValue("OFF"));
                        }
                        dimru.UpdateState((byte)SiennaDeviceUtils.GetCmdValue("NOOP"));
                    }
                }
            }
            i++;
        }
        while (i < deviceCount);
        }
    }

    /// <summary>
    /// Mirrors a set temperature on thermostats in the sender's group and domain, for the same
    /// element address or every element when it is 0. SMTMP stores the value in device_state2, and
    /// SMTMPN stores it as setPoint and clears blocked_state.
    /// </summary>
    private void UpdateThermostats(CSiennaDevice siennaDevice, int tempValue)
    {
        CSiennaSMTMPN smtpn;
        CSiennaSMTMP smtp;
        int obj;
        object sm;
        ArrayList allDevices;
        string type;

        int sDom_lo = siennaDevice.domain_id_low;
        int sGrp_addr = siennaDevice.group_addr;
        int sEle_addr = siennaDevice.element_addr;
        int sRand = siennaDevice.nv_selector_lo;
        int sDom_hi = siennaDevice.nv_selector_hi;
        byte sw_type = siennaDevice.sw_type;

        allDevices = GetAllDevices();
        obj = allDevices.Count;

        int i = 0;
        if (obj > 0)
        {
        do
        {
            sm = allDevices[i];
            type = sm.GetType().Name;
            if (type.Equals("CSiennaSMTMP"))
            {
                smtp = (CSiennaSMTMP)sm;
                if ((sGrp_addr == smtp.group_addr) && (sDom_lo == smtp.domain_id_low) && (sRand == smtp.nv_selector_lo) && (sDom_hi == smtp.nv_selector_hi))
                {
                    if ((sEle_addr == smtp.element_addr) || (sEle_addr == 0))
                {
                        smtp.device_state2 = (byte)tempValue;
                }
            }
            }
            else if (type.Equals("CSiennaSMTMPN"))
            {
                smtpn = (CSiennaSMTMPN)sm;
                if ((sGrp_addr == smtpn.group_addr) && (sDom_lo == smtpn.domain_id_low) && (sRand == smtpn.nv_selector_lo) && (sDom_hi == smtpn.nv_selector_hi))
                {
                    if ((sEle_addr == smtpn.element_addr) || (sEle_addr == 0x00))
                {
                        // The double cast keeps only the low byte, so -1 becomes 255 and 300
                        // becomes 44.
                        smtpn.setPoint = (int)(byte)tempValue;
                    smtpn.blocked_state = 0x00;
                }
            }
            }
            i++;
        }
        while (i < obj);
        }
    }

    /// <summary>
    /// Mirrors a shade position on AM2POS and AM2POSN devices in the sender's group and domain, for
    /// the same element address or every element when it is 0. The value is scaled by
    /// GetMotorPosScaleFactor and cast to byte, as in SetShadePosition, and AM2POSN also loses its
    /// blocked flag.
    /// </summary>
    private void UpdateShadePositions(CSiennaDevice siennaDevice, int posValue)
    {
        CSiennaAM2POSN am2posn;
        CSiennaAM2POS am2pos;
        int obj;
        object sm;
        ArrayList allDevices;
        string type;

        int sDom_lo = siennaDevice.domain_id_low;
        int sGrp_addr = siennaDevice.group_addr;
        int sEle_addr = siennaDevice.element_addr;
        int sRand = siennaDevice.nv_selector_lo;
        int sDom_hi = siennaDevice.nv_selector_hi;

        allDevices = GetAllDevices();
        obj = allDevices.Count;

        int i = 0;
        if (obj > 0)
        {
        do
        {
            sm = allDevices[i];
            type = sm.GetType().Name;
            if (type.Equals("CSiennaAM2POS"))
            {
                am2pos = (CSiennaAM2POS)sm;
                if ((sGrp_addr == am2pos.group_addr) && (sDom_lo == am2pos.domain_id_low) && (sRand == am2pos.nv_selector_lo) && (sDom_hi == am2pos.nv_selector_hi))
                {
                    if ((sEle_addr == am2pos.element_addr) || (sEle_addr == 0x00))
                    {
                        byte posValue2 = (byte)(SiennaDeviceUtils.GetMotorPosScaleFactor() * posValue);
                        am2pos.device_state1 = posValue2;
                    }             
                }
            }
            else if (type.Equals("CSiennaAM2POSN"))
            {
                am2posn = (CSiennaAM2POSN)sm;
                if ((sGrp_addr == am2posn.group_addr) && (sDom_lo == am2posn.domain_id_low) && (sRand == am2posn.nv_selector_lo) && (sDom_hi == am2posn.nv_selector_hi))
                {
                    if ((sEle_addr == am2posn.element_addr) || (sEle_addr == 0x00))
                    {
                        byte scaledPosValue = (byte)(SiennaDeviceUtils.GetMotorPosScaleFactor() * posValue);
                        am2posn.device_state1 = scaledPosValue;
                        am2posn.pos_blocked = false;
                    }
                }
            }
            i++;
        }
        while (i < obj);
        }
    }

    // Callback invoked by timer
    private void DispatchStateChangeCmd(Object obj)
    {
        // Runs on a thread-pool thread every 10 s. The first pass adds 10 to each listed AM2 still
        // below 120, so a device reaches 120 after twelve ticks, about two minutes after its last
        // movement command. Each round of the second pass removes one device that reached 120 and
        // asks Form1 to apply a STOP update for it.
        CSiennaAM2 am2;
        int stateArrayLength;
        int i;
        bool isTimerActive;
        nv_update_struct nvData;
        CSiennaAM2 am2Device;

        CSiennaAM2 activeDevice = null;

        // One structure is reused for every stopped device, and its address fields are overwritten
        // before each call to the form.
        nvData = new nv_update_struct();
        nvData.selector_lo = 0;
        nvData.selector_hi = 0;
        nvData.addr_g = 0;
        nvData.addr_e = 0;
        nvData.payload = 0;
        nvData.event_id = 0;

        i = 0;
        // The lock covers the whole first pass because UpdateActuators may add or remove entries
        // from another thread at the same time.
        lock (m_stateChangeArray)
        if (m_stateChangeArray.Count > 0)
        {
            do
            {
                am2 = ((CSiennaAM2)m_stateChangeArray[i]);
                // check elapsed time if state change is within timeout limit (2 mins)
                if (am2.elapsedTime < 120)
                {
                    // update elapsed time
                    ((CSiennaAM2)m_stateChangeArray[i]).elapsedTime += 10;
                }
                i++;
            }
            while (i < m_stateChangeArray.Count);
        }


        // Counts rounds; the loop goes on while the count is below the current Count, which
        // shrinks as devices are removed.
        stateArrayLength = 0;
        if (m_stateChangeArray.Count > 0)
        {
            do
            {
                i = 0;
                isTimerActive = false;
                // Each round takes the lock anew, finds the first expired device, resets its timer
                // and removes it from the list.
                lock (m_stateChangeArray)
                {
                while ((i < m_stateChangeArray.Count) && (isTimerActive == false))
                {
                    am2Device = ((CSiennaAM2)m_stateChangeArray[i]);
                    if (am2Device.elapsedTime >= 120)
                    {
                        // send stop command to CSiennaAM2 device
                        am2Device.elapsedTime = 0;
                        isTimerActive = true;
                        activeDevice = am2Device;

                        nvData.selector_lo = am2Device.nv_selector_lo;
                        nvData.selector_hi = am2Device.nv_selector_hi;
                        nvData.addr_g = am2Device.group_addr;
                        nvData.addr_e = am2Device.element_addr;
                        nvData.cmd = (byte)SiennaDeviceUtils.GetCmdValue("STOP");
                        nvData.event_id = 0;
                        nvData.payload = 0;
                    }
                    i++;
                }

                if(isTimerActive == true)
                {
                    m_stateChangeArray.Remove(activeDevice);
                }
                }

                // The form call is made after the lock has been released, using the copied address
                // fields.
                if (isTimerActive == true)
                {
                    ((Sienna.Form1)Application.OpenForms["Form1"]).RefreshDisplayMethod(nvData, true);
                }

                stateArrayLength++;
            }
            while (stateArrayLength < m_stateChangeArray.Count);
        }
    }

    // Sends command in separate thread
    private void bcgWorkerSendNIDMsg_DoWork(object sender, DoWorkEventArgs e)
    {
        // Runs on the worker thread. The command byte chosen by the queueing method decides the
        // calls: 0x29 resets, 0x31 writes rotary switches, 0x34 writes the sliding switch and 0x3D
        // writes flagged dimmer settings. Each path ends with RefreshDevice, which reports
        // progress through this worker, except a rotary write to an RFE. Any other command value
        // does nothing.
        CSiennaDevice device;
        byte switchPosition;
        byte grpAddr;
        byte elmAddr;
        BackgroundWorker worker;
        string deviceType;
        byte cmd;

        send_msg_struct send = (send_msg_struct)e.Argument;
        device = send.device;
        switchPosition = send.swPos;
        grpAddr = send.gAddr;
        // timerValue carries the packed dimmer limits from SetDimmerParameters, which the 0x3D
        // branch sends.
        elmAddr = send.timerValue;
        worker = (BackgroundWorker)sender;
        deviceType = device.GetType().Name;

        cmd = send.cmd;

        switch (cmd)
        {
            case 0x29:  // hard reset
                m_lonInterface.HardResetDevice(device);

                // wait for some time, the hardware response is slow in case of previously configured domain
                if (deviceType.Equals("CSiennaSMTMP") || deviceType.Equals("CSiennaSMTMPN"))
                {
                    // for temperature sensor only
                    Thread.Sleep(100);
                }
                // The refresh runs twice, each time a full RefreshDevice with its own waits.
                RefreshDevice(worker, device);

                // refresh again
                RefreshDevice(worker, device);
                break;

                // Set rotary switch
            case 0x31:
                m_lonInterface.SetRotarySwitches(device, grpAddr, send.eAddr);
                // An RFE is not refreshed after a rotary write.
                if (!deviceType.Equals("CSiennaRFE"))
                {
                    RefreshDevice(worker, device);
                }
                break;

                // SetSlidingSwitch command 
            case 0x34:
                m_lonInterface.SetSlidingSwitch(device, switchPosition);
                RefreshDevice(worker, device);
                break;

                // Set all dimmer parameter
            case 0x3D:   
                // The three flags come from SetDimmerParameters; only the setting groups that
                // changed are sent.
                if (send.setdimmerparameters == 0x01)
                {
                    m_lonInterface.SetSlidingSwitch(device, switchPosition);              
                }
                if (send.setdimmerspeed == 0x01)
                {
                    // The speed byte is sent with 0x80 as second value and the limits byte below
                    // with 0x81.
                    m_lonInterface.SetRotarySwitches(device, grpAddr, 0x80);
                }
                if (send.setdimlimits == 0x01)
                {
                    m_lonInterface.SetRotarySwitches(device, elmAddr, 0x81);
                }
                // Runs even when none of the flags was set.
                RefreshDevice(worker, device);
                break;
        }
    }

    private void bcgWorkerSendNIDMsg_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        // If DoWork threw, e.Error holds the exception and the display is not updated. The
        // exception is not shown anywhere in this method.
        if ((e.Error == null) && (!e.Cancelled))
        {
            ((Sienna.Form1)Application.OpenForms["Form1"]).UpdateDisplayMethod();
        }
    }
}
