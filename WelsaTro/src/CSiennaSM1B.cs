/*
 * Mirrors an owning CSiennaDevice as a single switch sensor. The constructor's Init copies the
 * owner's address, version, online and domain fields, then derives the switch mode, image, name,
 * label and allowed operations from them. Update repeats the copy and derivation so the sensor
 * follows later changes to the owner, while keeping its toggle state and label. The switch mode is
 * always forced to the marked setting, with the owner's own mode saved in cont_state, so
 * GetCommand maps presses by button index. Several setters read values written by earlier ones, so
 * the call order in Init and Update matters.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace WelsaTro
{
  public class CSiennaSM1B : CSiennaSensor  {

        /// <summary>
        /// Device whose fields this sensor mirrors; it is set once in the constructor and read
        /// again on every Update.
        /// </summary>
        private CSiennaDevice m_owner;
        /// <summary>
        /// Previous toggle command for the rocker case on element address 0. Init starts it at 1,
        /// so the first press sends 2 and the next press sends 1.
        /// </summary>
        private byte m_lastCommand;
        /// <summary>
        /// Holds the owner's raw switch mode as copied by SetSwitch, because m_sw_switch itself is
        /// overwritten with 3.
        /// </summary>
        private byte m_cont_state;

        public byte cont_state {
            get { return m_cont_state;}
            set { m_cont_state = value;}
        }

        public CSiennaDevice owner {
            get { return m_owner; }
        }


        /// <summary>
        /// Owner and instance are stored before Init, because Init reads both to compute the
        /// element address and to copy the owner's fields.
        /// </summary>
        public CSiennaSM1B(CSiennaDevice owner, int instance_id) {
            m_instance_id = instance_id;
            m_owner = owner;
            Init();
        }

        #region public methods
        /// <summary>
        /// Recopies the owner's state and reruns the derived settings. m_sw_ver and the online,
        /// configured and domain flags must be copied before SetConfigure, SetAddressChange,
        /// SetSwitchControl and SetDomainGenerate read them.
        /// </summary>
        public override void Update([MarshalAs(UnmanagedType.U1)] bool updateState) {
            m_nid = m_owner.m_nid;
            m_domain_id_low = m_owner.m_domain_id_low;
            m_nv_selector_hi = m_owner.m_nv_selector_hi;
            m_nv_selector_lo = m_owner.m_nv_selector_lo;
            m_group_addr = m_owner.m_group_addr;
            // Element address is offset from the owner's by instance minus one: instance 1 on an
            // owner at 5 gives 5, and instance 2 gives 6. The byte cast keeps only the low eight
            // bits of the sum.
            m_element_addr = (byte)(m_instance_id + m_owner.m_element_addr - 1);
            m_hw_ver = m_owner.m_hw_ver;
            m_sw_ver = m_owner.m_sw_ver;
            m_sw_type = m_owner.m_sw_type;
            m_base_type = m_owner.m_base_type;
            m_online = m_owner.m_online;
            m_configured = m_owner.m_configured;
            m_domainIsActive = m_owner.m_domainIsActive;
            m_parent = m_owner.m_parent;
            m_channel_index = m_owner.m_channel_index;
            m_device_state = m_owner.m_device_state;
            
            //copy devices properties
            SetSwitch();
            // SetSwitch has just rewritten m_sw_switch, so the image and the name below are
            // derived from the forced marked mode.
            SetImageId();
            SetDeviceName();
            SetConfigure();
            SetAddressChange();
            SetSwitchControl();
            SetDomainGenerate();
        }

        /// <summary>
        /// Turns a press or release into a command byte for the current switch mode, with 0 meaning
        /// nothing to send. After Init or Update m_sw_switch is 3, so this sensor takes the marked
        /// branch: pressing button 1 gives 2, pressing button 0 gives 1, and any other button or a
        /// release gives 0.
        /// </summary>
        public override byte GetCommand([MarshalAs(UnmanagedType.U1)] bool mouseDown, int sensorButton) {
            byte commandId = 0;
            switch (m_sw_switch) {
                case 0: //single / unmarked switch
                    if (mouseDown)
                        commandId = 3;
                    break;
                case 1: //rocker / rocker switch
                    if (mouseDown) {
                        // Element address 0 toggles: with m_lastCommand at 1 a press yields 2 and
                        // stores it, and the next press yields 1. Other addresses send 4 on press
                        // and 8 on release.
                        if (m_element_addr == 0) {
                            switch (m_lastCommand) {
                                case 1:
                                    commandId = 2; //OFF
                                    break;
                                case 2:
                                    commandId = 1; //ON
                                    break;
                            }
                            m_lastCommand = commandId;
                        } else {
                            commandId = 4; //DOWN
                        }
                    } else if (m_element_addr != 0) {
                        commandId = 8; // OFF/RELEASE
                    }
                    break;
                case 2: //reverse / reverse switch
                    if (mouseDown) {
                        if (sensorButton == 1)
                            commandId = 1;
                        else if (sensorButton == 0)
                            commandId = 2;
                    }
                    break;
                case 3: //double / marked switch
                    if (mouseDown) {
                        if (sensorButton == 1)
                            commandId = 2;
                        else
                            commandId = (sensorButton == 0) ? ((byte)1) : commandId;
                    }
                    break;
            }
            return commandId;
        }

        /// <summary>
        /// Returns a one-entry list holding only this sensor.
        /// </summary>
        public override ArrayList GetSiblingDevices() {
            ArrayList retValue = new ArrayList();
            retValue.Add(this);
            return retValue;
        }
        
        /// <summary>
        /// When offline, only the offline text is returned. When online, the configured or
        /// unconfigured text is appended after a slash.
        /// </summary>
        public override String GetDeviceStatus() {
            string status = "";
            if (m_online == false) {
                status = ResourceHelper.GetString("c_device_offline");
            } else {
                status = ResourceHelper.GetString("c_device_online");
                if (m_configured == false)
                    status += " / " + ResourceHelper.GetString("c_dev_uncfg");
                else
                    status += " / " + ResourceHelper.GetString("c_dev_cfg");
            }
            return status;
        }

        /// <summary>
        /// Hardware type is the owner's device name.
        /// </summary>
        public override  String GetHwType() {
            return m_owner.m_device_name;
        }

        public override  CSiennaDevice GetOwner() {
            return m_owner;
        }

        /// <summary>
        /// Image id comes from the base GetSwitchImageId with four fixed indexes. Call it only
        /// after SetSwitch so that m_sw_switch is current.
        /// </summary>
        public void SetImageId() {
            m_image_id = GetSwitchImageId(28, 30, 32, 26);
        }
        #endregion
        #region private members
        /// <summary>
        /// Unlike Update, Init also copies m_group_count, clears m_has_sibling, seeds m_lastCommand
        /// with 1 and sets the label once.
        /// </summary>
        private void Init() {
            //copy devices properties
            m_nid = m_owner.m_nid;
            m_domain_id_low = m_owner.m_domain_id_low;
            m_nv_selector_hi = m_owner.m_nv_selector_hi;
            m_nv_selector_lo = m_owner.m_nv_selector_lo;
            m_group_addr = m_owner.m_group_addr;
            m_element_addr = (byte)(m_instance_id + m_owner.m_element_addr - 1);
            m_hw_ver = m_owner.m_hw_ver;
            m_sw_ver = m_owner.m_sw_ver;
            m_sw_type = m_owner.m_sw_type;
            m_base_type = m_owner.m_base_type;
            m_online = m_owner.m_online;
            m_configured = m_owner.m_configured;
            m_domainIsActive = m_owner.m_domainIsActive;
            m_parent = m_owner.m_parent;
            m_group_count = m_owner.m_group_count;
            m_channel_index = m_owner.m_channel_index;
            m_has_sibling = false;
            m_lastCommand = 1;
            m_device_state = m_owner.m_device_state;
            
            //copy devices properties
            SetSwitch();
            SetImageId();
            SetDeviceName();
            m_label = ResourceHelper.GetString("c_SM1B_generic_label");
            
            SetConfigure();
            SetAddressChange();
            SetSwitchControl();
            SetDomainGenerate();

        }

        private void SetDeviceName() {
            // Exact runtime type name test, so only a plain CSiennaDevice owner picks a
            // mode-specific name, and a subclass does not. With m_sw_switch forced to 3, it
            // resolves to the marked switch label.
            if (m_owner.GetType().Name.Equals("CSiennaDevice")) {//this is generic device
                switch (this.m_sw_switch) {
                    case 0:
                        m_device_name = ResourceHelper.GetString("c_sw_unmarked_switch_label"); //SM1B Unmarked
                        break;
                    case 1:
                        m_device_name = ResourceHelper.GetString("c_sw_rocker_label"); //SM2B Rocker
                        break;
                    case 2:
                        m_device_name = ResourceHelper.GetString("c_sw_reverse_switch_label"); //SM1B Reverse
                        break;
                    case 3:
                        m_device_name = ResourceHelper.GetString("c_sw_marked_switch_label"); //SM1B Marked
                        break;
                    default:
                        m_device_name = ResourceHelper.GetString("c_SM1B_generic_label"); //SM1B
                        break;
                }
            } //no other device hierarchies
            else {
                m_device_name = ResourceHelper.GetString("c_SM1B_generic_label"); //SM1B
            }

            // Element address 0 marks the default object, and its name gets a second line with the
            // default label.
            if (m_element_addr == 0) {//default object
                m_device_name += "\r\n" + ResourceHelper.GetString("c_sw_default_label");
            }
        }

        private void SetDeviceLabel() {
            m_label = ResourceHelper.GetString("c_SM1B_generic_label"); //SM1B
        }

        /// <summary>
        /// Saves the owner's mode in cont_state and always sets m_sw_switch to 3, whatever the
        /// owner reports.
        /// </summary>
        private void SetSwitch() {
            byte sw_switch = m_owner.m_sw_switch;
            m_sw_switch = 3; //force to SM1B marked
            cont_state = sw_switch;
        }

        /// <summary>
        /// When online, configuration and reset are allowed unless the domain is inactive and the
        /// device is configured, and sending commands needs both an active domain and a configured
        /// device. When offline, all three are off. Refresh is off only for configured devices on
        /// an inactive domain, online or not, and timer control is always off.
        /// </summary>
        private void SetConfigure() {
            m_timerControl_allowed = false;
            if (m_online) {//online devices
                bool active = m_domainIsActive;
                if (active == false && m_configured == true) {
                    //if domain isn't active and device is configured we can't change its configuration
                    m_config_allowed = false;
                    m_reset_allowed = false;
                } else {
                    m_config_allowed = true;
                    m_reset_allowed = true;
                }

                if (active == true && m_configured == true) {
                    m_sendCmd_allowed = true;
                } else {
                    m_sendCmd_allowed = false;
                }
            } else {//offline devices
                m_config_allowed = false;
                m_reset_allowed = false;
                m_sendCmd_allowed = false;
            }
            if (m_domainIsActive == false && m_configured == true)
                //don't refresh configured devices on disabled domains
                m_refresh_allowed = false;
            else
                m_refresh_allowed = true;
        }

        /// <summary>
        /// Address change needs software version 4 or more, a configured and online device, and an
        /// active domain. GetSwVer turns the raw m_sw_ver into the number compared here.
        /// </summary>
        private void SetAddressChange() {
            if (SiennaDeviceUtils.GetSwVer(m_sw_ver) >= 4 && this.m_configured == true && m_online == true && m_domainIsActive) {
                m_addrChange_allowed = true;
            } else {
                m_addrChange_allowed = false;
            }
        }

        /// <summary>
        /// Switch position change needs version 5 or more plus the same state checks as address
        /// change. Reverse switch position depends only on the version being 7 or more.
        /// </summary>
        private void SetSwitchControl() {
            int sw_ver = SiennaDeviceUtils.GetSwVer(m_sw_ver);
            if (sw_ver >= 5 && this.m_configured == true && m_online == true && m_domainIsActive) {
                m_swPosChange_allowed = true;
            } else {
                m_swPosChange_allowed = false;
            }

            if (sw_ver >= 7) {
                m_reverse_swPos_allowed = true;
            } else {
                m_reverse_swPos_allowed = false;
            }
        }

        /// <summary>
        /// With version 4 or more and the device online, domain generation is allowed. Its text
        /// offers a new configuration for unconfigured devices or an extension for configured ones.
        /// When it is not allowed, m_domainGenerate_text keeps its previous value.
        /// </summary>
        private void SetDomainGenerate() {
            if (SiennaDeviceUtils.GetSwVer(m_sw_ver) >= 4 && m_online == true) {
                m_domainGenerate_allowed = true;
                if (this.m_configured == false) { //new
                    m_domainGenerate_text = ResourceHelper.GetString("c_new_cfg_txt");
                } else { //existing device
                    m_domainGenerate_text = ResourceHelper.GetString("c_extend_cfg_txt");
                }
            } else {
                m_domainGenerate_allowed = false;
            }
        }
        #endregion
    }
}
