/*
 * Models a temperature sensor that belongs to an owning device and copies that device's network
 * identifiers, versions and online, configured and domain flags into its own inherited fields. The
 * constructor calls Init once, and Update later copies the owner's values again and reruns the
 * same Set steps, which derive the image, temperature, state and permission flags from the copied
 * values. Temperature arrives either through ProcessReportValue, which writes the two raw bytes
 * and the state to both this object and the owner, or through SetTemperature, which rebuilds it
 * from the owner's bytes. Because the owner is the shared store, both paths give the same reading.
 */
using System.Text;
using System.Collections;

namespace WelsaTro
{
    /// <summary>
    /// This class describes the Sienna Device 'PT1000' and is used for the temperature sensor device within the network
    /// It represents the Sienna Device Communication Structure
    /// </summary>
    public class CSiennaPT1000 : CSiennaSensor
    {
        //private declarations
        private CSiennaDevice m_owner;
        



        //public declarations
        public CSiennaDevice owner { get { return m_owner; } }

        /// <summary>
        /// Signed 16-bit reading built from the high and low state bytes; see SetTemperature and
        /// ProcessReportValue for the byte layout.
        /// </summary>
        private short m_temperature;
        /// <summary>
        /// These settings are only stored and returned through the properties below; the class's
        /// own methods neither derive nor check them, so no range is enforced here.
        /// </summary>
        private short m_min_send_time;
        private short m_max_send_time;
        private short m_send_delta;
        private short m_temp_offset;
        private short m_calibration_count;

        public short temperature
        {
            get { return m_temperature; }
            set { m_temperature = value; }
        }

        public short min_send_time
        {
            get { return m_min_send_time; }
            set { m_min_send_time = value; }
        }

        public short max_send_time
        {
            get { return m_max_send_time; }
            set { m_max_send_time = value; }
        }

        public short send_delta
        {
            get { return m_send_delta; }
            set { m_send_delta = value; }
        }

        public short temp_offset
        {
            get { return m_temp_offset; }
            set { m_temp_offset = value; }
        }

        public short calibration_count
        {
            get { return m_calibration_count; }
            set { m_calibration_count = value; }
        }


        #region methodes

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="owner">the owning device</param>
        /// <param name="instance_id">the instance id</param>
        public CSiennaPT1000(CSiennaDevice owner, int instance_id)
        {
            // Instance id and owner must be set before Init runs, because Init reads both to
            // compute the element address and copy the identifiers.
            m_instance_id = instance_id;
            m_owner = owner;
            Init();

        }

        #region methodes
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
            m_group_addr = m_owner.m_group_addr;
            // The child's element address is offset from the owner's: instance 1 with owner
            // element 10 gives 10, and instance 2 gives 11; the byte cast wraps past 255.
            m_element_addr = (byte)(m_instance_id + m_owner.m_element_addr - 1);
            m_hw_ver = m_owner.m_hw_ver;
            m_sw_ver = m_owner.m_sw_ver;
            m_sw_type = m_owner.m_sw_type;
            m_base_type = m_owner.m_base_type;
            // The online, configured and domain flags must be copied before the Set calls below,
            // which branch on them.
            m_online = m_owner.m_online;
            m_configured = m_owner.m_configured;
            m_domainIsActive = m_owner.m_domainIsActive;
            m_parent = m_owner.m_parent;
            m_channel_index = m_owner.m_channel_index;
            m_device_state = (byte)m_owner.m_device_state;

            //own updates;
            SetImageId();
            // Unlike Init, Update leaves m_label, m_sw_switch, m_group_count and m_has_sibling as
            // Init set them, and the updateState argument does not change what is refreshed.
            m_device_name = ResourceHelper.GetString("c_PT1000_label");
            SetTemperature();
            SetDeviceState();
            SetConfigure();
            SetAddressChange();
            SetDomainGenerate();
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
                    // Only state 1 reports on, while 0 and any other value report off; for
                    // example, online, configured and state 1 gives the online, configured and on
                    // texts joined by " / ".
                    switch (m_device_state)
                    {
                        case 0:
                            state += " / " + ResourceHelper.GetString("c_PT1000_off");
                            break;
                        case 1:
                            state += " / " + ResourceHelper.GetString("c_PT1000_on");
                            break;
                        default:
                            state += " / " + ResourceHelper.GetString("c_PT1000_off");
                            break;
                    }
                }
            }
            return state;
        }


        /// <summary>
        /// Returns 0 for every button and press state, so this sensor produces no command.
        /// </summary>
        public override byte GetCommand(bool mouseDown, int sensorButton)
        {
            return 0;

        }


        /// <summary>
        /// gets the hardware type information 
        /// </summary>
        /// <returns>the hardware device name which is more than one actuator sensor could be attached to</returns>
        public override string GetHwType()
        {
            // Reports the owner's name, which identifies the hardware the sensor sits on, rather
            // than this sensor's own label.
            return m_owner.m_device_name;
        }

        public override CSiennaDevice GetOwner()
        {
            return m_owner;
        }
        #endregion

        public void SetImageId()
        {
            // Image 61 when offline and 60 when online, whatever the configured flag holds.
            if (m_online == false)
            {
                m_image_id = 61;
            }
            else
            {
                if (m_configured == true)
                {
                    m_image_id = 60;
                }
                else
                {
                    m_image_id = 60;
                }
            }
        }


        public void ProcessReportValue(byte high_byte, byte low_byte , byte state)
        {
            // The state and raw bytes are written to the owner as well, so a later Update, which
            // reads the owner again through SetDeviceState and SetTemperature, gives this same
            // reading instead of older values.
            m_device_state = state;
            m_owner.m_device_state = state;

            m_device_state2 = high_byte;
            m_owner.m_device_state2 = high_byte;
            m_device_state1 = low_byte;
            m_owner.m_device_state1 = low_byte;

            // The high byte is shifted left by 8 and ORed with the low byte, and the short cast
            // makes values from 0x8000 up negative in the default unchecked context; for example,
            // bytes 0x01 and 0x2C give 300, and 0xFF and 0x38 give -200.
            m_temperature = (short)(m_device_state2 << 8 | m_device_state1);
        }


        #endregion
        #region private methods



        /// <summary>
        /// sets the inital state of all class properties (device is ready to be configured)
        /// </summary>
        private void Init()
        {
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
            // The sensor is marked as having no siblings, which matches GetSiblingDevices
            // returning a list with only itself.
            m_has_sibling = false;
            m_device_state = m_owner.m_device_state;

                // Init also sets m_label, which Update never touches; these steps rely on the
                // flags copied above.
                SetImageId();
                m_device_name = ResourceHelper.GetString("c_PT1000_label");
                m_label = ResourceHelper.GetString("c_PT1000_label");
                SetTemperature();
                SetDeviceState();
                SetConfigure();
                SetAddressChange();
                SetDomainGenerate();


        }



        /// <summary>
        /// sets the device name
        /// </summary>
        private void SetDeviceName()
        {
            m_device_name = ResourceHelper.GetString("c_PT1000_label");
        }


        /// <summary>
        /// sets the device label
        /// </summary>
        private void SetDeviceLabel()
        {
            m_label = ResourceHelper.GetString("c_PT1000_label");
        }



        private void SetConfigure()
        {
            // The timer-control flag is always cleared and the PT1000 flag always set, whatever
            // the online state.
            m_timerControl_allowed = false;

            m_PT1000 = true;

            if (m_online == true)
            {
                bool domainActive = m_domainIsActive;

                // While online, configure and reset are refused only for a configured device whose
                // domain is inactive, and sending commands needs both an active domain and a
                // configured device.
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
                    m_sendCmd_allowed = true;
                }
                else
                {
                    m_sendCmd_allowed = false;
                }

            }
            else
            {
                // Offline disables configure, reset and sending commands.
                m_config_allowed = false;
                m_reset_allowed = false;
                m_sendCmd_allowed = false;
            }

             // Refresh is decided apart from the online flag and is blocked only for a configured
             // device with an inactive domain.
             if ((m_domainIsActive == false) && (m_configured == true))
            {
                m_refresh_allowed = false;

            }
            else
            {
                m_refresh_allowed = true;
            }


        }


        private void SetAddressChange()
        {
            bool allowed = false;

            // Address change needs a software version of at least 4, as returned by
            // SiennaDeviceUtils.GetSwVer, plus configured, online and an active domain; if any
            // condition is missing, the flag is cleared.
            if ( (SiennaDeviceUtils.GetSwVer(m_sw_ver) >= 4) && (m_configured == true) && (m_online == true) && (m_domainIsActive == true))
            {
                allowed = true;
            }

            else
            {
                allowed = false;
            }

            m_addrChange_allowed = allowed;
        }

        private void SetDomainGenerate()
        {
            bool allowed = false;
            //set flags
            if ((SiennaDeviceUtils.GetSwVer(m_sw_ver) >= 4) && (m_online == true))
            {
                allowed = true;

                // Domain generation needs version 4 or higher and online. The text offers
                // extending the configuration when the device is configured, or a new one
                // otherwise, and it is left as it was when generation is not allowed.
                if (m_configured == true)
                {
                    m_domainGenerate_text = ResourceHelper.GetString("c_extend_cfg_txt");
                }
                else
                {
                    m_domainGenerate_text = ResourceHelper.GetString("c_new_cfg_txt");

                }
            }
     
        m_domainGenerate_allowed = allowed;
        }
        #endregion

        private void SetDeviceState()
        {
            // Copies the owner's state, and the byte cast keeps only its low 8 bits.
            m_device_state = (byte)m_owner.m_device_state;
        }

        private void SetTemperature()
        {

            // Reads the raw bytes from the owner rather than from this object, so a report that
            // ProcessReportValue stored on the owner is what gets rebuilt here.
            m_device_state2 = (byte)m_owner.m_device_state2;
            m_device_state1 =(byte)m_owner.m_device_state1;
            m_temperature = (short)(m_device_state2 << 8 | m_device_state1);
        }




    }
}
