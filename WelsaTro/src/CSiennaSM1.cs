/*
 * Represents one switch channel of a sensor device. It mirrors the owner's state and derives its
 * own switch type, address, image, name and permitted operations. The owner's kind is recognized
 * by its runtime type name, and that name, the software version and the online, configured and
 * domain-active flags steer most decisions. Init and Update run the same chain of setters in an
 * order that matters: addresses and switch type come first, because the image, name and command
 * logic read them. GetCommand turns mouse presses into command bytes and keeps the last rocker
 * command between calls.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using LONWORKS;


namespace WelsaTro
{
    public partial class CSiennaSM1 : CSiennaSensor
    {
        /// <summary>
        /// Owner given to the constructor. Every setter reads its type name or fields, so it must
        /// not be null.
        /// </summary>
        private CSiennaDevice m_owner;
        public CSiennaDevice owner
        {
            get { return m_owner; }
        }

        /// <summary>
        /// Last command sent by a rocker at element address 0. Init sets it to 1, and GetCommand
        /// flips it on each press. Update does not reset it.
        /// </summary>
        private byte m_lastCommand;

        #region CSiennaSM1 methods
        /// <summary>
        /// The instance id is stored before Init, because SetAddress uses it as an offset.
        /// </summary>
        public CSiennaSM1(CSiennaDevice owner, int instance_id)
        {
            m_instance_id = instance_id;
            m_owner = owner;
            Init();
        }

        #region CSiennaDevice Implementing
        /// <summary>
        /// Refreshes the copied owner fields and then re-derives every computed value. m_sw_switch
        /// is not copied from the owner here; SetSwitch recomputes it from the owner's switch.
        /// Where SetSwitch assigns nothing, the previous value stays.
        /// </summary>
        public override void Update([MarshalAs(UnmanagedType.U1)] bool updateState)
        {
            m_nid = m_owner.m_nid;
            m_domain_id_low = m_owner.m_domain_id_low;
            CSiennaDevice dev = m_owner;
            m_nv_selector_hi = dev.m_nv_selector_hi;
            m_nv_selector_lo = dev.m_nv_selector_lo;

            m_hw_ver = dev.m_hw_ver;
            m_sw_ver = dev.m_sw_ver;
            m_sw_type = dev.m_sw_type;
            m_base_type = dev.m_base_type;
            m_online = dev.m_online;
            m_configured = dev.m_configured;
            m_domainIsActive = dev.m_domainIsActive;
            m_parent = dev.m_parent;
            m_device_state1 = dev.m_device_state1;
            m_device_state2 = dev.m_device_state2;
            m_device_state = dev.m_device_state;

            // Order matters. SetAddress sets m_element_addr, which SetDeviceName reads. SetSwitch
            // sets m_sw_switch, which SetImageId and SetDeviceName read. SetDeviceLabel is not
            // called, so the label keeps the value set in Init.
            SetAddress();
            SetSwitch();
            SetImageId();
            SetDeviceName();
            SetConfigure();
            SetAddressChange();
            SetSwitchControl();
            SetDomainGenerate();
        }

        /// <summary>
        /// Maps a press or release to a command byte according to this channel's switch type. 0
        /// means nothing is sent. sensorButton matters only for the two reverse switch types.
        /// </summary>
        public override byte GetCommand([MarshalAs(UnmanagedType.U1)] bool mouseDown, int sensorButton)
        {
            byte cmd = 0;
            switch (this.m_sw_switch)
            {
                // An unmarked switch sends 3 on press and 0 on release.
                case (byte)SwitchType.UNMARKED_SWITCH:
                    if (mouseDown)
                        cmd = 3;
                    else
                    {
                        // mouse up, do nothing
                    }
                    break;
                // A rocker at element address 0 sends on press only and alternates between 2 and
                // 1. A rocker at any other element address sends 4 on press and 8 on release.
                case (byte)SwitchType.ROCKER_SWITCH:
                    if (mouseDown)
                    {
                        if (this.m_element_addr == 0)
                        {
                            // Toggle between the two rocker positions
                            switch (this.m_lastCommand)
                            {
                                case 1:
                                    cmd = 2;
                                    break;
                                case 2:
                                    cmd = 1;
                                    break;
                                default:
                                    break;
                            }
                            // The chosen command is stored so the next press sends the other one.
                            // Starting from the 1 set in Init, presses give 2, 1, 2 and so on.
                            this.m_lastCommand = cmd;
                        }
                        else
                            cmd = 4;
                    }
                    else
                    {
                        // mouse up
                        if (this.m_element_addr != 0)
                            cmd = 8;
                        else
                        {
                            // do nothing, it's a delayed command, will be handled by the other side's mouse down
                        }
                    }
                    break;
                // Button 1 gives 1 and button 0 gives 2. Any other button, or a release, gives 0.
                case (byte)SwitchType.UPPER_REVERSE_SWITCH:
                    if (mouseDown)
                    {
                        if (sensorButton == 1)
                            cmd = 1;
                        else if (sensorButton == 0)
                            cmd = 2;
                    }
                    else
                    {
                        // mouse up, do nothing
                    }
                    break;
                // The mapping is the mirror of the upper-reverse case: button 1 gives 2 and button
                // 0 gives 1. Other buttons and releases leave 0.
                case (byte)SwitchType.BOTTOM_REVERSE_SWITCH:
                    if (mouseDown)
                    {
                        if (sensorButton == 1)
                            cmd = 2;
                        else
                            cmd = (sensorButton == 0) ? (byte)1 : cmd;

                    }
                    else
                    {
                        // mouse up, processed by mouse down
                    }
                    break;
                // An unknown switch type never sends anything.
                default:
                    break;
            }
            return cmd;
        }

        /// <summary>
        /// When the owner is one of five multi-channel types, the result is a copy of that owner's
        /// owned-device list, so its entries are whatever the owner holds. For any other owner, it
        /// is a list holding only this channel.
        /// </summary>
        public override ArrayList GetSiblingDevices()
        {
            ArrayList sib = new ArrayList();
            string type = m_owner.GetType().Name;
            if (type.Equals("CSiennaSM2"))
            {
                CSiennaSM2 sen = (CSiennaSM2)m_owner;
                sib.AddRange(sen.m_owned_devices);
            }
            else if (type.Equals("CSiennaSM23"))
            {
                CSiennaSM23 sen = (CSiennaSM23)m_owner;
                sib.AddRange(sen.m_owned_devices);
            }
            else if (type.Equals("CSiennaSM2G"))
            {
                CSiennaSM2G sen = (CSiennaSM2G)m_owner;
                sib.AddRange(sen.m_owned_devices);
            }
            else if (type.Equals("CSiennaSAM2L"))
            {
                CSiennaSAM2L sen = (CSiennaSAM2L)m_owner;
                sib.AddRange(sen.m_owned_devices);
            }
            else if (type.Equals("CSiennaSMN"))
            {
                CSiennaSMN sen = (CSiennaSMN)m_owner;
                sib.AddRange(sen.m_owned_devices);
            }
            else
            {
                sib.Add(this);
            }

            return sib;
        }

        /// <summary>
        /// Offline devices report only the offline text. Online devices report the online text,
        /// then " / ", then the configured or unconfigured text.
        /// </summary>
        public override string GetDeviceStatus()
        {
            string stat;
            if (!m_online)
            {
                stat = ResourceHelper.GetString("c_device_offline");
                return stat;
            }

            stat = ResourceHelper.GetString("c_device_online");
            if (!m_configured)
            {
                stat = stat + " / " + ResourceHelper.GetString("c_dev_uncfg");
            }
            else
            {
                stat = stat + " / " + ResourceHelper.GetString("c_dev_cfg");
            }
            return stat;
        }

        #endregion

        #region Get methods
        /// <summary>
        /// For the same five multi-channel owner types used in GetSiblingDevices, the name comes
        /// from the owner's own owner, one level higher. Otherwise it comes from the direct owner.
        /// </summary>
        public override string GetHwType()
        {
            string typeOfOwner = m_owner.GetType().Name;
            return (typeOfOwner.Equals("CSiennaSM2") || typeOfOwner.Equals("CSiennaSM23") ||
                typeOfOwner.Equals("CSiennaSAM2L") || typeOfOwner.Equals("CSiennaSMN") ||
                typeOfOwner.Equals("CSiennaSM2G")) ? m_owner.GetOwner().m_device_name : m_owner.m_device_name;
        }

        public override CSiennaDevice GetOwner()
        {
            return m_owner;
        }

        /// <summary>
        /// Picks the image from one of two sets of four ids, chosen by owner type. GetSwitchImageId
        /// then selects an id by m_sw_switch and adds 1 when offline. For example, with an owner
        /// that is neither CSiennaSMN nor CSiennaSM2G, switch 2 online gives 32.
        /// </summary>
        public void SetImageId()
        {
            string ownerType = m_owner.GetType().Name;
            if (ownerType.Equals("CSiennaSMN") || ownerType.Equals("CSiennaSM2G"))
                m_image_id = GetSwitchImageId(56, 50, 52, 54);
            else
                m_image_id = GetSwitchImageId(28, 30, 32, 26);
        }
        #endregion

        #endregion

        #region local method
        /// <summary>
        /// Copies the owner's fields, including its switch type as a starting value, then runs the
        /// same setters as Update, plus SetDeviceLabel, in the same dependent order.
        /// </summary>
        private void Init()
        {
            m_nid = m_owner.m_nid;
            m_domain_id_low = m_owner.m_domain_id_low;

            CSiennaDevice dev = m_owner;
            m_nv_selector_hi = dev.m_nv_selector_hi;
            m_nv_selector_lo = dev.m_nv_selector_lo;
            m_hw_ver = dev.m_hw_ver;
            m_sw_ver = dev.m_sw_ver;
            m_sw_switch = dev.m_sw_switch;
            m_sw_type = dev.m_sw_type;
            m_base_type = dev.m_base_type;
            m_online = dev.m_online;
            m_configured = dev.m_configured;
            m_domainIsActive = dev.m_domainIsActive;
            m_parent = dev.m_parent;
            m_group_count = dev.m_group_count;
            m_device_state1 = dev.m_device_state1;
            m_device_state2 = dev.m_device_state2;
            m_has_sibling = false;
            // Starting at 1 makes the first rocker press at element address 0 send 2.
            m_lastCommand = 1;
            
            m_device_state = dev.m_device_state;
                
            SetAddress();
            SetSwitch();
            SetImageId();
            SetDeviceName();
            SetDeviceLabel();
            SetConfigure();
            SetAddressChange();
            SetSwitchControl();
            SetDomainGenerate();
        }

        /// <summary>
        /// Builds the display name from the owner type and the derived switch type. Each owner type
        /// has its own resource keys and a generic fallback key.
        /// </summary>
        private void SetDeviceName()
        {
            string type = m_owner.GetType().Name;
            if (type.Equals("CSiennaSM2"))
            {
                switch (this.m_sw_switch)
                {
                    case (byte)SwitchType.UNMARKED_SWITCH:
                        m_device_name = ResourceHelper.GetString("c_SM2V_label");
                        break;
                    case (byte)SwitchType.ROCKER_SWITCH:
                        m_device_name = ResourceHelper.GetString("c_SM2_label");
                        break;
                    case (byte)SwitchType.UPPER_REVERSE_SWITCH:
                        m_device_name = ResourceHelper.GetString("c_SM2O_label");
                        break;
                    case (byte)SwitchType.BOTTOM_REVERSE_SWITCH:
                        m_device_name = ResourceHelper.GetString("c_SM2S_label");
                        break;
                    default:
                        m_device_name = ResourceHelper.GetString("c_SM2_generic_label");
                        break;
                }
            }
            else if (type.Equals("CSiennaSM23"))
            {
                switch (this.m_sw_switch)
                {
                    case (byte)SwitchType.UNMARKED_SWITCH:
                        m_device_name = ResourceHelper.GetString("c_SM23V_label");
                        break;
                    case (byte)SwitchType.ROCKER_SWITCH:
                        m_device_name = ResourceHelper.GetString("c_SM23_label");
                        break;
                    case (byte)SwitchType.UPPER_REVERSE_SWITCH:
                        m_device_name = ResourceHelper.GetString("c_SM23O_label");
                        break;
                    case (byte)SwitchType.BOTTOM_REVERSE_SWITCH:
                        m_device_name = ResourceHelper.GetString("c_SM23S_label");
                        break;
                    default:
                        m_device_name = ResourceHelper.GetString("c_SM23_generic_label");
                        break;
                }
            }
            else if (type.Equals("CSiennaSM2G"))
            {
                switch (this.m_sw_switch)
                {
                    case (byte)SwitchType.UNMARKED_SWITCH:
                        m_device_name = ResourceHelper.GetString("c_SM2GV_label");
                        break;
                    case (byte)SwitchType.ROCKER_SWITCH:
                        m_device_name = ResourceHelper.GetString("c_SM2G_label");
                        break;
                    case (byte)SwitchType.UPPER_REVERSE_SWITCH:
                        m_device_name = ResourceHelper.GetString("c_SM2GO_label");
                        break;
                    case (byte)SwitchType.BOTTOM_REVERSE_SWITCH:
                        m_device_name = ResourceHelper.GetString("c_SM2GS_label");
                        break;
                    default:
                        m_device_name = ResourceHelper.GetString("c_SM2G_generic_label");
                        break;
                }
            }
            else if (type.Equals("CSiennaSAM2L"))
            {
                switch (this.m_sw_switch)
                {
                    case (byte)SwitchType.UNMARKED_SWITCH:
                        m_device_name = ResourceHelper.GetString("c_SAM2L_unmarked_label");
                        break;
                    case (byte)SwitchType.ROCKER_SWITCH:
                        m_device_name = ResourceHelper.GetString("c_SAM2L_rocker_label");
                        break;
                    case (byte)SwitchType.UPPER_REVERSE_SWITCH:
                        m_device_name = ResourceHelper.GetString("c_SAM2L_reverse_label");
                        break;
                    case (byte)SwitchType.BOTTOM_REVERSE_SWITCH:
                        m_device_name = ResourceHelper.GetString("c_SAM2L_marked_label");
                        break;
                    default:
                        m_device_name = ResourceHelper.GetString("c_SAM2L_sensor_label");
                        break;
                }
            }
            else if (type.Equals("CSiennaSMN"))
            {
                CSiennaSMN cmobj = (CSiennaSMN)m_owner;
                // numMaxChannels is appended as a suffix. For example, 4 gives "(x4)", which the
                // old-style branch puts on a second line.
                string append_str = "(x" + Convert.ToString(cmobj.numMaxChannels) + ")";

                // Glass and seamless handsets name only the upper-reverse and bottom-reverse
                // switches, and use no channel suffix. Any other switch value leaves m_device_name
                // as it was.
                switch (this.m_sw_type)
                {
                    case (byte)HandsetType.HANDSET_TYPE_GLASS:
                    case (byte)HandsetType.HANDSET_TYPE_SEAMLESS:
                        switch (this.m_sw_switch)
                        {
                            case (byte)SwitchType.UPPER_REVERSE_SWITCH:
                                this.m_device_name = ResourceHelper.GetString("c_sw_rocker_label");
                                break;
                            case (byte)SwitchType.BOTTOM_REVERSE_SWITCH:
                                this.m_device_name = ResourceHelper.GetString("c_sw_marked_switch_label");
                                break;
                            default:
                                break;
                        }
                        break;
                    default:
                        // old SMN device, need to check switching behavior
                        switch (this.m_sw_switch)
                        {
                            case (byte)SwitchType.UNMARKED_SWITCH:
                                this.m_device_name = ResourceHelper.GetString("c_sw_unmarked_switch_label") + "\r\n" + append_str;
                                break;
                            case (byte)SwitchType.ROCKER_SWITCH:
                                this.m_device_name = ResourceHelper.GetString("c_sw_rocker_label") + "\r\n" + append_str;
                                break;
                            case (byte)SwitchType.UPPER_REVERSE_SWITCH:
                                this.m_device_name = ResourceHelper.GetString("c_sw_reverse_switch_label") + "\r\n" + append_str;
                                break;
                            case (byte)SwitchType.BOTTOM_REVERSE_SWITCH:
                                this.m_device_name = ResourceHelper.GetString("c_sw_marked_switch_label") + "\r\n" + append_str;
                                break;
                            default:
                                break;
                        }// End of Switch(this.m_sw_switch)
                        break;
                }// End of switch(this.m_sw_type)
                // Returning here means CSiennaSMN channels never receive the
                // default-switching-point suffix added below.
                return;
            }
            else
            {
                // Owners not listed above use the plain switch keys. The fallback is the generic
                // SM1 key.
                switch (this.m_sw_switch)
                {
                    case (byte)SwitchType.UNMARKED_SWITCH:
                        m_device_name = ResourceHelper.GetString("c_sw_unmarked_switch_label");
                        break;
                    case (byte)SwitchType.ROCKER_SWITCH:
                        m_device_name = ResourceHelper.GetString("c_sw_rocker_label");
                        break;
                    case (byte)SwitchType.UPPER_REVERSE_SWITCH:
                        m_device_name = ResourceHelper.GetString("c_sw_reverse_switch_label");
                        break;
                    case (byte)SwitchType.BOTTOM_REVERSE_SWITCH:
                        m_device_name = ResourceHelper.GetString("c_sw_marked_switch_label");
                        break;
                    default:
                        m_device_name = ResourceHelper.GetString("c_SM1_generic_label");
                        break;
                }
            }

            // Only a channel at element address 0 gets the extra default-switching-point line.
            // This runs after SetAddress has set the address.
            if (this.m_element_addr == 0)
                // This is the actual default switching point
                m_device_name = m_device_name + "\r\n" + ResourceHelper.GetString("c_sw_default_label");
            else
            {
                // Not The actual default switching point
            }
        }// End of SetDeviceName();

        /// <summary>
        /// Sets the label from the owner type alone, ignoring the switch type. For a CSiennaSMN
        /// owner, the label gains a second line such as "(x2)" from numMaxChannels.
        /// </summary>
        private void SetDeviceLabel()
        {
            string type = m_owner.GetType().Name;
            if (type.Equals("CSiennaSM2"))
            {
                m_label = ResourceHelper.GetString("c_SM2_generic_label");
            }
            else if (type.Equals("CSiennaSM23"))
            {
                m_label = ResourceHelper.GetString("c_SM23_generic_label");
            }
            else if (type.Equals("CSiennaSM2G"))
            {
                m_label = ResourceHelper.GetString("c_SM2G_generic_label");
            }
            else if (type.Equals("CSiennaSAM2L"))
            {
                m_label = ResourceHelper.GetString("c_SAM2L_sensor_label");
            }
            else if (type.Equals("CSiennaSMN"))
            {
                CSiennaSMN cmobj = (CSiennaSMN)m_owner;
                string append_str = "(x" + Convert.ToString(cmobj.numMaxChannels) + ")";
                m_label = ResourceHelper.GetString("c_switch_label") + "\r\n" + append_str;
            }
            else
            {
                // SM1 actuator
                m_label = ResourceHelper.GetString("c_SM1_generic_label");
            }
        }

        /// <summary>
        /// Derives this channel's switch type from the owner's switch type, the software version
        /// and, for version 7 and above, the owner type.
        /// </summary>
        private void SetSwitch()
        {
            int ownerSwitch = m_owner.m_sw_switch;
            // Below version 7, SM1 base devices take the switch type from m_sw_type, falling back
            // to the owner's switch. Other base types remap the owner's switch.
            if (SiennaDeviceUtils.GetSwVer(m_sw_ver) < 7)
            {
                if (this.m_base_type == (byte)BaseType.SIENNA_SM1_DEVICE)
                {
                    switch (this.m_sw_type)
                    {
                        case (byte)DeviceType.SM1_LOW_TX_VISIBLE_LIGHT:
                            m_sw_switch = (byte)SwitchType.ROCKER_SWITCH;
                            break;
                        case (byte)DeviceType.ROCKER_SWITCH_RU:
                            m_sw_switch = (byte)SwitchType.UPPER_REVERSE_SWITCH;
                            break;
                        case (byte)DeviceType.ROCKER_SWITCH_RD:
                            m_sw_switch = (byte)SwitchType.BOTTOM_REVERSE_SWITCH;
                            break;
                        default:
                            m_sw_switch = (byte)ownerSwitch;
                            break;
                    }
                }
                else
                {
                    // Unmarked becomes bottom-reverse and upper-reverse becomes unmarked. Rocker,
                    // bottom-reverse and unknown values pass through unchanged.
                    switch (ownerSwitch)
                    {
                        case (byte)SwitchType.UNMARKED_SWITCH:
                            m_sw_switch = (byte)SwitchType.BOTTOM_REVERSE_SWITCH;
                            break;
                        case (byte)SwitchType.ROCKER_SWITCH:
                            m_sw_switch = (byte)SwitchType.ROCKER_SWITCH;
                            break;
                        case (byte)SwitchType.UPPER_REVERSE_SWITCH:
                            m_sw_switch = (byte)SwitchType.UNMARKED_SWITCH;
                            break;
                        case (byte)SwitchType.BOTTOM_REVERSE_SWITCH:
                            m_sw_switch = (byte)SwitchType.BOTTOM_REVERSE_SWITCH;
                            break;
                        default:
                            m_sw_switch = (byte)ownerSwitch;
                            break;
                    }
                }
            }
            else
            {
                // 7, 8, 9
                string type = m_owner.GetType().Name;
                if (type.Equals("CSiennaSMN"))
                {
                    switch (this.m_sw_type)
                    {
                        case (byte)HandsetType.HANDSET_TYPE_GLASS:
                        case (byte)HandsetType.HANDSET_TYPE_SEAMLESS:
                            // For glass and seamless handsets, owner upper-reverse becomes rocker
                            // and bottom-reverse stays the same. Any other owner value leaves
                            // m_sw_switch as it was before this call.
                            switch (ownerSwitch)
                            {
                                case (byte)SwitchType.UPPER_REVERSE_SWITCH:
                                    m_sw_switch = (byte)SwitchType.ROCKER_SWITCH;
                                    break;
                                case (byte)SwitchType.BOTTOM_REVERSE_SWITCH:
                                    m_sw_switch = (byte)SwitchType.BOTTOM_REVERSE_SWITCH;
                                    break;
                                default:
                                    break;
                            }
                            break;
                        default:
                            m_sw_switch = (byte)ownerSwitch;
                            break;
                    }
                }
                else
                {
                    // From version 7 on, owners other than CSiennaSMN pass their switch type
                    // through unchanged.
                    m_sw_switch = (byte)ownerSwitch;
                }
            }// 7, 8, 9
        }

        /// <summary>
        /// Sets the operation permissions from the online, configured and domain-active flags.
        /// CSiennaSMN owners get extra overrides. The timer-control permission is always cleared.
        /// </summary>
        private void SetConfigure()
        {
            string typeOfOwner = m_owner.GetType().Name;
            m_timerControl_allowed = false;
            // While online, configuring and resetting are refused only for a configured device in
            // an inactive domain. Sending commands needs both an active domain and a configured
            // device.
            if (m_online)
            {
                //reset enable if offline domain;
                if (!m_domainIsActive && m_configured)
                {
                    m_config_allowed = false;
                    m_reset_allowed = false;
                }
                else
                {
                    m_config_allowed = true;
                    m_reset_allowed = true;
                }

                if (m_domainIsActive && m_configured)
                {
                    this.m_sendCmd_allowed = true;
                    if (typeOfOwner.Equals("CSiennaSMN"))
                    {
                        m_reset_channel_allowed = true;
                    }
                }
                else
                {
                    this.m_sendCmd_allowed = false;
                    // The channel-reset flag is touched only for CSiennaSMN owners while online.
                    // When offline, it keeps its earlier value.
                    if (typeOfOwner.Equals("CSiennaSMN"))
                    {
                        m_reset_channel_allowed = false;
                    }
                }
            }
            else
            {
                // Offline devices can't be configured, reset or sent commands.
                m_config_allowed = false;
                m_reset_allowed = false;
                this.m_sendCmd_allowed = false;
            }
            // The refresh permission ignores the online flag. It is refused only for a configured
            // device in an inactive domain.
            if(!m_domainIsActive && m_configured)
            {
                m_refresh_allowed = false;
            }else
                m_refresh_allowed = true;


            // overwrite, used for Global do not allow reset.
            if (typeOfOwner.Equals("CSiennaSMN"))
                m_reset_allowed = false;
        }

        /// <summary>
        /// Address changes need software version 4 or above, plus a device that is configured,
        /// online and in an active domain. CSiennaSMN owners are always refused, whatever the
        /// version.
        /// </summary>
        private void SetAddressChange()
        {
            string type = m_owner.GetType().Name;
            if (SiennaDeviceUtils.GetSwVer(m_sw_ver) >= 4)
            {
                if (m_configured && m_online && m_domainIsActive)
                    m_addrChange_allowed = true;
                else m_addrChange_allowed = false;
            }
            else
            {
                m_addrChange_allowed = false;
            }

            if (type.Equals("CSiennaSMN"))
                m_addrChange_allowed = false;
        }

        /// <summary>
        /// CSiennaSMN owners allow neither reversing nor changing the switch position.
        /// </summary>
        private void SetSwitchControl()
        {
            string type = m_owner.GetType().Name;
            if (type.Equals("CSiennaSMN"))
            {
                m_reverse_swPos_allowed = false;
                m_swPosChange_allowed = false;
            }
            else
            {
                // Reversing is always allowed here. A position change additionally needs version 5
                // or above and a configured, online device in an active domain.
                m_reverse_swPos_allowed = true;
                // Set SwitchMode, only supported by ver 5 and after
                if (SiennaDeviceUtils.GetSwVer(m_sw_ver) >= 5)
                {
                    if (m_configured && m_online && m_domainIsActive)
                        m_swPosChange_allowed = true;
                    else m_swPosChange_allowed = false;
                }
                else
                    m_swPosChange_allowed = false;
            }
        }

        private void SetDomainGenerate()
        {
            // Needs version 4 or above and an online device. The text offers to extend a
            // configured device or to create a new configuration. When refused, the text keeps its
            // previous value.
            if (SiennaDeviceUtils.GetSwVer(m_sw_ver) >= 4 && m_online)
            {
                m_domainGenerate_allowed = true;
                if (m_configured)
                    m_domainGenerate_text = ResourceHelper.GetString("c_extend_cfg_txt");
                else
                    m_domainGenerate_text = ResourceHelper.GetString("c_new_cfg_txt");
            }
            else
                m_domainGenerate_allowed = false;
        }

        /// <summary>
        /// Offsets either the group or the element address by the instance number. CSiennaSMN
        /// owners leave both addresses unchanged.
        /// </summary>
        private void SetAddress()
        {
            string type = m_owner.GetType().Name;
            if(type.Equals("CSiennaSMN"))
            {
            }
            else
            {
                CSiennaDevice dev;
                // With groups present, each instance takes its own group and shares the owner's
                // element. For example, owner group 3 with instance 2 gives group 4.
                if (m_group_count > 0)
                {
                    dev = m_owner;
                    m_group_addr = (byte)(m_instance_id + dev.m_group_addr - 1);
                    m_element_addr = dev.m_element_addr;
                }
                else
                {
                    dev = m_owner;
                    m_group_addr = dev.m_group_addr;
                    // Without groups, each instance shares the group and takes its own element.
                    // For example, owner element 5 with instance 3 gives 7. The byte cast wraps
                    // past 255 in an unchecked context.
                    m_element_addr = (byte)(m_instance_id + dev.m_element_addr - 1);
                }
            }
        }
        #endregion
    }
}
