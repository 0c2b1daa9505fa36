/*
 * Models a device with no siblings at a fixed address, group 0 and element 0xFD, that mirrors its
 * owner's identity, versions and online, configured and domain state. Instead of child devices it
 * keeps two lists, PL channel entries in m_channels and RF channel entries in m_RFE_channels, each
 * added only when no equal entry exists and removed by value. Init copies the owner state once at
 * construction and Update re-copies it, both then recomputing the image, the allowed actions and
 * the domain-generate text; m_owner must be set before Init.
 */
using System;
using System.Collections;
using System.Text;

namespace WelsaTro
{
	public class CSiennaRFE : CSiennaGateway
    {
        private CSiennaDevice m_owner;
        private bool m_updating;

        /// <summary>
        /// Limits exposed to callers through the properties below; Init sets them to 100 RF
        /// channels, 100 PL channels and 15 groups.
        /// </summary>
        private int m_max_RF_channels;
        private int m_max_PL_channels;
        private int m_max_channel_groups;

        public int maxRFChannels
        {
            get
            {
                return m_max_RF_channels;
            }
        }
        public int maxPLChannels
        {
            get
            {
                return m_max_PL_channels;
            }
        }

        public int maxChannelGroups
         {
             get
             {
                 return m_max_channel_groups;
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
        public CSiennaRFE(CSiennaDevice owner, int instance_id) : base()
        {
            m_instance_id = instance_id;
            m_owner = owner;
            Init();
        }

        /// <summary>
        /// Same copying as Init, but the fixed addresses, group count and limits are left as Init
        /// set them.
        /// </summary>
        override public void Update(bool updateState)
        {
            
            nid_structs nid = m_owner.m_nid;
            m_nid = nid;
            m_domain_id_low = m_owner.m_domain_id_low;
            CSiennaDevice ref_owner = m_owner;
            m_nv_selector_hi = ref_owner.m_nv_selector_hi;
            m_nv_selector_lo = ref_owner.m_nv_selector_lo;

            // get a copy of the genral device attr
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
            m_device_name = ResourceHelper.GetString("c_RFE_label");
            SetConfigure();
            SetDomainGenerate();
        }

        /// <summary>
        /// Always a one-element list holding this object.
        /// </summary>
        override public ArrayList GetSiblingDevices()
        {
            ArrayList al = new ArrayList();
            
            // there is no sibling to this device
            al.Add(this);
            return al;
        }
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
        /// Clears both lists, whereas ClearPLChannelList and ClearRFChannelList each clear one.
        /// </summary>
        override public void ClearChannelList()
        {
            m_channels.Clear(); //used when updating from the shadow RAM
            m_RFE_channels.Clear();
        }

        // since it is difficult to share something acros interface
        // we are going to use the channel_attr structure here
        // RFE has no sibling device, but child device
        override public ArrayList GetChannelAddr()
        {
            // Always a new empty list, since this device keeps no child addresses.
            return new ArrayList();
        }
        override public ArrayList GetChannelData()
        {
            // Returns the internal PL list itself, so callers that change it change this device's
            // entries.
            return m_channels;
        }

        public ArrayList GetRFChannelData()
        {
            // Likewise returns the internal RF list itself.
            return m_RFE_channels;
        }

        /// <summary>
        /// Offline uses image 63; online uses 62 whether configured or not.
        /// </summary>
        public void SetImageId()
        {
            if (m_online == false)
                m_image_id = 63;
            else if (m_configured == true)
                m_image_id = 62;
            else
                m_image_id = 62;
        }

        public void SetRFChannel(rfe_channel_data channel_attr)
        {
            // Contains compares with Equals, so an entry equal to one already stored is ignored.
            if (m_RFE_channels.Contains(channel_attr) == false)
            {
                m_RFE_channels.Add(channel_attr);
            }
        }
        public void SetPLChannel(pl_channel_data channel_attr)
        {
            if (m_channels.Contains(channel_attr) == false)
            {
                m_channels.Add(channel_attr);
            }
        }
        /// <summary>
        /// Scans the whole list and removes only the last equal entry; if none matches, the list is
        /// unchanged.
        /// </summary>
        public void RemovePLChannel(pl_channel_data channel_attr)
        {
            int i;
            bool bFound = false;
            int index = 0;
            for (i=0; i < m_channels.Count; ++i)
            {
                if (((pl_channel_data)m_channels[i]).Equals(channel_attr) == true)
                {
                    index = i;
                    bFound = true;
                }
            }
            if (bFound == true)
            {
                m_channels.RemoveAt(index);
            }
        }

        /// <summary>
        /// Same search-and-remove as RemovePLChannel, applied to the RF list.
        /// </summary>
        public void RemoveRFChannel(rfe_channel_data channel_attr)
        {
            int i;
            bool bFound = false;
            int index = 0;
            for (i=0; i<m_RFE_channels.Count; ++i)
            {
                if(((rfe_channel_data)m_RFE_channels[i]).Equals(channel_attr) == true)
                {
                    index = i;
                    bFound = true;
                }
            }
            if (bFound == true)
            {
                m_RFE_channels.RemoveAt(index);
            }
        }
        public void ClearRFChannelList()
        {
            m_RFE_channels.Clear();
        }
        public void ClearPLChannelList()
        {
            m_channels.Clear();
        }

        private void Init()
        {
            nid_structs nid = m_owner.m_nid;
            m_nid = nid;
            m_domain_id_low = m_owner.m_domain_id_low;
            CSiennaDevice ref_owner = m_owner;
            m_nv_selector_hi = ref_owner.m_nv_selector_hi;
            m_nv_selector_lo = ref_owner.m_nv_selector_lo;


            // Fixed address independent of the owner; Update never changes it.
            m_group_addr = 0; // 0x00
            m_element_addr = 0xFD;

            // copy the SW info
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
            m_max_RF_channels = 100;
            m_max_PL_channels = 100;
            m_max_channel_groups = 15;


            // setting types
            SetImageId();
            String label = ResourceHelper.GetString("c_RFE_label");
            m_device_name = label;
            m_label = label;
            // SetConfigure and SetDomainGenerate read the state copied above, so they run last.
            SetConfigure();
            SetDomainGenerate();
        }

        private void InitChannels()
        {
        }

        private void SetDeviceName()
        {
            m_device_name = ResourceHelper.GetString("c_RFE_label");
        }

        /// <summary>
        /// Learn mode and channel reset are always off. Online, config and reset are off for a
        /// configured device in an inactive domain and on otherwise, while RF and PL channel
        /// editing need an active domain and a configured device. Offline turns all of these off.
        /// </summary>
        private void SetConfigure()
        {
            m_reset_channel_allowed = false; // no
            m_learn_mode_allowed = false; // no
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
                    m_reset_allowed = true;
                }

                if (m_domainIsActive == true && m_configured == true)
                {
                    m_rf_channels_allowed = true;
                    m_pl_channels_allowed = true;
                }
                else
                {
                    m_rf_channels_allowed = false;
                    m_pl_channels_allowed = false;
                }
            }
            else // device is offline
            {
                m_config_allowed = false;
                m_reset_allowed = false;
                m_rf_channels_allowed = false;
                m_pl_channels_allowed = false;
            }

            // Refresh is off only for a configured device in an inactive domain, whether online or
            // not.
            if (m_domainIsActive == false && m_configured == true)
            {
                m_refresh_allowed = false;
            }
            else
            {
                m_refresh_allowed = true;
            }
        }

        private void SetDomainGenerate()
        {
            // Only online devices are touched, with no version check; when offline the flag and
            // text keep earlier values, which after construction are false and the new-config
            // text.
            if ((m_online == true))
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
        }
    }
}
