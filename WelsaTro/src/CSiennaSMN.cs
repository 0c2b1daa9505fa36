/*
 * Models a switch module gateway that belongs to an owning device and manages a list of channel
 * child devices. Channel entries are collected in m_channels through SetChannelData, usually after
 * ClearChannelList, and then UpdateChannels rebuilds m_owned_devices from them, creating SM1 or
 * SM3 children according to m_sw_type and m_sw_switch. Update copies the owner's identifiers and
 * flags, derives the image, name and permission flags again, and forwards the update to each child
 * using the same type selection. The remaining queries read the children back out as address
 * pairs, channel data or distinct group lists, or return limits derived from the channel count
 * given to the constructor.
 */
using System;
using System.Text;
using System.Collections;
using WelsaTro.Helpers;

namespace WelsaTro
{
    /// <summary>
    /// This class describes the Sienna Device 'SMN' and is used for any gateway Device within the network
    /// It represents the Sienna Device Communication Structure
    /// </summary>
    public class CSiennaSMN:CSiennaGateway
    {
        //private declarations
        private CSiennaDevice m_owner;

        /// <summary>
        /// Starts false in Init and is otherwise only read and written through its property;
        /// nothing in this class consults it.
        /// </summary>
        private bool m_updating;
        /// <summary>
        /// Set once by the constructor; the property setter discards assigned values, so the limit
        /// and the label built from it keep the constructor's value.
        /// </summary>
        private int m_numMaxChannels;
        /// <summary>
        /// Mirrors the owner's device state, which this class treats as the number of channels that
        /// are set.
        /// </summary>
        private int m_numSetChannels;
        /// <summary>
        /// Holds the owner's group address, while the module's own m_group_addr stays at the 0 that
        /// Init gives it.
        /// </summary>
        private byte m_msg_group_addr;

        //public declarations
        public CSiennaDevice owner { get { return m_owner; } }

        public bool updating
        {
            get { return m_updating; }
            set { m_updating = value; }
        }

        public int numSetChannels
        {
            get { return m_numSetChannels; }
            set { m_numSetChannels = value; }
        }

        public int numMaxChannels
        {
            get { return m_numMaxChannels; }
            set { }
        }
        public byte msg_group_addr
        {
            get { return m_msg_group_addr; }
            set { m_msg_group_addr = value; }
        }

        #region methodes

        // Constructor
        public CSiennaSMN(CSiennaDevice owner, int instance_id, int numMaxChannels)
        {
            // The channel limit must be stored before Init runs, because SetDeviceLabel inside
            // Init prints it.
            m_instance_id = instance_id;
            m_owner = owner;
            m_numMaxChannels = numMaxChannels;
            Init();

        }

        /// <summary>
        /// update command for Device communication
        /// </summary>
        /// <param name="updateState">true = update device state, identifiers and config allowed flag - false = identifiers and config allowed flag</param>
        public override void Update(bool updateState)
        {
            //update nid-identifiers
            m_nid = m_owner.m_nid;
            m_domain_id_low = m_owner.m_domain_id_low;
            m_nv_selector_hi = m_owner.m_nv_selector_hi;
            m_nv_selector_lo = m_owner.m_nv_selector_lo;
            // Update refreshes the message group address but not m_group_addr or m_element_addr,
            // so those keep the values Init gave them.
            m_msg_group_addr = m_owner.m_group_addr;
            m_numSetChannels = m_owner.m_device_state;
            m_hw_ver = m_owner.m_hw_ver;
            m_sw_ver = m_owner.m_sw_ver;
            m_sw_switch = m_owner.m_sw_switch;
            m_sw_type = m_owner.m_sw_type;
            m_base_type = m_owner.m_base_type;
            // The online, configured and domain flags are copied before the Set calls below, which
            // branch on them.
            m_online = m_owner.m_online;
            m_configured = m_owner.m_configured;
            m_domainIsActive = m_owner.m_domainIsActive;
            m_parent = m_owner.m_parent;
            m_channel_index = m_owner.m_channel_index;

            //own updates;
            SetImageId();
            SetDeviceName();
            SetConfigure();
            SetDomainGenerate();


            //update childs
            for (int i = 0; i < m_owned_devices.Count; i++)
            {
                // Each child is updated as the type UpdateChannels creates for the current mode:
                // SM1 for relay or marked modules in M_dimming or M_500w and for any other switch
                // type, and SM3 for single-mode dimming. Any other switch mode updates no child.
                switch (m_sw_type)
                {
                    case (byte)Helpers.sw_type.SW_TYPE_RELAY:
                    case (byte)Helpers.sw_type.SW_TYPE_MARKED:
                        switch (m_sw_switch)
                        {
                            //SM1 marked 230/1boad
                            case (byte)marked.M_dimming:
                            case (byte)marked.M_500w:
                                {
                                    // If a child is not of the expected type, the cast throws and
                                    // the empty catch skips that child, so the loop goes on with
                                    // the rest.
                                    try
                                    {
                                        ((CSiennaSM1)m_owned_devices[i]).Update(updateState);

                                    }
                                    catch (Exception) { }

                                }
                                break;
                            //SM1
                            case (byte)singel_mode.dimming:                  
                                {
                                    try
                                    {
                                        ((CSiennaSM3)m_owned_devices[i]).Update(updateState);

                                    }
                                    catch (Exception) { }
                                }
                                break;

                            default:
                                break;
                        }
                        break;
                    default: 
                        //230/1board
                                    try
                                    {
                                        ((CSiennaSM1)m_owned_devices[i]).Update(updateState);
                                    }
                                   catch (Exception) { }
                        break;

                }
      
            }
        }

        /// <summary>
        /// this methods retrieves the particular device itself in order to offer a siginifcant list of devices on one hardware device
        /// </summary>
        /// <returns>the particular device</returns>
        public override System.Collections.ArrayList GetSiblingDevices()
        {
            System.Collections.ArrayList devices = new ArrayList();
            devices.Add(this);
            return devices;
        }

        /// <summary>
        /// returns the current device state 
        /// </summary>
        public override string GetDeviceStatus()
        {
            string state = "";
            if (m_online == false)
            {
                state = ResourceHelper.GetString("c_device_offline");

            }
            else
            {
                state = ResourceHelper.GetString("c_device_online");
                if (m_configured == false)
                {
                    state += " / " + ResourceHelper.GetString("c_dev_uncfg");
                }
                else
                {
                    state += " / " + ResourceHelper.GetString("c_dev_cfg");
                }
            }
                    
            return state;
        }


        /// <summary>
        /// gets the hardware type information 
        /// </summary>
        /// <returns>the hardware device name which is more than one actuator sensor could be attached to</returns>
        public override string GetHwType()
        {
            return m_owner.m_device_name;
        }

        public override CSiennaDevice GetOwner()
        {
            return m_owner;
        }

        public void SetImageId()
        {
            // Image 50 when online and 51 when offline.
            m_image_id = m_online ? 50 : 51;
        }

        public override System.Collections.ArrayList GetChannelAddr()
        {
            ArrayList rtnData = new ArrayList();

            channel_addr structData = new channel_addr();

            // Adds one entry per child, in child order, holding that child's group and element
            // address.
            for (int j = 0; j < m_owned_devices.Count; j++)
            {
                CSiennaDevice dev = (CSiennaDevice)m_owned_devices[j];
                structData.addr_g = (byte)dev.m_group_addr;
                structData.addr_e = (byte)dev.m_element_addr;

                rtnData.Add(structData);
            }
            return rtnData;
        }

        // used when reading from an config_file, or sent to device
        public void SetChannelData(byte gAddr, byte eAddr, byte eventId)
        {
            // Only appends, keeping duplicates; the children are not rebuilt from these entries
            // until UpdateChannels runs.
            channel_data channel_attr = new channel_data();
            channel_attr.addr_g = gAddr;
            channel_attr.addr_e = eAddr;
            channel_attr.event_id = eventId;

            m_channels.Add(channel_attr);
        }

        public override System.Collections.ArrayList GetChannelData()
        {
            ArrayList rtnData = new ArrayList();

            channel_data structData = new channel_data();

            for (int j = 0; j < m_owned_devices.Count; j++)
            {
                CSiennaDevice dev = (CSiennaDevice)m_owned_devices[j];
                structData.addr_g = (byte)dev.m_group_addr;
                structData.addr_e = (byte)dev.m_element_addr;
                // The event id slot carries the child's channel index, which UpdateChannels filled
                // from the stored event id, so data given to SetChannelData comes back here after
                // a rebuild.
                structData.event_id = (byte)dev.m_channel_index;

                rtnData.Add(structData);
            }
            return rtnData;
        }



        #endregion

        #region private methods


            public void UpdateChannels()
            {
            // All existing children are discarded and recreated from m_channels, so any state held
            // only on the old child objects is lost.
            m_owned_devices.Clear();


            switch (this.m_sw_type)
            {
                case (byte)Helpers.sw_type.SW_TYPE_RELAY:
                case (byte)Helpers.sw_type.SW_TYPE_MARKED:
                    switch (this.m_sw_switch)
                    {
                        //SM1 marked 230/1boad
                        case (byte)marked.M_dimming:
                        case (byte)marked.M_500w:

                            for (int i = 0; i < m_channels.Count; i++)
                            {
                                channel_data channel = (channel_data)(m_channels[i]);
                                // Children get 1-based instance ids from their list position, and
                                // whatever addresses the child sets up are then overwritten with
                                // the stored channel addresses.
                                CSiennaSM1 sm = new CSiennaSM1(this, i + 1);

                                sm.m_group_addr = channel.addr_g;
                                sm.m_element_addr = channel.addr_e;

                                // The stored event id becomes both the child's state and its
                                // channel index.
                                sm.m_device_state = channel.event_id;
                                sm.m_channel_index = channel.event_id;

                                m_owned_devices.Add(sm);

                            }


                            break;
                        //SM1
                        case (byte)singel_mode.dimming:
                            {
                                // Single-mode dimming builds SM3 children, while rgb_230_marked
                                // and other switch values fall to the inner default and leave the
                                // module with no children.
                                for (int i = 0; i < m_channels.Count; i++)
                                {
                                    channel_data channel = (channel_data)(m_channels[i]);
                                    CSiennaSM3 sm = new CSiennaSM3(this, i + 1);

                                    sm.m_group_addr = channel.addr_g;
                                    sm.m_element_addr = channel.addr_e;

                                    sm.m_device_state = channel.event_id;
                                    sm.m_channel_index = channel.event_id;

                                    m_owned_devices.Add(sm);

                                }
                            }
                            break;

                        default:
                            break;
                    }
                    break;
                default:
                    {
                        //230/1board
                        for (int i = 0; i < m_channels.Count; i++)
                        {
                            // Switch types other than relay and marked always build SM1 children,
                            // whatever m_sw_switch holds.
                            channel_data channel = (channel_data)(m_channels[i]);
                            CSiennaSM1 sm = new CSiennaSM1(this, i + 1);

                            sm.m_group_addr = channel.addr_g;
                            sm.m_element_addr = channel.addr_e;

                            sm.m_device_state = channel.event_id;
                            sm.m_channel_index = channel.event_id;


                            m_owned_devices.Add(sm);
                        }
                    }
                    break;

            }
        }
        /// <summary>
        /// gets the channel index of the given child device
        /// </summary>
        /// <returns>the channel index, 0 if the device is not found</returns>
        public int GetChannelIndex(CSiennaDevice childDevice)
        {
            int rtnValue;
            rtnValue = 0;
            for (int i = 0; i < this.m_owned_devices.Count; i++ )
            {
                // The loop does not stop at a match, so it returns the zero-based position of the
                // last matching entry.
                if ( (CSiennaDevice)this.m_owned_devices[i] == childDevice)
                {
                    rtnValue = i;
                }
            }

            return rtnValue;
        }
        /// <summary>
        /// this methods clears the channel list
        /// </summary>
        public override void ClearChannelList()
        {
            // Only the stored channel entries are cleared; the existing children stay until
            // UpdateChannels rebuilds them.
            this.m_channels.Clear();
        }


        /// <summary>
        /// this function returns all group addresses of the module
        /// </summary>
        /// <returns>all used group addresses of the module</returns>
        public System.Collections.ArrayList GetChannelGrpList()
        {
            ArrayList retValue = new System.Collections.ArrayList();

            for (int i = 0; i < m_owned_devices.Count; i++)
            {
                int compare_address = ((CSiennaDevice)m_owned_devices[i]).m_group_addr;
                // Group addresses are boxed ints, and Contains compares them by value, so each
                // address appears once; for example, children in groups 3, 1 and 3 give [1, 3]
                // after the ascending sort.
                if (!retValue.Contains(compare_address))
                {
                    retValue.Add(compare_address);
                }
            }
            retValue.Sort();
            return retValue;
        }

        /// <summary>
        /// calculates the max allowed channels represented by the submodule
        /// </summary>
        /// <returns>the max channel settings</returns>
        public int GetMaxAllowedChannels()
        {
            // Returns the constructor's channel count unchanged.
            int rtnValue = m_numMaxChannels;
            return rtnValue;
        }

        /// <summary>
        /// will calculate the number of Max Allowed Groups for this Switch Module
        /// </summary>
        /// <returns></returns>
        public int GetMaxAllowedGroups()
        {
            int rtnValue = 0;
            switch (m_sw_switch)
            {
                case (byte)marked.M_dimming:
                    // Dual mode pairs the channels, so integer division halves the count: 8
                    // channels give 4 groups and 7 give 3. Unlike GetDualChannelMode, this does
                    // not check m_sw_type, and unlisted modes give 0.
                    rtnValue = this.m_numMaxChannels / 2;
                    break;
                case (byte)singel_mode.dimming:
                case (byte)singel_mode.rgb_230_marked:
                    rtnValue = this.m_numMaxChannels;
                    break;

                default:
                    break;
            }

            return rtnValue;
        
        }


        /// <summary>
        /// Returns if the sm module have a dual channel mode
        /// </summary>
        /// <returns></returns>
        public bool GetDualChannelMode()
        {
            bool rtnValue = false;
            switch (m_sw_type)
            {
                case (byte)Helpers.sw_type.SW_TYPE_RELAY:
                case (byte)Helpers.sw_type.SW_TYPE_MARKED:
                    switch (m_sw_switch)
                    {
                        // Only relay or marked modules in M_dimming report dual mode; every other
                        // combination returns false.
                        case (byte)marked.M_dimming:
                            rtnValue = true;
                            break;
                        case (byte)singel_mode.dimming:
                        case (byte)singel_mode.rgb_230_marked:
                            rtnValue = false;
                            break;

                        default:
                            break;
                    }
                    break;
                default: //230/1board
                    {
                        rtnValue = false;
                    }
                    break;

            }

            return rtnValue;
        }

        /// <summary>
        /// sets the inital state of all class properties (device is ready to be configured)
        /// </summary>
        private void Init()
        {
            m_nid = m_owner.m_nid;
            m_domain_id_low = m_owner.m_domain_id_low;
            m_nv_selector_hi = m_owner.m_nv_selector_hi;
            m_nv_selector_lo = m_owner.m_nv_selector_lo;
            // The module itself uses fixed group 0 and element 252 rather than an address derived
            // from the owner, and the owner's group address goes to m_msg_group_addr instead.
            m_group_addr = 0;
            m_element_addr = 252;
            m_hw_ver = m_owner.m_hw_ver;
            m_sw_ver = m_owner.m_sw_ver;
            m_sw_switch = m_owner.m_sw_switch;
            m_sw_type = m_owner.m_sw_type;
            m_base_type = m_owner.m_base_type;
            m_online = m_owner.m_online;
            m_configured = m_owner.m_configured;
            m_domainIsActive = m_owner.m_domainIsActive;
            m_parent = m_owner.m_parent;
            m_group_count = m_owner.m_group_count;
            m_channel_index = m_owner.m_channel_index;
            m_has_sibling = false;
            m_updating = false;
            m_numSetChannels = m_owner.m_device_state;
            m_msg_group_addr = m_owner.m_group_addr;

            //if 230/1 board
            if ((m_sw_type == (byte)Helpers.sw_type.SW_TYPE_230) || (m_sw_type == (byte)Helpers.sw_type.SW_TYPE_1_10_VOLT))
            {
                m_device_state = 0;

            }
            else
            {
                m_device_state = 0;
            }




            // SetDeviceLabel reads m_numMaxChannels, which the constructor set before calling
            // Init.
            SetImageId();
            SetDeviceName();
            SetDeviceLabel();
            SetConfigure();
            SetDomainGenerate();
        }

        /// <summary>
        /// sets the device name based on the switch type and switch mode
        /// </summary>
        private void SetDeviceName()
        {
            // The name follows the mode: dual for M_dimming, single for single-mode dimming,
            // marked single for rgb_230_marked, and the generic switch text for other relay or
            // marked modes. Every other switch type uses the single-mode name.
            switch (m_sw_type)
            {
                case (byte)Helpers.sw_type.SW_TYPE_RELAY:
                case (byte)Helpers.sw_type.SW_TYPE_MARKED:
                    switch (m_sw_switch)
                    {
                        case (byte)marked.M_dimming:
                            m_device_name = ResourceHelper.GetString("c_SMN_dualMode_label");
                            break;
                        case (byte)singel_mode.dimming:
                            m_device_name = ResourceHelper.GetString("c_SMN_singleMode_label");
                            break;
                        case (byte)singel_mode.rgb_230_marked:
                            m_device_name = ResourceHelper.GetString("c_SMN_singleMode_marked_label");
                            break;

                        default:
                            m_device_name = ResourceHelper.GetString("c_switch_label");
                            break;
                    }
                    break;
                default: //sw_type = 230 or 1-10
                    {
                        m_device_name = ResourceHelper.GetString("c_SMN_singleMode_label"); 
                    }
                    break;

            }

        }


        private void SetDeviceLabel()
        {
            // For example, 8 max channels gives the switch text, a newline, then "(x8)".
            string temp_tpz = "(x" + Convert.ToString(m_numMaxChannels) + ")";
            m_label = ResourceHelper.GetString("c_switch_label") + Environment.NewLine + temp_tpz;

        }



        private void SetConfigure()
        {
            if (m_online == true)
            {
                bool domainActive = m_domainIsActive;

                // While online, configure and reset are refused only for a configured module whose
                // domain is inactive, and learn mode and switch position changes need both an
                // active domain and a configured module.
                if ((domainActive == false) && (m_configured == true))
                {
                    m_config_allowed = false;
                    m_reset_allowed = false;
                }
                else
                {
                    m_config_allowed = true;
                    m_reset_allowed = true;
                }


                if ((domainActive == true) && (m_configured == true))
                {
                    m_learn_mode_allowed = true;
                    m_swPosChange_allowed = true;
                }
                else
                {
                    m_learn_mode_allowed = false;
                    m_swPosChange_allowed = false;
                }

            }
            else
            {
                // Offline disables all four actions.
                m_config_allowed = false;
                m_reset_allowed = false;
                m_learn_mode_allowed = false;
                m_swPosChange_allowed = false;
            }

            // Refresh does not depend on the online flag and is blocked only for a configured
            // module with an inactive domain.
            if ((m_domainIsActive == false) && (m_configured == true))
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
            bool allowed = false;

            // Needs software version 4 or higher and online; the text offers extending or creating
            // a configuration according to the configured flag, and it stays unchanged when
            // generation is not allowed.
            if ((SiennaDeviceUtils.GetSwVer(m_sw_ver) >= 4) && (m_online == true))
            {
                allowed = true;

                if (m_configured == true)
                {
                    m_domain_generate_text = ResourceHelper.GetString("c_extend_cfg_txt");
                }
                else
                {
                    m_domain_generate_text = ResourceHelper.GetString("c_new_cfg_txt");

                }
            }

            m_domain_generate_allowed = allowed;
        }



        #endregion





    }

}
