/*
 * Models an RF gateway as a tree of CSiennaRF objects: a master device whose m_owned_devices holds
 * one child CSiennaRF per RF channel, with each object copying network identity, versions and
 * online, configured and domain state from its owner. Channel entries arrive through
 * SetChannelData into m_channels, and UpdateChannels rebuilds the child list from them, giving
 * each child its group address, element address and event id. Update repeats the owner copy,
 * recomputes the image, the allowed-action flags and the domain-generate text, and then cascades
 * to every child. The constructors set m_owner before Init runs, because Init reads it at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace WelsaTro
{
	public class CSiennaRF : CSiennaGateway
    {
        /// <summary>
        /// Source of every copied value; for children built by UpdateChannels or InitChannels it is
        /// the master CSiennaRF, which GetSiblingDevices and GetChannelIndex cast or search.
        /// </summary>
        private CSiennaDevice m_owner;
        private bool m_updating;
        private bool m_masterDev;
        private bool m_channelSet;
        /// <summary>
        /// Count of channels already set on the device; a master takes it from the owner's
        /// m_device_state, while Init sets it to 0 for everyone else.
        /// </summary>
        private int m_numSetChannels;
        /// <summary>
        /// For a master, the group address the client selected on the owner, kept here because the
        /// master's own m_group_addr is overwritten with 0.
        /// </summary>
        private byte m_msg_group_addr;

        public CSiennaDevice owner
        {
            get
            {
                return m_owner;
            }
        }
        public bool updating
        {
            get
            {
                return m_updating;
            }
            set
            {
                m_updating = value;
            }
        }
        public bool masterDev
        {
            get
            {
                return m_masterDev;
            }
            set
            {
                m_masterDev = value;
            }
        }
        public bool channelSet
        {
            get
            {
                return m_channelSet;
            }
            set
            {
                m_channelSet = value;
            }
        }
        public int numSetChannels
        {
            get
            {
                return m_numSetChannels;
            }
            set
            {
                m_numSetChannels = value;
            }
        }
        public byte msg_group_addr
        {
            get
            {
                return m_msg_group_addr;
            }
            set
            {
                m_msg_group_addr = value;
            }
        }
        
		/// <summary>
		/// Constructor for channel children; m_masterDev stays false, so SetConfigure and
		/// SetDomainGenerate inside Init treat the object as a channel.
		/// </summary>
		public CSiennaRF(CSiennaDevice owner, int instance_id) : base()
        {
            m_instance_id = instance_id;
            m_owner = owner;
            Init();
        }


        // This constructor is for creating master and child aggregate device
		// It also extracts SW, pos, and config info form the file
        public CSiennaRF(CSiennaDevice owner, int instance_id, bool masterDev) : base()
        {
            m_instance_id = instance_id;
            m_owner = owner;
            // Must be set before Init, because Init's SetConfigure and SetDomainGenerate branch on
            // it; set afterwards, the master's learn-mode and reset flags would be computed as for
            // a channel.
            m_masterDev = masterDev;

            Init();

            // These lines run after Init so they replace what it copied: the master gets group 0
            // and element 255 instead of the owner's addresses, and m_numSetChannels replaces the
            // 0 written by Init.
            if (masterDev)
            {
                CSiennaDevice ref_owner = m_owner;
                m_msg_group_addr = ref_owner.m_group_addr;
                // the group addr represents what the client has selected
                m_group_addr = 0; // this should be MAXvale because the master has nothing to do with any group
                m_element_addr = 255;
                // to be used when reading config info
                m_numSetChannels = ref_owner.m_device_state; 
            }
        }

        /// <summary>
        /// Refreshes from the owner without touching m_group_addr, m_element_addr or m_group_count,
        /// so addresses set at construction or by UpdateChannels survive.
        /// </summary>
        override public void Update(bool updateState)
        {
            // status of device will be updated by device manager later
            // thise function is for the device manager interface only
            nid_structs nid = m_owner.m_nid;
            m_nid = nid;

            m_domain_id_low = m_owner.m_domain_id_low;

            CSiennaDevice ref_owner = m_owner;
            m_nv_selector_hi = ref_owner.m_nv_selector_hi;
            m_nv_selector_lo = ref_owner.m_nv_selector_lo;

            // Only the master re-reads the selected group and set-channel count, since children
            // hold their own per-channel values.
            if (m_masterDev)
            {
                m_msg_group_addr = ref_owner.m_group_addr;
                m_numSetChannels = ref_owner.m_device_state;
            }

            // copy the sw ver
            m_hw_ver = ref_owner.m_hw_ver;
            m_sw_ver = ref_owner.m_sw_ver;

            m_sw_switch = ref_owner.m_sw_switch;
            m_sw_type = ref_owner.m_sw_type;

            m_base_type = ref_owner.m_base_type;


            m_online = ref_owner.m_online;
            m_configured = ref_owner.m_configured;
            m_domainIsActive = ref_owner.m_domainIsActive;

            m_parent = ref_owner.m_parent;

            m_channel_index = ref_owner.m_channel_index; // this used to handle PL channel

            // setting types
            SetImageId();
            m_device_name = ResourceHelper.GetString("c_RFG_label");
            // SetConfigure and SetDomainGenerate read the state copied above, so they must run
            // after it; the loop that follows casts each owned device to CSiennaRF and updates it
            // only after this object is fresh, so children copy current values.
            SetConfigure();
            SetDomainGenerate();

            // update channels also
            for (int i = 0; i < m_owned_devices.Count; i++)
            {
                ((CSiennaRF)m_owned_devices[i]).Update(updateState);
            }
        }

        /// <summary>
        /// A master reports only itself; a channel reports all children of its owner, which must
        /// therefore be a CSiennaRF.
        /// </summary>
        override public ArrayList GetSiblingDevices()
        {
            ArrayList al = new ArrayList();
            if (m_masterDev)
            {
                al.Add(this);
            }
            else
            {
                CSiennaRF ref_owner = (CSiennaRF)m_owner;
                al.AddRange(ref_owner.m_owned_devices);
            }
            return al;
        }
        /// <summary>
        /// Online devices get the configured or unconfigured text appended after a slash; offline
        /// devices show only the offline text, whatever their configuration.
        /// </summary>
        override public String GetDeviceStatus()
        {
            String deviceStatus;
            if (m_online == false)
            {
                deviceStatus = ResourceHelper.GetString("c_device_offline");
            }
            else
            {
                deviceStatus = ResourceHelper.GetString("c_device_online");
                if (m_configured == false)
                {
                    deviceStatus += " / " + ResourceHelper.GetString("c_dev_uncfg");
                }
                else
                {
                    deviceStatus += " / " + ResourceHelper.GetString("c_dev_cfg");
                }
            }
            return deviceStatus;
        }

        // need to be overloaded
        override public String GetHwType()
        {
            return m_owner.m_device_name; // something like "5200-A300-R00-V0"
        }
        override public CSiennaDevice GetOwner()
        {
            return m_owner; // return the GW object
        }

        /// <summary>
        /// Masters and channels use different image ids, each with one id for online and one for
        /// offline.
        /// </summary>
        public void SetImageId()
        {
            if (m_masterDev)
                m_image_id = m_online ? 62 : 63;
            else
                m_image_id = m_online ? 64 : 65;
        }
        /// <summary>
        /// Builds one group/element address pair per child, in child order; with no children the
        /// result is an empty list.
        /// </summary>
        override public ArrayList GetChannelAddr()
        {
            int i;
            CSiennaRF dev_addr;
            
            channel_addr _channel_addr;

            _channel_addr = new channel_addr();
            // these are used by RFs
            ArrayList owned_devices = m_owned_devices;
            int count = owned_devices.Count;

			ArrayList channelsList = new ArrayList();
			
            for (i=0; i < count; ++i)
            {
                dev_addr = (CSiennaRF)owned_devices[i];
                _channel_addr.addr_g = dev_addr.m_group_addr;
                _channel_addr.addr_e = dev_addr.m_element_addr;

				channelsList.Add(_channel_addr);
            }

			return channelsList;
		
        }

        /// <summary>
        /// Like GetChannelAddr but adds an event id taken from each child's instance id cast to
        /// byte; for children built by UpdateChannels these are 1, 2, 3 and so on in list order,
        /// not the event id kept in m_device_state.
        /// </summary>
        override public ArrayList GetChannelData()
        {
            int i;
            CSiennaRF dev_addr;
            
            channel_data _channel_data;

            _channel_data = new channel_data();

            ArrayList owned_devices = m_owned_devices;
            int count = owned_devices.Count;

			ArrayList channelsList = new ArrayList();

            for (i=0; i < count; ++i)
            {
                dev_addr = (CSiennaRF)owned_devices[i];
                _channel_data.addr_g = dev_addr.m_group_addr;
                _channel_data.addr_e = dev_addr.m_element_addr;
                _channel_data.event_id = (byte)dev_addr.m_instance_id; // the channel memeber order become the event id

				channelsList.Add(_channel_data);
            }

			return channelsList;
        }

        // used when reading from an config_file, or sent to device
        public void SetChannelData(byte gAddr, byte eAddr, byte eventId)
        {
            channel_data channel_attr;
            
            channel_attr = new channel_data();
            channel_attr.addr_g = gAddr;
            channel_attr.addr_e = eAddr;
            channel_attr.event_id = eventId;
            
            // Appended without a duplicate check; m_owned_devices does not change until
            // UpdateChannels is called.
            m_channels.Add(channel_attr);
        }

        // to update the members of m_owned_devices, used in file open or device learn
        public void UpdateChannels()
        {
            // Old children are discarded first, so afterwards the child list mirrors m_channels
            // exactly, one child per entry in the same order.
            m_owned_devices.Clear();

            int i;
            int index;
            channel_data _channel_attr;
            CSiennaRF _dev;
            
            for (i = 0; i < m_channels.Count; ++i)
            {
                // make sure the channel indexis starting from 1 since 
                // instance id (will be translated as instance ID) 0 and 2 use different Ngt_ids and etc...
                _channel_attr = (channel_data)m_channels[i];
                // Example: the third entry (i = 2) becomes instance 3; Init would give it element
                // 3 plus the owner's element minus 1, but the lines below overwrite group and
                // element with the stored values.
                index = i + 1;
                _dev = new CSiennaRF(this, index); // this represent this "RF object"'s owner
            
                _dev.m_group_addr = _channel_attr.addr_g;
                _dev.m_element_addr = _channel_attr.addr_e;
                // The stored event id is kept in m_device_state.
                _dev.m_device_state = _channel_attr.event_id;
                _dev.m_channelSet = true;
                _dev.m_masterDev = false;

                _dev.m_label = ResourceHelper.GetString("c_RF_channel_txt");

                m_owned_devices.Add(_dev);
            }
        }

        /// <summary>
        /// Called on a channel; scans its owner's children and returns the position of the last one
        /// whose group and element addresses both match this object's. With no match it returns 0,
        /// the same as a match at position 0.
        /// </summary>
        public int GetChannelIndex()
        {
            // used in learn response handling (should match the group addr and elem addr)
            int i;
            int index = 0;
            
            ArrayList owned_devices = m_owner.m_owned_devices;
            int count = owned_devices.Count;
            for (i=0; i<count; ++i)
            {
                CSiennaRF dev_addr = (CSiennaRF)owned_devices[i];
                if (dev_addr.m_group_addr == m_group_addr)
                {
                    if (dev_addr.m_element_addr == m_element_addr)
                        index = i;
                }
            }
            return index;
        }

        /// <summary>
        /// Empties only the pending entries; existing children stay until UpdateChannels runs.
        /// </summary>
        override public void ClearChannelList()
        {
            m_channels.Clear(); //used when updating from the shadow RAM
        }

        /// <summary>
        /// Collects each distinct child group address as a boxed int and sorts ascending: children
        /// in groups 3, 1, 3 give [1, 3], and no children give an empty list.
        /// </summary>
        public ArrayList GetChannelGrpList()
        {
            int i;
            ArrayList grp_list = new ArrayList();
            int _grp_id;

            ArrayList owned_devices = m_owned_devices;
            int count = owned_devices.Count;

            for (i=0; i < count; ++i)
            {
                _grp_id = ((CSiennaRF)owned_devices[i]).m_group_addr;
                if (grp_list.Contains(_grp_id) == false)
                {
                    grp_list.Add(_grp_id); // add to the list if there is no grp already
                }
            }
            grp_list.Sort(); // make sure the GROUP LIST is sorted
            return grp_list;
        }
        
		/// <summary>
		/// The gateway constructor has already run its own Init; this one then copies the owner's
		/// state, and m_owner must be set because the first line dereferences it.
		/// </summary>
		private void Init()
        {
            nid_structs nid = m_owner.m_nid;
            m_nid = nid;

            m_domain_id_low = m_owner.m_domain_id_low;

            CSiennaDevice ref_owner = m_owner;
            m_nv_selector_hi = ref_owner.m_nv_selector_hi;
            m_nv_selector_lo = ref_owner.m_nv_selector_lo;

            // RF and RF channel share the group addr
            m_group_addr = ref_owner.m_group_addr;
            // Channels share the owner's group and take consecutive element addresses from the
            // owner's: owner element 10 with instance 1 gives 10, instance 3 gives 12, and
            // instance 0 gives 9.
            m_element_addr = (byte)(m_instance_id + ref_owner.m_element_addr - 1);

            // copy the sw ver
            m_hw_ver = ref_owner.m_hw_ver;
            m_sw_ver = ref_owner.m_sw_ver;
            
            m_sw_switch = ref_owner.m_sw_switch;
            m_sw_type = ref_owner.m_sw_type;

            m_base_type = ref_owner.m_base_type;

            m_online = ref_owner.m_online;
            m_configured = ref_owner.m_configured;
            m_domainIsActive = ref_owner.m_domainIsActive;

            m_parent = ref_owner.m_parent;
            m_group_count = ref_owner.m_group_count;

            m_channel_index = ref_owner.m_channel_index; // this used to handle PL channel

            m_has_sibling = false;
            m_updating = false;
           
            m_numSetChannels = 0; // intiatlly no channel is set (from SHADOW RAM)
            m_channelSet = false;

            // These derived settings read the online, configured and domain flags, so they come
            // after the copies.
            SetImageId();
            String label = ResourceHelper.GetString("c_RFG_label");
            m_device_name = label;
            m_label = label;
            
            SetConfigure();
            SetDomainGenerate();
        }

        /// <summary>
        /// Adds 32 unset channels with instances 0 to 31, each marked as having siblings, after
        /// whatever children already exist.
        /// </summary>
        private void InitChannels()
        {
            // This functio initializes the m_owned_devices of CSiennaRF object
            // This m_owned_devices has RF channels
            // the m_owned_devices gets 32 channels
			
			for(int i = 0; i < 32; i++)
			{
				CSiennaRF _dev = new CSiennaRF(this ,i);
				_dev.m_has_sibling = true;
				_dev.m_masterDev = false;
				_dev.m_channelSet = false;                

				m_owned_devices.Add(_dev);
			}
        }

        private void SetDeviceName()
        {
            m_device_name = ResourceHelper.GetString("c_RFG_label");
        }

        /// <summary>
        /// Offline clears config, reset, learn mode and channel reset. Online, a configured device
        /// in an inactive domain loses config and reset; otherwise config is allowed and reset only
        /// for the master. Learn mode (master) or channel reset (channel) needs an active domain
        /// and a configured device.
        /// </summary>
        private void SetConfigure()
        {
            if (m_online == true)
            {
                if (m_domainIsActive == false && m_configured == true)
                {
                    // this means sw switched to group 0 which is not belong to this domain
                    m_config_allowed = false;
                    m_reset_allowed = false;
                }
                else
                {
                    m_config_allowed = true;
                    m_reset_allowed = m_masterDev;
                }

                if (m_domainIsActive == true && m_configured == true)
                {
                    if (m_masterDev == true)
                    {
                        m_learn_mode_allowed = true;
                        m_reset_channel_allowed = false;
                    }
                    else
                    {
                        m_learn_mode_allowed = false;
                        m_reset_channel_allowed = true;
                    }
                }
                else
                {
                    m_learn_mode_allowed = false;
                    m_reset_channel_allowed = false;
                }
            }
            else // device is offline
            {
                m_config_allowed = false;
                m_reset_allowed = false;
                m_learn_mode_allowed = false;
                m_reset_channel_allowed = false;
            }

            // Refresh ignores the online state: it is off only for a configured device whose
            // domain is inactive.
            if (m_domainIsActive == false && m_configured == true)
            {
                m_refresh_allowed = false;
            }
            else
            {
                m_refresh_allowed = true;
            }
        }

        private void SetChannelReset()
        {
        }

        /// <summary>
        /// Offered only to an online master whose version, as read by SiennaDeviceUtils.GetSwVer,
        /// is at least 4; the text then reads as extend for a configured device and as new
        /// otherwise.
        /// </summary>
        private void SetDomainGenerate()
        {
            if ((SiennaDeviceUtils.GetSwVer(m_sw_ver) >= 4) && (m_online == true) && (m_masterDev == true))
            {
                m_domain_generate_allowed = true;
                if (m_configured == true)
                {
                    m_domain_generate_text = ResourceHelper.GetString("c_extend_cfg_txt");
                }
                else
                {
                    m_domain_generate_text = ResourceHelper.GetString("c_new_cfg_txt");
                }
            }
            else
            {
                // The text keeps its previous value when generation is not offered.
                m_domain_generate_allowed = false;

            }
        }

    }
}
