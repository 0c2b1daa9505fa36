/*
 * Drives a device network through an LDV interface object. It opens and closes the connection,
 * discovers devices by their six-field ID into m_lonDevices, and polls those devices to build or
 * refresh CSiennaDevice objects in m_siennaDevices. It also sends commands and network-variable
 * updates to the devices. Nearly every per-device method follows one path: cast the device to
 * CLonDevice to read its nid, convert that nid_structs value to the nid_struct form the LDV calls
 * take, make the call, then report it to CSiennaEventHandler. Progress text goes to CDisplayUtil's
 * status panel, or to a BackgroundWorker during discovery.
 */
using System;

public class LonInterface
{
    /// <summary>
    /// Filled only by the PollLonDevice overloads, which add one CSiennaDevice per responding
    /// device that has no owned device yet.
    /// </summary>
    public System.Collections.ArrayList m_siennaDevices;
    /// <summary>
    /// Filled by GetLonDevices, AddLonDevices and AddNewLonDevice, each of which skips IDs already
    /// present in the list.
    /// </summary>
    public System.Collections.ArrayList m_lonDevices;
    public SIClassLibrary.LDVInterface m_ldvInterface;

    /// <summary>
    /// Takes its LDV object from LDVInterface.GetInstance and sets that object's log stream and a
    /// German ("de") UI culture before any connection is opened.
    /// </summary>
    public LonInterface(System.IO.StreamWriter logStream)
    {
        m_lonDevices = new System.Collections.ArrayList();
        m_siennaDevices = new System.Collections.ArrayList();
        m_ldvInterface = SIClassLibrary.LDVInterface.GetInstance();
        m_ldvInterface.logStream = logStream;
        m_ldvInterface.UILanguage = new System.Globalization.CultureInfo("de", false);
    }

    //public methods
    public void CloseConnection()
    {
        CDisplayUtil.UpdateStatusPanel(ResourceHelper.GetString("status_disconnecting"));
        m_ldvInterface.CloseConnection(); 

    }

    /// <summary>
    /// Passes the LDV result straight back, showing a connected or not-connected status first.
    /// </summary>
    public bool OpenConnection(string networkInterface)
    {
        bool result;
        CDisplayUtil.UpdateStatusPanel(ResourceHelper.GetString("status_connecting"));
        result = m_ldvInterface.OpenConnection(networkInterface);
        if (result) CDisplayUtil.UpdateStatusPanel(ResourceHelper.GetString("status_connected"));
        else CDisplayUtil.UpdateStatusPanel(ResourceHelper.GetString("status_notConnected"));
        return result;
    }

    /// <summary>
    /// The query result only reaches the status panel; callers get no return value.
    /// </summary>
    public void QueryDomain()
    {
        CDisplayUtil.UpdateStatusPanel(" Querying domain....");
        if (m_ldvInterface.QueryDomain())
            CDisplayUtil.UpdateStatusPanel(ResourceHelper.GetString("status_query_Ok"));
        else
            CDisplayUtil.UpdateStatusPanel(ResourceHelper.GetString("status_query_nOk"));
    }

    public bool ActivateDomain(byte domainId)
    {
        return m_ldvInterface.ActivateDomain(domainId);
    }

    public void DeactivateDomain()
    {
        m_ldvInterface.DeactivateDomain();
    }

    /// <summary>
    /// Forwards the index, group address and type with the fixed trailing arguments 5 and 6, and
    /// returns the LDV result unchanged.
    /// </summary>
    public bool SetAddress(byte idx, byte grpAddr, byte type)
    {
        return m_ldvInterface.SetGroupAddress(idx, grpAddr, type, 5, 6);
    }

	/// <summary>
	/// Sends an update with explicitly given addressing, without checking whether any device is
	/// online or configured.
	/// </summary>
	public bool SendNvUpdate(byte cmnd, byte eventId, byte payload, byte domainId, byte gAddr, byte eAddr, byte nvSelectorLo, byte nvSelectorHi )
	{
        
        bool result;
        
        exp_msg_struct msgStruct;
        nv_update_struct nvUpdateStruct;

        // The nid, pid and message structs stay default-constructed; only the NV update struct is
        // filled before the event handler is told.
        pid_struct pidStruct = new pid_struct();
        nid_struct        nidStruct = new nid_struct();

        msgStruct = new exp_msg_struct();
        nvUpdateStruct = new nv_update_struct();

        // A payload of 0 means "use the command's default", so the value comes from GetCmdPayload
        // and is also what gets reported.
        if (payload == Convert.ToByte(0))
        {
            payload = (byte)WelsaTro.SiennaDeviceUtils.GetCmdPayload(cmnd);
        }

		// The event handler is notified after this call whether UpdateNV succeeded or not.
		result = m_ldvInterface.UpdateNV(cmnd,eventId,payload,domainId,gAddr,eAddr,nvSelectorLo,nvSelectorHi);

		//construct a nv_update_struct to represent the NV we just sent
        nvUpdateStruct.selector_lo = nvSelectorLo;
		nvUpdateStruct.selector_hi = nvSelectorHi;
		nvUpdateStruct.addr_g = gAddr;
		nvUpdateStruct.addr_e = eAddr;
		nvUpdateStruct.cmd = cmnd;
		nvUpdateStruct.event_id = eventId;
		nvUpdateStruct.payload = payload;
		//notify the event handler that we sent an NV Update

        CSiennaEventHandler.NvUpdateSent(nidStruct, pidStruct, nvUpdateStruct, msgStruct);   

        return result;
    }

    /// <summary>
    /// Sends an update addressed with the domain, group, element and selector values stored on the
    /// device from its last poll.
    /// </summary>
    public bool SendNvUpdate(WelsaTro.CSiennaDevice selectedDevice, byte cmnd, byte eventId, byte payload)
    {
        byte domainID;
        byte gAddr;
        byte eAddr;
        byte selLo;
        byte selHi;
        bool UpdateSucc = false;

        // Nothing is sent or reported unless the device is marked online and has a non-zero domain
        // ID; otherwise the method returns false.
        if (selectedDevice.online == true && selectedDevice.domain_id_low != 0)
        {
            domainID = selectedDevice.domain_id_low;
            gAddr = selectedDevice.group_addr;
            eAddr = selectedDevice.element_addr;
            selLo = selectedDevice.nv_selector_lo;
            selHi = selectedDevice.nv_selector_hi;
            if (payload == Convert.ToByte(0))
            {
                payload = (byte)WelsaTro.SiennaDeviceUtils.GetCmdPayload(cmnd);
            }
            // As in the other overload, a zero payload was swapped for GetCmdPayload's value
            // before this send.
            UpdateSucc = m_ldvInterface.UpdateNV(cmnd, eventId, payload, domainID, gAddr, eAddr, selLo, selHi);


            exp_msg_struct msgStruct;
            nv_update_struct nvUpdateStruct;

            pid_struct pidStruct = new pid_struct();
            nid_struct nidStruct = new nid_struct();

            msgStruct = new exp_msg_struct();
            nvUpdateStruct = new nv_update_struct();

            //construct a nv_update_struct to represent the NV we just sent
            nvUpdateStruct.selector_lo = selLo;
            nvUpdateStruct.selector_hi = selHi;
            nvUpdateStruct.addr_g = gAddr;
            nvUpdateStruct.addr_e = eAddr;
            nvUpdateStruct.cmd = cmnd;
            nvUpdateStruct.event_id = eventId;
            nvUpdateStruct.payload = payload;
            //notify the event handler that we sent an NV Update

            CSiennaEventHandler.NvUpdateSent(nidStruct, pidStruct, nvUpdateStruct, msgStruct);   
        }

        return UpdateSucc;
    }

    /// <summary>
    /// Sends a hard reset, then reports it to CSiennaEventHandler with message code 41 and empty
    /// pid and NV structs.
    /// </summary>
    public void HardResetDevice(WelsaTro.CSiennaDevice selectedDevice)
    {
        pid_struct pidStruct = new pid_struct();
        nv_update_struct nvStruct = new nv_update_struct();
        exp_msg_struct msgStruct = new exp_msg_struct();

        // The device's nid is stored as nid_structs on CLonDevice, so a CSiennaDevice must also be
        // a CLonDevice for this cast to succeed.
        nid_structs nid_s = ((WelsaTro.CLonDevice)selectedDevice).nid;
        nid_struct nid = ConvertNid(nid_s);

        m_ldvInterface.HardResetDevice(nid);

        msgStruct.msgCode = 41;    /* hard reset */
        
        // The nid is read and converted again for the notification, giving the handler a
        // nid_struct holding the same six values.
        nid_s = ((WelsaTro.CLonDevice)selectedDevice).nid;
        CSiennaEventHandler.CommandSent(ConvertNid(nid_s), pidStruct, nvStruct, msgStruct);
    }
    /// <summary>
    /// Requests channel data for the given channel code and reports it with message code 53.
    /// </summary>
    public void GetChannelData(WelsaTro.CSiennaDevice selectedDevice, byte chCode)
    {
        pid_struct pidStruct = new pid_struct();
        nv_update_struct nvStruct = new nv_update_struct();
        exp_msg_struct msgStruct = new exp_msg_struct();

        nid_structs nid_s = ((WelsaTro.CLonDevice)selectedDevice).nid;
        nid_struct nid = ConvertNid(nid_s);

        m_ldvInterface.GetChannelData(nid, chCode);

        msgStruct.msgCode = 53;    /* get rf data */
        nid_s = ((WelsaTro.CLonDevice)selectedDevice).nid;
        CSiennaEventHandler.CommandSent(ConvertNid(nid_s), pidStruct, nvStruct, msgStruct);
    }
    /// <summary>
    /// Requests the device's threshold and reports it with message code 52.
    /// </summary>
    public void GetThreshold(WelsaTro.CSiennaDevice selectedDevice)
    {
        pid_struct pidStruct = new pid_struct();
        nv_update_struct nvStruct = new nv_update_struct();
        exp_msg_struct msgStruct = new exp_msg_struct();

        nid_structs nid_s = ((WelsaTro.CLonDevice)selectedDevice).nid;
        nid_struct nid = ConvertNid(nid_s);

        m_ldvInterface.GetThreshold(nid);

        msgStruct.msgCode = 52;	/* get threshold */
        nid_s = ((WelsaTro.CLonDevice)selectedDevice).nid;
        CSiennaEventHandler.CommandSent(ConvertNid(nid_s), pidStruct, nvStruct, msgStruct);
    }
    /// <summary>
    /// Sends a hello message and reports it with message code 48.
    /// </summary>
    public void SendHelloMessage(WelsaTro.CSiennaDevice selectedDevice)
    {
        
        pid_struct pidStruct = new pid_struct();
        nv_update_struct nvStruct = new nv_update_struct();
        exp_msg_struct msgStruct = new exp_msg_struct();

        nid_structs nid_s = ((WelsaTro.CLonDevice)selectedDevice).nid;
        nid_struct nid = ConvertNid(nid_s);

        m_ldvInterface.SendHelloMessage(nid);

        msgStruct.msgCode = 48;	/* status */
        nid_s = ((WelsaTro.CLonDevice)selectedDevice).nid;
        CSiennaEventHandler.CommandSent(ConvertNid(nid_s), pidStruct, nvStruct, msgStruct);
    }

    /// <summary>
    /// Sets the group and element values and reports them with message code 49.
    /// </summary>
    public void SetRotarySwitches(WelsaTro.CSiennaDevice selectedDevice, byte gAddr, byte eAddr)
    {

        pid_struct pidStruct = new pid_struct();
        nv_update_struct nvStruct = new nv_update_struct();
        exp_msg_struct msgStruct = new exp_msg_struct();

        nid_structs nid_s = ((WelsaTro.CLonDevice)selectedDevice).nid;
        nid_struct nid = ConvertNid(nid_s);

        m_ldvInterface.SetRotarySwitches(nid, gAddr, eAddr);

        msgStruct.msgCode = 49;	/* set r */
        nid_s = ((WelsaTro.CLonDevice)selectedDevice).nid;
        CSiennaEventHandler.CommandSent(ConvertNid(nid_s), pidStruct, nvStruct, msgStruct);
    }
    /// <summary>
    /// Passes the switch position to the LDV call and reports it with message code 52.
    /// </summary>
    public void SetSlidingSwitch(WelsaTro.CSiennaDevice selectedDevice, byte swPos)
    {

        pid_struct pidStruct = new pid_struct();
        nv_update_struct nvStruct = new nv_update_struct();
        exp_msg_struct msgStruct = new exp_msg_struct();

        nid_structs nid_s = ((WelsaTro.CLonDevice)selectedDevice).nid;
        nid_struct nid = ConvertNid(nid_s);

        m_ldvInterface.SetSlidingSwitch(nid, swPos);

        msgStruct.msgCode = 52;	/* threshold */
        nid_s = ((WelsaTro.CLonDevice)selectedDevice).nid;
        CSiennaEventHandler.CommandSent(ConvertNid(nid_s), pidStruct, nvStruct, msgStruct);
    }
    /// <summary>
    /// Forwards the high value, low value and parameter bytes unchanged, and reports them with
    /// message code 59.
    /// </summary>
    public void SetPT1000Cfg(WelsaTro.CSiennaDevice selectedDevice, byte h_value, byte l_value, byte parameter)
    {

        pid_struct pidStruct = new pid_struct();
        nv_update_struct nvStruct = new nv_update_struct();
        exp_msg_struct msgStruct = new exp_msg_struct();

        nid_structs nid_s = ((WelsaTro.CLonDevice)selectedDevice).nid;
        nid_struct nid = ConvertNid(nid_s);

        m_ldvInterface.SetPT1000Cfg(nid, h_value, l_value, parameter);

        msgStruct.msgCode = 59;	/* set_rt */
        nid_s = ((WelsaTro.CLonDevice)selectedDevice).nid;
        CSiennaEventHandler.CommandSent(ConvertNid(nid_s), pidStruct, nvStruct, msgStruct);
    }

    /// <summary>
    /// Copies the eight channel bytes one by one from rfe_channel_data into the rfChannelData type
    /// the LDV call takes, then reports with message code 60.
    /// </summary>
    public void WriteRFChannel(WelsaTro.CSiennaDevice selectedDevice, rfe_channel_data channelData)
    {
        pid_struct pidStruct = new pid_struct();
        nv_update_struct nvStruct = new nv_update_struct();
        exp_msg_struct msgStruct = new exp_msg_struct();
        rfChannelData chData = new rfChannelData();

        chData.byte0 = channelData.byte0;
        chData.byte1 = channelData.byte1;
        chData.byte2 = channelData.byte2;
        chData.byte3 = channelData.byte3;
        chData.byte4 = channelData.byte4;
        chData.byte5 = channelData.byte5;
        chData.byte6 = channelData.byte6;
        chData.byte7 = channelData.byte7;

        nid_structs nid_s = ((WelsaTro.CLonDevice)selectedDevice).nid;
        nid_struct nid = ConvertNid(nid_s);

        m_ldvInterface.WriteRFChannel(nid, chData);

        msgStruct.msgCode = 60;	/* write rfdata */
        nid_s = ((WelsaTro.CLonDevice)selectedDevice).nid;
        CSiennaEventHandler.CommandSent(ConvertNid(nid_s), pidStruct, nvStruct, msgStruct);
    }
    /// <summary>
    /// Splits the 16-bit threshold into a low byte and a high byte; for example, 1000 (0x03E8) goes
    /// out as 0xE8 (232) and 0x03.
    /// </summary>
    public void SetThreshold(WelsaTro.CSiennaDevice selectedDevice, UInt16 threshold)
    {

        pid_struct pidStruct = new pid_struct();
        nv_update_struct nvStruct = new nv_update_struct();
        exp_msg_struct msgStruct = new exp_msg_struct();

        nid_structs nid_s = ((WelsaTro.CLonDevice)selectedDevice).nid;
        nid_struct nid = ConvertNid(nid_s);

        m_ldvInterface.SetThreshold(nid, (byte)(threshold), (byte)((threshold >> 8)));

        msgStruct.msgCode = 52;	/* threshold */
        nid_s = ((WelsaTro.CLonDevice)selectedDevice).nid;
        CSiennaEventHandler.CommandSent(ConvertNid(nid_s), pidStruct, nvStruct, msgStruct);
    }

    /// <summary>
    /// Assigns a new subnet and node ID and reports it with message code 50.
    /// </summary>
    public void SetSubnetNodeID(WelsaTro.CSiennaDevice selectedDevice, byte snetId, byte nodeId)
    {

        pid_struct pidStruct = new pid_struct();
        nv_update_struct nvStruct = new nv_update_struct();
        exp_msg_struct msgStruct = new exp_msg_struct();

        nid_structs nid_s = ((WelsaTro.CLonDevice)selectedDevice).nid;
        nid_struct nid = ConvertNid(nid_s);

        m_ldvInterface.SetSubnetNodeID(nid, snetId, nodeId);

        msgStruct.msgCode = 50;	/* subnetnode_cfg */
        nid_s = ((WelsaTro.CLonDevice)selectedDevice).nid;
        CSiennaEventHandler.CommandSent(ConvertNid(nid_s), pidStruct, nvStruct, msgStruct);
    }

    /// <summary>
    /// Runs over every device in m_siennaDevices in list order, so this depends on the polls having
    /// filled that list.
    /// </summary>
    public void PrepareForLNS()
    {
        CDisplayUtil.UpdateStatusPanel(ResourceHelper.GetString("status_transitioning"));
        //this is the special subnet/node address that causes the sienna devices to
        //hold off generating normal traffic for a while (up to 20s).
        //becuase they will not be sending traffic they will not miss echo commands
        for (int i = 0; i < m_siennaDevices.Count; i++)
        {
            // Every device gets subnet 127, and node IDs count up from 2 by list position: the
            // first device gets 2, the second 3, and so on.
            SetSubnetNodeID(m_siennaDevices[i] as WelsaTro.CSiennaDevice, 127, (byte)(i + 2));
        }
        CDisplayUtil.UpdateStatusPanel(ResourceHelper.GetString("status_transition_done"));
    }

	
    /// <summary>
    /// Addresses the poll with the device's stored selector bytes and returns the message tag from
    /// PollNetVar, not the variable's value.
    /// </summary>
    public byte PollNetworkVariable(WelsaTro.CSiennaDevice selectedDevice)
    {
        byte messageTag;
        
        nid_structs nid_s = ((WelsaTro.CLonDevice)selectedDevice).nid;
        nid_struct nid = ConvertNid(nid_s);

        byte selLo = selectedDevice.nv_selector_lo;
        byte selHi = selectedDevice.nv_selector_hi;
        
        messageTag = m_ldvInterface.PollNetVar(nid, selLo, selHi);

        return messageTag;
    }
	
    
    /// <summary>
    /// Polls a discovered device and keeps its first owned CSiennaDevice in step with the reply,
    /// creating that device on the first successful poll.
    /// </summary>
    public bool PollLonDevice(WelsaTro.CLonDevice lonDevice, sienna_domain activeDomain)
    {
        
        bool response = false;
        bool deviceAdded = false;
        WelsaTro.CSiennaDevice myDevice = null;
        
        // The owned-device count is read before polling, and it decides between creating a device
        // and reusing ownedDevices[0].
        int noOfDev = lonDevice.ownedDevices.Count;

        deviceData devData = new deviceData();


        nid_structs nid_s = lonDevice.nid;
        nid_struct nid = ConvertNid(nid_s);

        // A device is polled at most twice: one retry is made only when the first poll gets no
        // response.
        devData = m_ldvInterface.PollDevice(nid);
        if (!devData.response_rcvd)
        {
            // we got no response back, so ask once more
            nid_s = lonDevice.nid;
            nid = ConvertNid(nid_s);
            devData = m_ldvInterface.PollDevice(nid);
        }

        response = devData.response_rcvd;
        if (response)
        {
            if (noOfDev == 0)
            {
                // The new device takes the parent's nid, so both later address the same hardware.
                myDevice = new WelsaTro.CSiennaDevice();
                myDevice.parent = lonDevice;

                nid_s = lonDevice.nid;
                ((WelsaTro.CLonDevice)myDevice).nid = nid_s;
                deviceAdded = true;
            }
            else
            {
                myDevice = (WelsaTro.CSiennaDevice)lonDevice.ownedDevices[0];
            }
            
            // Every reported field is copied over whatever the device held before; only
            // ownedDevices[0] is ever updated.
            myDevice.domain_id_low = devData.domain_id_low;
            myDevice.nv_selector_hi = devData.nv_selector_hi;
            myDevice.nv_selector_lo = devData.nv_selector_lo;
            myDevice.group_addr = devData.group_addr;
            myDevice.element_addr = devData.element_addr;
            myDevice.base_type = devData.device_type;
            myDevice.sw_switch = devData.sw_switch;
            myDevice.sw_type = devData.sw_type;
            myDevice.sw_ver = devData.sw_ver;
            myDevice.hw_ver = devData.hw_ver;
            myDevice.device_state = devData.device_state;
            myDevice.device_state2 = devData.device_state2;
            myDevice.device_state1 = devData.device_state1;            
            myDevice.device_state3 = devData.device_state3;            
            
            myDevice.online = true;
            // A device counts as configured exactly when its domain ID is non-zero.
            if (myDevice.domain_id_low != Convert.ToByte(0))
                myDevice.configured = true;
            else
                myDevice.configured = false;

            // Merges the upgrade bits into the reported switch byte; for example, sw_ver_upgrade
            // 0x04 OR sw_switch 0x01 gives 0x05.
            myDevice.sw_switch = (byte)(myDevice.sw_ver_upgrade | myDevice.sw_switch);
 
        }
        else
        {
            // With no response, an existing device is only marked offline and keeps its old data;
            // if none exists, nothing is created.
            if (noOfDev > 0)
                ((WelsaTro.CSiennaDevice)lonDevice.ownedDevices[0]).online = false;
        }
        // The new device joins both the parent's list and m_siennaDevices only after all its
        // fields are filled.
        if (deviceAdded)
        {
            lonDevice.ownedDevices.Add(myDevice);
            m_siennaDevices.Add(myDevice);
        }

        return response;
    }

    /// <summary>
    /// Behaves like the other overload, except the new device is added to both lists before its
    /// fields are filled.
    /// </summary>
    public bool PollLonDevice(WelsaTro.CLonDevice lonDevice)
    {
        bool response = false;
        WelsaTro.CSiennaDevice myDevice;

        int noOfDev = lonDevice.ownedDevices.Count;

        deviceData devData = new deviceData();

        nid_structs nid_s = lonDevice.nid;
        nid_struct nid = ConvertNid(nid_s);

        devData = m_ldvInterface.PollDevice(nid);
        if (!devData.response_rcvd)
        {
            // we got no response back, so ask once more
            nid_s = lonDevice.nid;
            nid = ConvertNid(nid_s);
            devData = m_ldvInterface.PollDevice(nid);
        }

        response = devData.response_rcvd;
        if (response)
        {
            if (noOfDev == 0)
            {
                myDevice = new WelsaTro.CSiennaDevice();
                myDevice.parent = lonDevice;

                nid_s = lonDevice.nid;
                ((WelsaTro.CLonDevice)myDevice).nid = nid_s;
                lonDevice.ownedDevices.Add(myDevice);
                m_siennaDevices.Add(myDevice);
            }
            else
            {
                myDevice = (WelsaTro.CSiennaDevice)lonDevice.ownedDevices[0];
            }

            myDevice.domain_id_low = devData.domain_id_low;
            myDevice.nv_selector_hi = devData.nv_selector_hi;
            myDevice.nv_selector_lo = devData.nv_selector_lo;
            myDevice.group_addr = devData.group_addr;
            myDevice.element_addr = devData.element_addr;
            myDevice.base_type = devData.device_type;
            myDevice.sw_switch = devData.sw_switch;
            myDevice.sw_type = devData.sw_type;
            myDevice.sw_ver = devData.sw_ver;
            myDevice.hw_ver = devData.hw_ver;
            myDevice.device_state = devData.device_state;
            myDevice.device_state2 = devData.device_state2;
            myDevice.device_state1 = devData.device_state1;
            myDevice.device_state3 = devData.device_state3;

            myDevice.online = true;
            if (myDevice.domain_id_low != Convert.ToByte(0))
                myDevice.configured = true;
            else
                myDevice.configured = false;

            myDevice.sw_switch = (byte)(myDevice.sw_ver_upgrade | myDevice.sw_switch);
        }
        else
        {
            if (noOfDev > 0)
                ((WelsaTro.CSiennaDevice)lonDevice.ownedDevices[0]).online = false;
        }

        return response;
    }

    /// <summary>
    /// Refreshes a known device from a single poll with no retry; a missed reply marks it offline
    /// and leaves its other fields as they were.
    /// </summary>
    public void PollSiennaDevice(WelsaTro.CSiennaDevice siennaDevice)
    {
        deviceData devData = new deviceData();

        nid_structs nid_s = ((WelsaTro.CLonDevice)siennaDevice).nid;
        nid_struct nid = ConvertNid(nid_s);

        devData = m_ldvInterface.PollDevice(nid);

        if (devData.response_rcvd)
        {
            siennaDevice.domain_id_low = devData.domain_id_low;
            siennaDevice.nv_selector_hi = devData.nv_selector_hi;
            siennaDevice.nv_selector_lo = devData.nv_selector_lo;
            siennaDevice.group_addr = devData.group_addr;
            siennaDevice.element_addr = devData.element_addr;
            siennaDevice.base_type = devData.device_type;            
            siennaDevice.sw_switch = devData.sw_switch;
            siennaDevice.sw_type = devData.sw_type;
            siennaDevice.sw_ver = devData.sw_ver;
            siennaDevice.hw_ver = devData.hw_ver;
            siennaDevice.device_state = devData.device_state;
            siennaDevice.device_state2 = devData.device_state2;
            siennaDevice.device_state1 = devData.device_state1;
            siennaDevice.device_state3 = devData.device_state3;
            
            siennaDevice.online = true;

            if (siennaDevice.domain_id_low != Convert.ToByte(0))
                siennaDevice.configured = true;
            else
                siennaDevice.configured = false;

            siennaDevice.sw_switch = (byte)(siennaDevice.sw_ver_upgrade | siennaDevice.sw_switch);
        }
        else
        {
            siennaDevice.online = false;
        }
    }
    /// <summary>
    /// Polls temperature-sensor settings once and copies the five values only on a response; the
    /// online flag follows the outcome.
    /// </summary>
    public void PollPT1000(WelsaTro.CSiennaPT1000 pt1000Device)
    {
        PT1000Data pt1000Data = new PT1000Data();

        nid_structs nid_s = ((WelsaTro.CLonDevice)pt1000Device).nid;
        nid_struct nid = ConvertNid(nid_s);

        pt1000Data = m_ldvInterface.PollPT1000(nid);

        if (pt1000Data.response_rcvd)
        {
            pt1000Device.min_send_time = pt1000Data.min_send_time;
            pt1000Device.max_send_time = pt1000Data.max_send_time;
            pt1000Device.send_delta = pt1000Data.send_delta;
            pt1000Device.temp_offset = pt1000Data.temp_offset;
            pt1000Device.calibration_count = pt1000Data.calibration_count;           
            ((WelsaTro.CSiennaDevice)pt1000Device).online = true;
        }
        else
        {
            ((WelsaTro.CSiennaDevice)pt1000Device).online = false;
        }
    }

    /// <summary>
    /// Rebuilds the device lists from scratch: both lists are emptied, so m_siennaDevices stays
    /// empty until the devices are polled again.
    /// </summary>
    public void GetLonDevices(System.ComponentModel.BackgroundWorker worker)
    {
        worker.ReportProgress(0, ResourceHelper.GetString("status_searching"));
        m_lonDevices.Clear();
        m_siennaDevices.Clear();
        // FindDevices gets the worker so it can report its own progress while searching.
        System.Collections.ArrayList nidArray = m_ldvInterface.FindDevices(worker);
        if (nidArray.Count > 0)
        {
            for (int i = 0; i < nidArray.Count; i++)
            {
                bool deviceFound = false;
                
                // A linear search compares each existing device's converted nid with the found
                // entry and stops at the first match; an ID returned twice is added only once,
                // because its first copy is already in the list.
                if (m_lonDevices.Count > 0)
                {
                    int x = 0;

                    do
                    {
                        nid_structs nid_s = ((WelsaTro.CLonDevice)m_lonDevices[x]).nid;
                        
                        if (ConvertNid(nid_s).Equals(nidArray[i]))
                        {
                            deviceFound = true;
                        }
                        x++;
                    } while ( (x < m_lonDevices.Count) && !deviceFound);
                    
                    if (deviceFound)
                    {
                        continue;
                    }
                }

                WelsaTro.CLonDevice newLonDevice = new WelsaTro.CLonDevice();
                nid_structs newNid = ConvertNid(((nid_struct)nidArray[i]));
                
                newLonDevice.nid = newNid;
                // The group ID is 258 plus the number of devices already listed, so the first new
                // device gets 258 and the third gets 260.
                newLonDevice.group_id = (int)Convert.ToUInt32(258 + m_lonDevices.Count);
                m_lonDevices.Add(newLonDevice);
                worker.ReportProgress(0, ResourceHelper.GetString("status_new_module"));

            }
            worker.ReportProgress(0, ResourceHelper.GetString("status_search_done"));
            worker.ReportProgress(0, ResourceHelper.GetString("status_repeat_search"));
        }
        else
        {
            worker.ReportProgress(0, ResourceHelper.GetString("status_noDev"));
        }
    }

    /// <summary>
    /// Keeps existing devices and appends only newly found ones, passing the current nids to
    /// AddDevices.
    /// </summary>
    public void AddLonDevices(System.ComponentModel.BackgroundWorker worker)
    {
        bool deviceFound;
        System.Collections.ArrayList data = new System.Collections.ArrayList();
        for (int i = 0; i < m_lonDevices.Count; i++)
        {
            nid_structs nids = ((WelsaTro.CLonDevice)m_lonDevices[i]).nid;
            nid_struct nid = ConvertNid(nids);

            data.Add(nid);
        }

        System.Collections.ArrayList nidArray = m_ldvInterface.AddDevices(worker, data);
        // If no IDs come back, nothing is added and, unlike GetLonDevices, no status is reported.
        if (nidArray.Count > 0)
        {
            for (int i = 0; i < nidArray.Count; i++)
            {
                deviceFound = false;
                nid_structs nids;
                
                if (m_lonDevices.Count > 0)
                {
                    int n = 0;

                    do
                    {
                        nids = ((WelsaTro.CLonDevice)m_lonDevices[n]).nid;
                        
                        if (ConvertNid(nids).Equals(nidArray[i]))
                        {
                            deviceFound = true;
                        }
                        n++;
                    } while ((n < m_lonDevices.Count) && !deviceFound);
                    if (deviceFound)
                        continue;
                }
                WelsaTro.CLonDevice newLonDevice = new WelsaTro.CLonDevice();
                nids = ConvertNid(((nid_struct)nidArray[i]));
                newLonDevice.nid = nids;
                // Group IDs continue from the current list size, so they follow on from those
                // GetLonDevices assigned.
                newLonDevice.group_id = (int)Convert.ToUInt32(258 + m_lonDevices.Count);
                m_lonDevices.Add(newLonDevice);
                worker.ReportProgress(0, ResourceHelper.GetString("status_new_module"));
            }
        }
    }

    /// <summary>
    /// Returns null when the ID is already listed; otherwise adds and returns a new device with the
    /// next group ID.
    /// </summary>
    public WelsaTro.CLonDevice AddNewLonDevice(nid_struct neuronID)
    {
        bool deviceFound;
        WelsaTro.CLonDevice newLonDevice=null;
        deviceFound = false;
                
        if (m_lonDevices.Count > 0)
        {
            int n = 0;

            do
            {
                nid_structs nids = ((WelsaTro.CLonDevice)m_lonDevices[n]).nid;

                if (ConvertNid(nids).Equals(neuronID))
                {
                    deviceFound = true;
                }
                n++;
            } while ((n < m_lonDevices.Count) && !deviceFound);
            if (deviceFound)
                return newLonDevice;
        }
        newLonDevice = new WelsaTro.CLonDevice();

        nid_structs nid_s = ConvertNid(neuronID);

        newLonDevice.nid = nid_s;
        newLonDevice.group_id = (int)Convert.ToUInt32(258 + m_lonDevices.Count);
        m_lonDevices.Add(newLonDevice);

        return newLonDevice;
    }

    /// <summary>
    /// Makes one poll without retry and returns whether a reply came. A missed reply sets the
    /// device offline, but a reply does not set it online or update any other field.
    /// </summary>
    public bool CheckOnlineStatus(WelsaTro.CSiennaDevice siennaDevice)
    {
        bool response;
        deviceData devData = new deviceData();

        nid_structs nid_s = ((WelsaTro.CLonDevice)siennaDevice).nid;
        nid_struct nid = ConvertNid(nid_s);

        devData = m_ldvInterface.PollDevice(nid);
        if (!devData.response_rcvd)
        {
            siennaDevice.online = false;
            response = false;
        }
        else
            response = true;
        return response;
    }
    /// <summary>
    /// Copies the six ID fields from nid_struct into nid_structs, the form CLonDevice stores.
    /// </summary>
    private nid_structs ConvertNid(nid_struct nid)
    {
        nid_structs nids = new nid_structs();

        nids.nid_bit0 = nid.nid_bit0;
        nids.nid_bit1 = nid.nid_bit1;
        nids.nid_bit2 = nid.nid_bit2;
        nids.nid_bit3 = nid.nid_bit3;
        nids.nid_bit4 = nid.nid_bit4;
        nids.nid_bit5 = nid.nid_bit5;

        return nids;
    }
    /// <summary>
    /// Copies the six ID fields back into nid_struct for the LDV calls and Equals comparisons.
    /// </summary>
    private nid_struct ConvertNid(nid_structs nid)
    {
        nid_struct nids = new nid_struct();

        nids.nid_bit0 = nid.nid_bit0;
        nids.nid_bit1 = nid.nid_bit1;
        nids.nid_bit2 = nid.nid_bit2;
        nids.nid_bit3 = nid.nid_bit3;
        nids.nid_bit4 = nid.nid_bit4;
        nids.nid_bit5 = nid.nid_bit5;

        return nids;
    }
}
