/*
 * Models devices in three layers: a general device record, an actuator layer, and two
 * single-channel classes, CSiennaAM1C and CSiennaAM1CN, which mirror an owner device. The record
 * holds address bytes, version bytes, state bytes and permission flags. The actuator layer adds
 * control flags and helpers that turn a command byte into a state and a state into an image id. A
 * channel copies the owner's address and status fields when it is built and again on each Update,
 * then derives its own element address, current reading, image and permission flags from them.
 * Flag recomputation must come after that copy, because the flags read the copied online,
 * configured and domain fields. The two channel classes differ only in whether address changes
 * depend on the software version.
 */
using System;
using System.Collections;

namespace WelsaTro
{
    /// <summary>
    /// Summary description for CSiennaDevice.
    /// </summary>
    public class CSiennaDevice : CLonDevice
    {
        /// <summary>
        /// Address and identity bytes. Channel classes overwrite them with their owner's values in
        /// Init and Update, so edits made directly on a channel last only until its next Update.
        /// </summary>
        protected internal byte m_domain_id_low;
        protected internal byte m_nv_selector_hi;
        protected internal byte m_nv_selector_lo;
        protected internal byte m_sw_type;
        protected internal byte m_sw_ver;
        protected internal byte m_hw_ver;
        protected internal byte m_sw_switch;
        protected internal byte m_base_type;
        /// <summary>
        /// State code of the device. Channels take it from the owner or compute it with
        /// GetSwitchState. GetOnOffImageId and GetDeviceStatus treat 1 and 3 as on, and 0, 2 and
        /// any other value as off.
        /// </summary>
        protected internal byte m_device_state;
        protected byte m_set_state;
        /// <summary>
        /// m_online, m_configured and m_domainIsActive together decide most of the permission flags
        /// that the channel classes compute.
        /// </summary>
        protected internal bool m_online;
        protected internal bool m_configured;
        protected internal bool m_domainIsActive;
        protected internal byte m_group_addr;
        protected internal byte m_element_addr;
        protected int m_posX;
        protected int m_posY;
        protected internal bool m_has_sibling;
        protected int m_instance_id;
        protected internal CLonDevice m_parent;
        /// <summary>
        /// Permission flags exposed through getter-only properties. Init clears them, and derived
        /// classes recompute them from the online, configured and domain-active state.
        /// </summary>
        protected bool m_config_allowed;
        protected bool m_reset_allowed;
        protected bool m_addrChange_allowed;
        protected bool m_swPosChange_allowed;
        protected bool m_refresh_allowed;
        protected bool m_sendCmd_allowed;
        protected bool m_timerControl_allowed;
        protected bool m_domainGenerate_allowed = false;
        protected bool m_tempSet_allowed;
        protected bool m_calibrate_allowed;
        protected bool m_streetLighting;
        /// <summary>
        /// Caption shown with the domain-generate permission. It starts as the new-configuration
        /// text, and SetDomainGenerate only changes it while generation is allowed.
        /// </summary>
        protected string m_domainGenerate_text;
        protected byte m_sw_ver_upgrade;
        /// <summary>
        /// In the AM1C channels, m_device_state1 is the low byte and m_device_state2 the high byte
        /// of the current reading built by SetCurrentValue.
        /// </summary>
        protected internal byte m_device_state1;
        protected internal byte m_device_state2;
        protected internal byte m_device_state3;
        protected internal int m_group_count;
        protected bool m_dim_allowed;
        /// <summary>
        /// Channel classes copy this index from their owner, so it follows the owner's index rather
        /// than the channel's instance id.
        /// </summary>
        protected internal int m_channel_index;
        protected bool m_delete_allowed;
        protected bool m_reset_channel_allowed;
        protected bool m_PT1000 = false;

        
        #region "Public Properties"
        public byte domain_id_low
        {
            get { return m_domain_id_low; }
            set { m_domain_id_low = value; }
        }

        public byte nv_selector_hi
        {
            get { return m_nv_selector_hi;}
            set { m_nv_selector_hi = value;}
        }

        public byte nv_selector_lo
        {
            get { return m_nv_selector_lo;}
            set { m_nv_selector_lo = value;}
        }

        public byte group_addr
        {
            get { return m_group_addr;}
            set { m_group_addr = value;}
        }

        public byte element_addr
        {
            get { return m_element_addr;}
            set { m_element_addr = value;}
        }

        public byte sw_switch
        {
            get { return m_sw_switch;}
            set { m_sw_switch = value;}
        }

        public byte sw_type
        {
            get { return m_sw_type;}
            set { m_sw_type = value;}
        }

        public byte sw_ver
        {
            get { return m_sw_ver; }
            set { m_sw_ver = value; }
        }

        public byte hw_ver
        {
            get { return m_hw_ver;}
            set { m_hw_ver = value;}
        }

        public byte base_type
        {
            get { return m_base_type;}
            set { m_base_type = value;}
        }
        
        public byte device_state
        {
            get { return m_device_state; }
            set { m_device_state = value; }
        }

        public byte set_state
        {
            get { return m_set_state; }
            set { m_set_state = value; }
        }
        
        public bool online
        {
            get { return m_online; }
            set { m_online = value;}
        }
        
        public bool configured
        {
            get { return m_configured;	}
            set { m_configured = value; }
        }

        public bool domainIsActive
        {
            get { return m_domainIsActive; }
            set { m_domainIsActive = value; }
        }
        public CLonDevice parent
        {
            get { return m_parent;}
            set { m_parent = value;}
        }
        public int instance_id
        {
            get { return m_instance_id;}
            set { m_instance_id = value;}
        }
        
        /// <summary>
        /// Property name differs from its backing field m_has_sibling. The channel classes set it
        /// to false in Init.
        /// </summary>
        public bool sibling_exists
        {
            get { return m_has_sibling;}
            set { m_has_sibling = value;}
        }
        
        public int posX
        {
            get { return m_posX; }
            set { m_posX = value; }
        }

        public int posY
        {
            get { return m_posY; }
            set { m_posY = value; }
        }

        /// <summary>
        /// Read-only from outside. The value comes from SetConfigure in derived classes and stays
        /// false otherwise.
        /// </summary>
        public bool config_allowed
        {
            get { return m_config_allowed; }
        }

        public bool reset_allowed
        {
            get { return m_reset_allowed; }
        }

        public bool addrChange_allowed 
        {
            get { return m_addrChange_allowed; }
        }

        public bool swPosChange_allowed
        {
            get { return m_swPosChange_allowed; }
        }

        public bool refresh_allowed
        {
            get { return m_refresh_allowed; }
        }

        public bool sendCmd_allowed
        {
            get { return m_sendCmd_allowed; }
        }

        public bool timerControl_allowed
        {
            get { return m_timerControl_allowed; }
        }

        /// <summary>
        /// Read this together with domain_generate_text, which gives the caption that fits the
        /// current configured state.
        /// </summary>
        public bool domain_generate_allowed
        {
            get { return m_domainGenerate_allowed; }
        }

        public string domain_generate_text
        {
            get { return m_domainGenerate_text; }
        }

        public byte sw_ver_upgrade
        {
            get { return m_sw_ver_upgrade; }
            set { m_sw_ver_upgrade = value; }
        }

        public byte device_state1
        {
            get { return m_device_state1; }
            set { m_device_state1 = value; }
        }

        public byte device_state2
        {
            get { return m_device_state2; }
            set { m_device_state2 = value; }
        }


        public byte device_state3
        {
            get { return m_device_state3; }
            set { m_device_state3 = value; }
        }

        public bool tempSet_allowed
        {
            get { return m_tempSet_allowed; }
        }

        public bool calibrate_allowed
        {
            get { return m_calibrate_allowed; }
        }

        
        /// <summary>
        /// Channels copy the owner's group count only at construction. Update does not refresh it.
        /// </summary>
        public int grpCount 
        {
            get { return m_group_count;}
            set { m_group_count = value;}
        }


        public bool streetLightingModule
        {
            get { return m_streetLighting; }
        }

        public bool dim_allowed
        {
            get { return m_dim_allowed; }
        }

        public int channel_index
        {
            get { return this.m_channel_index; }
            set { this.m_channel_index = value; }
        }

        public bool delete_allowed
        {
            get { return this.m_delete_allowed; }
            set { this.m_delete_allowed = value; }
        }

        public bool reset_channel_allowed
        {
            get { return this.m_reset_channel_allowed; }
        }

        public bool PT1000Module
        {
            get { return this.m_PT1000; }
        }
        #endregion
        
        #region "Public Methods"
        /// <summary>
        /// Runs before any derived constructor body, so the defaults set by Init are in place
        /// before CSiennaActuator and the channel classes apply their own settings.
        /// </summary>
        public CSiennaDevice()
        {
            Init();
        }

        /// <summary>
        /// No-op in the base. Derived classes override it to re-sync themselves, and the channel
        /// classes pass false to keep a state set by UpdateState.
        /// </summary>
        public virtual void Update(bool updateState)
        { 
           
        }

        /// <summary>
        /// Throws NotImplementedException unless a derived class overrides it.
        /// </summary>
        public virtual ArrayList GetSiblingDevices()
        {
            throw (new NotImplementedException());
        }

        public virtual string GetDeviceStatus()
        {
            throw (new NotImplementedException());
        }

        /// <summary>
        /// Returns the device's own name. Channel classes override this to report their owner's
        /// name instead.
        /// </summary>
        public virtual string GetHwType()
        {
            return m_device_name;
        }
        
        #endregion

        #region "Abstract Methods"
        /// <summary>
        /// A standalone device is its own owner. The channel classes return the device they mirror.
        /// </summary>
        public virtual CSiennaDevice GetOwner()
        {
            return this; 
        }
        #endregion

        #region "Private Methods"
        private void Init()
        {
            this.m_domain_id_low = 0;
            this.m_nv_selector_hi = 0;
            this.m_nv_selector_lo = 0;
            this.m_group_addr = 0;
            this.m_element_addr = 0;
            this.m_hw_ver = 0;
            this.m_sw_ver = 0;
            this.m_sw_switch = 0;
            this.m_sw_type = 0;
            this.m_base_type = 0;

            this.m_online = false;
            this.m_configured = false;
            this.m_domainIsActive = false;
            this.m_has_sibling = false;
            this.m_device_state = 0;
            this.m_set_state = 0;

            // Instance ids start at 1. Channels compute element address as instance_id + owner
            // element address - 1, so instance 1 shares the owner's element address.
            this.m_instance_id = 1;
            this.m_posX = 0;
            this.m_posY = 0;

            this.m_config_allowed = false;
            this.m_reset_allowed = false;
            this.m_addrChange_allowed = false;
            this.m_swPosChange_allowed = false;
            this.m_refresh_allowed = false;
            this.m_sendCmd_allowed = false;
            this.m_timerControl_allowed = false;
            this.m_domainGenerate_allowed = false;

            this.m_streetLighting = false;
            this.m_dim_allowed = false;
            
            // Default caption, which matches what SetDomainGenerate picks for an unconfigured
            // device.
            this.m_domainGenerate_text = ResourceHelper.GetString("c_new_cfg_txt");
            
            this.m_sw_ver_upgrade = 0;

            this.m_device_state1 = 0;
            this.m_device_state2 = 0;
            this.m_device_state3 = 0;

            this.m_tempSet_allowed = false;
            this.m_calibrate_allowed = false;

            this.m_group_count = 0;
            this.m_image_id = 73;
            m_channel_index = 0;

            // Unlike the other permission flags set here, deletion defaults to allowed. Nothing
            // else in these classes changes it apart from the public setter.
            m_delete_allowed = true;

            this.m_reset_channel_allowed = false;
            this.m_PT1000 = false;
        }
        #endregion
    }

    /// <summary>
    /// Summary description for CSiennaActuator.
    /// </summary>
    public class CSiennaActuator : CSiennaDevice
    {
        /// <summary>
        /// Command permission flags for actuators. Init clears them all, and the channel classes
        /// turn on only control, on and off, and only when the device is online, configured and on
        /// an active domain.
        /// </summary>
        protected bool m_control_allowed;
        protected bool m_on_allowed;
        protected bool m_off_allowed;
        protected bool m_up_allowed;
        protected bool m_down_allowed;
        protected bool m_stop_allowed;
        protected bool m_dimValueSet_allowed;
        protected bool m_change_ballast_type_allowed;
        protected bool m_set_current_level_allowed;
        protected bool m_pulse_allowed;
        protected bool m_set_pos_allowed;
        protected bool m_set_runtime_allowed;
        protected bool m_set_threshold_allowed;
        protected bool m_dimmer_settings_allowed;

        public bool control_allowed 
        {
            get { return m_control_allowed; }
        }

        public bool on_allowed 
        {
            get { return m_on_allowed; }
        }

        public bool off_allowed 
        {
            get { return m_off_allowed; }
        }

        public bool up_allowed 
        {
            get { return m_up_allowed; }
        }

        public bool down_allowed 
        {
            get { return m_down_allowed; }
        }

        public bool stop_allowed 
        {
            get { return m_stop_allowed; }
        }

        public bool dimValueSet_allowed 
        {
            get { return m_dimValueSet_allowed; }
        }

        public bool change_ballast_type_allowed 
        {
            get { return m_change_ballast_type_allowed; }
        }

        public bool set_current_level_allowed
        {
            get { return m_set_current_level_allowed; }
        }

        public bool pulse_allowed 
        {
            get { return m_pulse_allowed; }
        }

        public bool set_pos_allowed 
        {
            get { return m_set_pos_allowed; }
        }

        public bool set_runtime_allowed 
        {
            get { return m_set_runtime_allowed; }
        }

        public bool set_threshold_allowed 
        {
            get { return m_set_threshold_allowed; }
        }

        public bool dimmer_settings_allowed
        {
            get { return m_dimmer_settings_allowed; }
        }

        /// <summary>
        /// By the time this runs, the base constructor has already run its own private Init. Each
        /// class's Init is private, so both run and neither replaces the other.
        /// </summary>
        public CSiennaActuator()
        {
            Init();
        }

        private void Init()
        {
            
            this.m_control_allowed = false;
            this.m_on_allowed = false;
            this.m_off_allowed = false;
            this.m_up_allowed = false;
            this.m_down_allowed = false;
            this.m_stop_allowed = false;
            this.m_dimValueSet_allowed = false;
            this.m_change_ballast_type_allowed = false;
            this.m_set_current_level_allowed = false;
            this.m_pulse_allowed = false;
            this.m_set_pos_allowed = false;
            this.m_set_runtime_allowed = false;
            this.m_set_threshold_allowed = false;
            this.m_dimmer_settings_allowed = false;
        }
        

        #region "Public Methods"
        /// <summary>
        /// Overrides the base no-op with a throw, so an actuator that is not overridden again fails
        /// on Update.
        /// </summary>
        public override void Update(bool updateState)
        {
            throw (new NotImplementedException());
        }
        
        /// <summary>
        /// Throws NotImplementedException unless overridden. The channel classes override it to
        /// apply a switching command locally.
        /// </summary>
        public virtual void UpdateState(byte cmnd)
        {
            throw (new NotImplementedException());
        }

        //State after a switching command or status report (1 = on, 0 = off), other commands keep the state
        protected byte GetSwitchState(byte cmnd)
        {
            // Switching ON, and status reports of on, dim up or dim down, all count as on (1). If
            // two command names share a value, the earlier check wins.
            if (cmnd == SiennaDeviceUtils.GetCmdValue("ON") || cmnd == SiennaDeviceUtils.GetCmdValue("STATUS_on") ||
                cmnd == SiennaDeviceUtils.GetCmdValue("STATUS_dim_up") || cmnd == SiennaDeviceUtils.GetCmdValue("STATUS_dim_down"))
                return 1;
            if (cmnd == SiennaDeviceUtils.GetCmdValue("OFF") || cmnd == SiennaDeviceUtils.GetCmdValue("STATUS_off"))
                return 0;
            // Toggle keeps only the low bit and flips it. For example, state 1 gives (1 & 1) ^ 1 =
            // 0, state 0 gives 1, and state 3 gives 0, so the higher bit is dropped.
            if (cmnd == SiennaDeviceUtils.GetCmdValue("SWITCH"))
                return (byte)((m_device_state & 1) ^ 1);
            // Commands that match none of the checks leave the state unchanged rather than
            // resetting it.
            return m_device_state;
        }

        //State of a shutter motor (0 = stop); STOP_GO (button released) is left to the module's status report
        protected byte GetMotorState(byte cmnd)
        {
            // Commanded and reported up-movement both map to the same actuator state value, read
            // through SiennaDeviceUtils and narrowed to a byte.
            if (cmnd == SiennaDeviceUtils.GetCmdValue("GO_UP") || cmnd == SiennaDeviceUtils.GetCmdValue("STATUS_go_up"))
                return (byte)SiennaDeviceUtils.GetActuatorStateValue("AM2_GO_UP");
            if (cmnd == SiennaDeviceUtils.GetCmdValue("GO_DOWN") || cmnd == SiennaDeviceUtils.GetCmdValue("STATUS_go_down"))
                return (byte)SiennaDeviceUtils.GetActuatorStateValue("AM2_GO_DOWN");
            // A blocked status report maps to the blocked-while-going-up state value.
            if (cmnd == SiennaDeviceUtils.GetCmdValue("STATUS_blocked"))
                return (byte)SiennaDeviceUtils.GetActuatorStateValue("AM2_GO_UP_BLOCK");
            if (cmnd == SiennaDeviceUtils.GetCmdValue("STOP") || cmnd == SiennaDeviceUtils.GetCmdValue("STATUS_stop"))
                return 0;
            // Unmatched commands, including STOP_GO, keep the current motor state until a status
            // report arrives.
            return m_device_state;
        }

        //Image ids: onId = on, onId + 1 = off, onId + 2 = offline
        protected int GetOnOffImageId(int onId)
        {
            // Offline takes priority over state. For example, with onId 5 an offline device shows
            // 7 whatever its state.
            if (!m_online)
                return onId + 2;
            // With onId 5 and the device online, state 1 or 3 gives 5, while state 0 or 2 gives 6.
            return (m_device_state == 1 || m_device_state == 3) ? onId : onId + 1;
        }

        /// <summary>
        /// Fixed image mapping for motor states: offline gives 14, states 0 and 1 give 13, state 2
        /// gives 11, state 3 gives 12, and anything else gives 15.
        /// </summary>
        protected int GetMotorImageId()
        {
            if (!m_online)
                return 14;
            switch (m_device_state)
            {
                case 0:
                case 1:
                    return 13;
                case 2:
                    return 11;
                case 3:
                    return 12;
                default:
                    return 15;
            }
        }
        
        public override ArrayList GetSiblingDevices()
        {
            throw (new NotImplementedException());
        }
        
        public override string GetDeviceStatus()
        {
            throw (new NotImplementedException());
        }
        
        public override string GetHwType()
        {
            throw (new NotImplementedException());
        }
        #endregion
        
        #region "Abstract Methods"
        /// <summary>
        /// Replaces the base's return this with a throw, so only actuators that override it again,
        /// such as the channel classes, can report an owner.
        /// </summary>
        public override CSiennaDevice GetOwner()
        {
            throw (new NotImplementedException());
        }
        #endregion
    }
    /// <summary>
    /// Summary description for CSiennaAM1C.
    /// </summary>
    public partial class CSiennaAM1C : CSiennaActuator
    {
        /// <summary>
        /// The device this channel mirrors. Init and Update dereference it, so it must be non-null
        /// when the constructor runs.
        /// </summary>
        private CSiennaDevice m_owner;
        /// <summary>
        /// Current reading assembled from the owner's two state bytes by SetCurrentValue.
        /// </summary>
        private ushort m_current;
        private int m_brightness;
        /// <summary>
        /// 16-bit threshold, set either through the property or from a byte pair by
        /// SetThresholdValue.
        /// </summary>
        private ushort m_threshold;
        private bool m_overloadProtection;

        #region "Public Properties"
        public CSiennaDevice owner
        {
            get { return m_owner;}
        }

        public ushort current
        {
            get { return m_current; }
        }

        public ushort threshold
        {
            get { return m_threshold; }
            set { m_threshold = value; }
        }

        public bool overloadProtection
        {
            get { return m_overloadProtection; }
            set { m_overloadProtection = value; }
        }
        #endregion

        /// <summary>
        /// The instance id and owner are assigned before Init because Init reads both, for the
        /// element address and for every copied field.
        /// </summary>
        public  CSiennaAM1C(CSiennaDevice owner,int instance_id)
        {
            m_instance_id = instance_id;
            m_owner = owner;
            Init();
        }

        #region "Public Methods"
        /// <summary>
        /// Re-syncs the channel after the owner changes. It copies the same fields as Init except
        /// the group count, and it does not touch m_label.
        /// </summary>
        public override void Update(bool updateState)
        {
            //Copy attributules from owner device 
            m_nid = m_owner.m_nid;
            m_domain_id_low = m_owner.m_domain_id_low;
            m_nv_selector_hi = m_owner.m_nv_selector_hi;
            m_nv_selector_lo = m_owner.m_nv_selector_lo;
            m_group_addr = m_owner.m_group_addr;
            // Example: owner element address 10 and instance 2 give 11. The byte cast wraps, so
            // owner 255 with instance 2 gives 256, which wraps to 0.
            m_element_addr = (byte)(m_instance_id + m_owner.m_element_addr - 1);
            m_hw_ver = m_owner.m_hw_ver;
            m_sw_ver = m_owner.m_sw_ver;
            m_sw_switch = m_owner.m_sw_switch;
            m_sw_type = m_owner.m_sw_type;
            m_base_type = m_owner.m_base_type;
            m_online = m_owner.m_online;
            m_configured = m_owner.m_configured;
            m_domainIsActive = m_owner.m_domainIsActive;
            m_parent = m_owner.m_parent;
            m_channel_index = m_owner.m_channel_index;

            // Passing false keeps the channel's own state, for example one set by UpdateState from
            // a command, instead of overwriting it with the owner's.
            if (updateState)
            {
                SetDeviceState();
            }

            //Set image ID
            SetImageId();
            SetCurrentValue();
            
            //Set name of device
            m_device_name = ResourceHelper.GetString("c_AM1C_label");
            
            // These permission methods read m_online, m_configured, m_domainIsActive and m_sw_ver,
            // so they must run after the copy above.
            SetControl();
            SetConfigure();
            SetAddressChange();
            m_swPosChange_allowed = false; //No switch position

            SetThresholdChange();
            SetDomainGenerate();
        }

        /// <summary>
        /// A channel has no siblings, so the list holds just this instance.
        /// </summary>
        public override ArrayList GetSiblingDevices()
        {
            ArrayList al = new ArrayList();
            //Add just me
            al.Add(this);

            return al;
        }

        public override string GetDeviceStatus()
        {
            string deviceStatus = "";
            // Offline short-circuits the rest, so neither configuration nor state text is added.
            if (m_online == false)
            {
                deviceStatus = ResourceHelper.GetString("c_device_offline");
            }
            else
            {
                deviceStatus = ResourceHelper.GetString("c_device_online");
                // An unconfigured device reports only that it is unconfigured, not its on/off
                // state.
                if (m_configured == false)
                {
                    deviceStatus = deviceStatus + " / " + ResourceHelper.GetString("c_dev_uncfg");
                }
                else
                {
                    // Follows the same rule as GetOnOffImageId: 1 and 3 mean on, everything else
                    // means off. For example, online, configured and state 3 gives the online
                    // text, " / ", then the on text.
                    switch (m_device_state)
                    {
                        case 0:
                            {
                                deviceStatus = deviceStatus + " / " + ResourceHelper.GetString("c_actor_off");
                                break;
                            }
                        case 1:
                            {
                                deviceStatus = deviceStatus + " / " + ResourceHelper.GetString("c_actor_on");
                                break;
                            }
                        case 2:
                            {
                                deviceStatus = deviceStatus + " / " + ResourceHelper.GetString("c_actor_off");
                                break;
                            }
                        case 3:
                            {
                                deviceStatus = deviceStatus + " / " + ResourceHelper.GetString("c_actor_on");
                                break;
                            }
                        default:
                            {
                                deviceStatus = deviceStatus + " / " + ResourceHelper.GetString("c_actor_off");
                                break;
                            }
                    }
                }
            }
            
            return deviceStatus;
        }

        public override string GetHwType()
        {
            // Reports the owner's name as the hardware type, while this channel's own name is the
            // AM1C label.
            return m_owner.m_device_name;
        }

        public override CSiennaDevice GetOwner()
        {
            return m_owner;
        }
        
        public void  SetThresholdValue(byte hiByte, byte loByte)
        {
            // Example: hiByte 0x01 and loByte 0x2C give 0x012C, which is 300.
            m_threshold = (ushort) ((hiByte << 8) | (loByte));
        }

        public override void UpdateState(byte cmnd)
        {
            // Changes only this channel's state and image. The owner and the permission flags are
            // not updated, and the next Update(true) replaces this state with the owner's.
            m_device_state = GetSwitchState(cmnd);
            SetImageId();
        }

        public void SetImageId()
        {
            // Uses base id 5, so the channel shows 5 when on, 6 when off and 7 when offline.
            m_image_id = GetOnOffImageId(5);
        }

        #endregion


        #region "Private Methods"
        /// <summary>
        /// Construction-time sync. It copies the owner's fields, including the group count, then
        /// derives switch, state, current and image in that order, and sets the permission flags
        /// last.
        /// </summary>
        private void Init()
        {
            //Copy attributules from owner device 
            m_nid = m_owner.m_nid;
            m_domain_id_low = m_owner.m_domain_id_low;
            m_nv_selector_hi = m_owner.m_nv_selector_hi;
            m_nv_selector_lo = m_owner.m_nv_selector_lo;
            m_group_addr = m_owner.m_group_addr;
            m_element_addr = (byte)(m_instance_id + m_owner.m_element_addr - 1);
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

            // A single channel never has siblings, which matches GetSiblingDevices returning only
            // itself.
            m_has_sibling = false;
            m_overloadProtection = false;

            SetSwitch();
            SetDeviceState();
            SetCurrentValue();
            SetImageId();
            
            //Set name of device
            m_device_name = m_label = ResourceHelper.GetString("c_AM1C_label");
            
            SetControl();
            SetConfigure();
            SetAddressChange();
            
            m_swPosChange_allowed = false; //No switch position
            SetThresholdChange();
            SetDomainGenerate();
        }
       
        private void SetDeviceName()
        {
            m_device_name = ResourceHelper.GetString("c_AM1C_label");
        }

        private void SetDeviceState()
        {
            // Takes the owner's state directly.
            m_device_state = m_owner.m_device_state;
            if (m_device_state == 0 || m_device_state == 2)
                m_current = 0;
        }

        private void SetControl()
        {
            // This is an on/off channel, so movement and dim-value commands are always disabled,
            // whatever the connection state.
            m_up_allowed = false;
            m_down_allowed = false;
            m_stop_allowed = false;
            m_dimValueSet_allowed = false;

            // Control, on/off and sending commands all need the device online, configured and on
            // an active domain. Losing any one of these disables all four.
            if(m_online && m_configured && m_domainIsActive)
            {
                m_control_allowed = true;
                m_on_allowed = true;
                m_off_allowed = true;
                m_sendCmd_allowed = true;
            }
            else
            {
                m_control_allowed = false;
                m_on_allowed = false;
                m_off_allowed = false;
                m_sendCmd_allowed = false;
            }
         }

        private void SetConfigure()
        {
            // Switch position changes and timer control are always off for this channel type.
            m_swPosChange_allowed = false;
            m_timerControl_allowed = false;

            if (m_online)
            {
                //Device is online 
                if (!m_domainIsActive && m_configured)
                {
                    //If domain is NOT active and device was configured (on that domain)
                    //-> device will be offline
                    m_config_allowed = false;
                    // A configured device whose domain is inactive is treated as unreachable, so
                    // configure and reset are blocked even though it reports online.
                    m_reset_allowed = false;
                }
                else
                {
                    // Covers an online device that is either unconfigured or on an active domain.
                    // For example, online, unconfigured and domain inactive still allows configure
                    // and reset.
                    m_config_allowed = true;
                    m_reset_allowed = true;
                }
            }
            else
            {
                //Device is offline
                m_config_allowed = false;
                m_reset_allowed = false;
            }

            //Refresh button enabled/disabled
            if (!m_domainIsActive && m_configured)
            {
                //If domain is NOT active and device was configured (on that domain)
                //-> device will be offline
                m_refresh_allowed = false;
            }
            else
            {
                // Refresh does not depend on m_online. An offline device that is configured on an
                // active domain can still be refreshed.
                m_refresh_allowed = true;
            }
        }


        private void SetAddressChange()
        {
            // Address changes require the version derived from m_sw_ver by
            // SiennaDeviceUtils.GetSwVer to be at least 4. Below that the flag stays false
            // whatever the connection state.
            if(SiennaDeviceUtils.GetSwVer(m_sw_ver) >= 4)
            {
                // Beyond the version check, the same three conditions as SetControl apply.
                if(m_configured && m_online && m_domainIsActive)
                {
                    m_addrChange_allowed = true;
                }
                else
                {
                    m_addrChange_allowed = false;
                }
            }
            else
            {
                m_addrChange_allowed = false;
            }
        }

        private void SetDomainGenerate()
        {
            // Generation needs a derived version of at least 8 and the device online. The
            // configured flag only picks the caption.
            if (SiennaDeviceUtils.GetSwVer(m_sw_ver) >= 8 )
            {
                if(m_online)
                {
                    m_domainGenerate_allowed = true;
                    if(m_configured)
                    {
                        // A configured device gets the extend-configuration caption, and an
                        // unconfigured one gets the new-configuration caption.
                        m_domainGenerate_text = ResourceHelper.GetString("c_extend_cfg_txt");
                    }
                    else
                    {
                        m_domainGenerate_text = ResourceHelper.GetString("c_new_cfg_txt");
                    }
                }
                else
                {
                    // While generation is disallowed, the caption keeps its previous value.
                    m_domainGenerate_allowed = false;
                }
            }
            else
            {
                m_domainGenerate_allowed = false;
            }
        }

        private void SetSwitch()
        {
            // Copies the owner's switch byte. Init calls this after already copying the same
            // field.
            m_sw_switch = m_owner.m_sw_switch;
        }

        private void SetSwitchControl()
        {
            m_swPosChange_allowed = false;
        }

        private void SetCurrentValue()
        {
            // Both bytes are stored on the channel before they are combined, so device_state1 and
            // device_state2 stay readable alongside current.
            m_device_state2 = m_owner.m_device_state2;
            m_device_state1 = m_owner.m_device_state1;

            // The high byte comes from state2 and the low byte from state1. For example, 0x01 and
            // 0xF4 give 0x01F4, which is 500.
            m_current = (ushort)((m_device_state2 << 8) | (m_device_state1));
        }

        //If AM1C module is configured and 
        //domain connection is ok (online - TRUE  and  domainIsActive - TRUE)
        private void SetThresholdChange()
        {
            if(m_configured && m_online &&  m_domainIsActive)
            {
                // Threshold changes follow the same three conditions as control and address
                // changes.
                m_set_threshold_allowed = true;
            }
            else
            {
                m_set_threshold_allowed = false;
            }
        }
        #endregion
    }

    public partial class CSiennaAM1CN : CSiennaActuator
    {
        /// <summary>
        /// Fields, properties and most methods mirror CSiennaAM1C. The difference is in
        /// SetAddressChange.
        /// </summary>
        private CSiennaDevice m_owner;
        private ushort m_current;
        private int m_brightness;
        private ushort m_threshold;
        private bool m_overloadProtection;

        #region "Public Properties"
        public CSiennaDevice owner
        {
            get { return m_owner; }
        }

        public ushort current
        {
            get { return m_current; }
        }

        public ushort threshold
        {
            get { return m_threshold; }
            set { m_threshold = value; }
        }

        public bool overloadProtection
        {
            get { return m_overloadProtection; }
            set { m_overloadProtection = value; }
        }
        #endregion

        /// <summary>
        /// The instance id and owner are set before Init for the same reason as in CSiennaAM1C:
        /// Init reads both.
        /// </summary>
        public CSiennaAM1CN(CSiennaDevice owner, int instance_id)
        {
            m_instance_id = instance_id;
            m_owner = owner;
            Init();
        }

        #region "Public Methods"
        /// <summary>
        /// Same re-sync order as CSiennaAM1C.Update: copy the owner fields, optionally take the
        /// owner's state, then recompute image, current, name and permission flags.
        /// </summary>
        public override void Update(bool updateState)
        {
            //Copy attributules from owner device 
            m_nid = m_owner.m_nid;
            m_domain_id_low = m_owner.m_domain_id_low;
            m_nv_selector_hi = m_owner.m_nv_selector_hi;
            m_nv_selector_lo = m_owner.m_nv_selector_lo;
            m_group_addr = m_owner.m_group_addr;
            // Same element address formula, including the byte wraparound: instance_id + owner
            // element address - 1.
            m_element_addr = (byte)(m_instance_id + m_owner.m_element_addr - 1);
            m_hw_ver = m_owner.m_hw_ver;
            m_sw_ver = m_owner.m_sw_ver;
            m_sw_switch = m_owner.m_sw_switch;
            m_sw_type = m_owner.m_sw_type;
            m_base_type = m_owner.m_base_type;
            m_online = m_owner.m_online;
            m_configured = m_owner.m_configured;
            m_domainIsActive = m_owner.m_domainIsActive;
            m_parent = m_owner.m_parent;
            m_channel_index = m_owner.m_channel_index;

            // Pass false to keep a state set by UpdateState rather than take the owner's.
            if (updateState)
            {
                SetDeviceState();
            }

            //Set image ID
            SetImageId();
            SetCurrentValue();

            //Set name of device
            m_device_name = ResourceHelper.GetString("c_AM1C_label");

            SetControl();
            SetConfigure();
            SetAddressChange();
            m_swPosChange_allowed = false; //No switch position

            SetThresholdChange();
            SetDomainGenerate();
        }

        /// <summary>
        /// Returns only this channel, as a single channel has no siblings.
        /// </summary>
        public override ArrayList GetSiblingDevices()
        {
            ArrayList al = new ArrayList();
            //Add just me
            al.Add(this);

            return al;
        }

        public override string GetDeviceStatus()
        {
            string deviceStatus = "";
            if (m_online == false)
            {
                deviceStatus = ResourceHelper.GetString("c_device_offline");
            }
            else
            {
                deviceStatus = ResourceHelper.GetString("c_device_online");
                if (m_configured == false)
                {
                    deviceStatus = deviceStatus + " / " + ResourceHelper.GetString("c_dev_uncfg");
                }
                else
                {
                    // States 1 and 3 report on, and all other states report off, consistent with
                    // the image mapping.
                    switch (m_device_state)
                    {
                        case 0:
                            {
                                deviceStatus = deviceStatus + " / " + ResourceHelper.GetString("c_actor_off");
                                break;
                            }
                        case 1:
                            {
                                deviceStatus = deviceStatus + " / " + ResourceHelper.GetString("c_actor_on");
                                break;
                            }
                        case 2:
                            {
                                deviceStatus = deviceStatus + " / " + ResourceHelper.GetString("c_actor_off");
                                break;
                            }
                        case 3:
                            {
                                deviceStatus = deviceStatus + " / " + ResourceHelper.GetString("c_actor_on");
                                break;
                            }
                        default:
                            {
                                deviceStatus = deviceStatus + " / " + ResourceHelper.GetString("c_actor_off");
                                break;
                            }
                    }
                }
            }

            return deviceStatus;
        }

        public override string GetHwType()
        {
            // Reports the owner's name, not this channel's label.
            return m_owner.m_device_name;
        }

        public override CSiennaDevice GetOwner()
        {
            return m_owner;
        }

        public void SetThresholdValue(byte hiByte, byte loByte)
        {
            // The high byte is shifted up 8 bits and OR-ed with the low byte. For example, 0x00
            // and 0x64 give 100.
            m_threshold = (ushort)((hiByte << 8) | (loByte));
        }

        public override void UpdateState(byte cmnd)
        {
            // Applies the command locally through GetSwitchState. The next Update(true) overwrites
            // this state with the owner's.
            m_device_state = GetSwitchState(cmnd);
            SetImageId();
        }

        public void SetImageId()
        {
            // Base image id 5 gives on 5, off 6 and offline 7.
            m_image_id = GetOnOffImageId(5);
        }

        #endregion


        #region "Private Methods"
        /// <summary>
        /// Same construction sync as CSiennaAM1C.Init, including the group count and label, and it
        /// runs after both base Init methods.
        /// </summary>
        private void Init()
        {
            //Copy attributules from owner device 
            m_nid = m_owner.m_nid;
            m_domain_id_low = m_owner.m_domain_id_low;
            m_nv_selector_hi = m_owner.m_nv_selector_hi;
            m_nv_selector_lo = m_owner.m_nv_selector_lo;
            m_group_addr = m_owner.m_group_addr;
            m_element_addr = (byte)(m_instance_id + m_owner.m_element_addr - 1);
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
            m_overloadProtection = false;

            SetSwitch();
            SetDeviceState();
            SetCurrentValue();
            SetImageId();

            //Set name of device
            m_device_name = m_label = ResourceHelper.GetString("c_AM1C_label");

            SetControl();
            SetConfigure();
            SetAddressChange();

            m_swPosChange_allowed = false; //No switch position
            SetThresholdChange();
            SetDomainGenerate();
        }

        private void SetDeviceName()
        {
            m_device_name = ResourceHelper.GetString("c_AM1C_label");
        }

        private void SetDeviceState()
        {
            // Takes the owner's state code as is.
            m_device_state = m_owner.m_device_state;
            if (m_device_state == 0 || m_device_state == 2)
                m_current = 0;
        }

        private void SetControl()
        {
            m_up_allowed = false;
            m_down_allowed = false;
            m_stop_allowed = false;
            m_dimValueSet_allowed = false;

            // Control, on, off and sending commands need online, configured and an active domain
            // all at once.
            if (m_online && m_configured && m_domainIsActive)
            {
                m_control_allowed = true;
                m_on_allowed = true;
                m_off_allowed = true;
                m_sendCmd_allowed = true;
            }
            else
            {
                m_control_allowed = false;
                m_on_allowed = false;
                m_off_allowed = false;
                m_sendCmd_allowed = false;
            }
        }

        private void SetConfigure()
        {
            m_swPosChange_allowed = false;
            m_timerControl_allowed = false;

            if (m_online)
            {
                //Device is online 
                if (!m_domainIsActive && m_configured)
                {
                    //If domain is NOT active and device was configured (on that domain)
                    //-> device will be offline
                    m_config_allowed = false;
                    m_reset_allowed = false;
                }
                else
                {
                    m_config_allowed = true;
                    m_reset_allowed = true;
                }
            }
            else
            {
                //Device is offline
                m_config_allowed = false;
                m_reset_allowed = false;
            }

            //Refresh button enabled/disabled
            if (!m_domainIsActive && m_configured)
            {
                //If domain is NOT active and device was configured (on that domain)
                //-> device will be offline
                m_refresh_allowed = false;
            }
            else
            {
                m_refresh_allowed = true;
            }
        }

        /// <summary>
        /// Unlike CSiennaAM1C, there is no software-version threshold here. Address changes depend
        /// only on configured, online and domain active.
        /// </summary>
        private void SetAddressChange()
        {
                if (m_configured && m_online && m_domainIsActive)
                {
                    m_addrChange_allowed = true;
                }
                else
                {
                    m_addrChange_allowed = false;
                }
        }

        private void SetDomainGenerate()
        {
            // Generation still requires a derived version of at least 8 and the device online.
            if (SiennaDeviceUtils.GetSwVer(m_sw_ver) >= 8 )
            {
                if (m_online)
                {
                    m_domainGenerate_allowed = true;
                    if (m_configured)
                    {
                        // The caption picks extend versus new by the configured flag. It is left
                        // unchanged when generation is disallowed.
                        m_domainGenerate_text = ResourceHelper.GetString("c_extend_cfg_txt");
                    }
                    else
                    {
                        m_domainGenerate_text = ResourceHelper.GetString("c_new_cfg_txt");
                    }
                }
                else
                {
                    m_domainGenerate_allowed = false;
                }
            }
            else
            {
                m_domainGenerate_allowed = false;
            }
        }

        private void SetSwitch()
        {
            m_sw_switch = m_owner.m_sw_switch;
        }

        private void SetSwitchControl()
        {
            m_swPosChange_allowed = false;
        }

        private void SetCurrentValue()
        {
            m_device_state2 = m_owner.m_device_state2;
            m_device_state1 = m_owner.m_device_state1;

            // The current is (state2 << 8) | state1. For example, state2 0x00 and state1 0x0A give
            // 10.
            m_current = (ushort)((m_device_state2 << 8) | (m_device_state1));
        }

        //If AM1C module is configured and 
        //domain connection is ok (online - TRUE  and  domainIsActive - TRUE)
        private void SetThresholdChange()
        {
            // Threshold editing follows the same three-way condition as control.
            if (m_configured && m_online && m_domainIsActive)
            {
                m_set_threshold_allowed = true;
            }
            else
            {
                m_set_threshold_allowed = false;
            }
        }
        #endregion
    }
}
