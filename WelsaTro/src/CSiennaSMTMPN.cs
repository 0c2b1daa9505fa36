/*
 * Models a temperature sensor channel that mirrors a parent device and decodes temperature and
 * calibration values packed into its state bytes. Init and Update copy the parent's identity,
 * status and all three state bytes, then run a Set* chain for name, image id and permission flags.
 * Values are fixed-point, with whole degrees shifted left by 2. GetTemperature reads
 * m_device_state1, setPoint uses m_device_state2, and GetOffset and SetOffset use m_device_state
 * with bit 0x40 as the sign; Update later overwrites local changes from the parent.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace WelsaTro
{
    /// <summary>
    /// Summary description for CSiennaSMTMPN.
    /// </summary>
    public class CSiennaSMTMPN : CSiennaSensor
    {
        // Private Fields
        private CSiennaDevice m_owner;
        //respresnt no block, block for 0 degrees or block for 3 degrees in Set porint temperature
        private int m_blocked_state;

        // Public Properties
        public CSiennaDevice owner
        {
            get{ return m_owner;}
        }
        /// <summary>
        ///  This property stores information of the threshold temperature 
        /// that is used for comparison with the temperature sensed .
        /// </summary>
        public int setPoint
        {
            // Whole degrees sit above the two low bits: setting 21 stores 84, and reading 84 gives
            // 21. Only 0 to 63 survive the byte cast, so 64 stores 0.
            get{ return this.m_device_state2 >> 2;}
            set{ this.m_device_state2 = (byte) (value << 2);}
        }
        public int blocked_state
        {
            get{ return this.m_blocked_state;}
            set{ this.m_blocked_state = value;}
        }

        public int supports_pwm
        {
            get
            {
                int supports_pwm;
                // Computed on each read: 1 when m_sw_type is 7 or more, 0 otherwise.
                if(this.m_sw_type < 7 )
                    supports_pwm = 0;
                else
                    supports_pwm = 1;
                return supports_pwm;
            }
        }
        public CSiennaSMTMPN( CSiennaDevice owner, int instance_id )
        {
            this.m_instance_id = instance_id;
            this.m_owner = owner;
            this.Init();
        }
        /// <summary>
        /// Copies all three state bytes from the parent, overwriting anything written through
        /// setPoint or SetOffset; blocked_state is left as it is.
        /// </summary>
        public override void Update([MarshalAs(UnmanagedType.U1)] bool updateState )
        {
            this.m_nid = this.m_owner.m_nid;
            this.m_domain_id_low = this.m_owner.m_domain_id_low;
            this.m_nv_selector_hi = this.m_owner.m_nv_selector_hi;
            this.m_nv_selector_lo = this.m_owner.m_nv_selector_lo;
            this.m_group_addr = this.m_owner.m_group_addr;
            this.m_element_addr = (byte)(this.m_instance_id + this.m_owner.m_element_addr - 1);
            this.m_hw_ver = this.m_owner.m_hw_ver;
            this.m_sw_ver = this.m_owner.m_sw_ver;
            this.m_sw_type = this.m_owner.m_sw_type;
            this.m_base_type = this.m_owner.m_base_type;
            this.m_online = this.m_owner.m_online;
            this.m_configured = this.m_owner.m_configured;
            this.m_domainIsActive = this.m_owner.m_domainIsActive;
            this.m_parent = this.m_owner.m_parent;
            this.m_channel_index = this.m_owner.m_channel_index;
            this.m_device_state = this.m_owner.m_device_state;
            this.m_device_state1 = this.m_owner.m_device_state1;
            this.m_device_state2 = this.m_owner.m_device_state2;
            this.SetSwitch();
            this.SetImageId();
            this.SetDeviceName();
            this.SetConfigure();
            this.SetAddressChange();
            this.SetSwitchControl();
            this.SetDomainGenerate();
            this.SetTempControl();

        }
        public override byte GetCommand([MarshalAs(UnmanagedType.U1)] bool mouseDown, int sensorButton)
        {
            // Returns 0 for every button and press state.
            return 0;
        }
        public override ArrayList GetSiblingDevices()
        {
            ArrayList siblings = new ArrayList();
            
            siblings.Add( this );

            return siblings;
        }
        public override string GetDeviceStatus( )
        {
            string status;
            if(!this.m_online)
                status = ResourceHelper.GetString("c_device_offline");
            else
            {
                status = ResourceHelper.GetString("c_device_online");
                if(!this.m_configured)
                    status = status + " / " + ResourceHelper.GetString("c_dev_uncfg");
                else
                {
                    status = status + " / " + ResourceHelper.GetString("c_dev_cfg");
                    // The blocked-state suffix is added only when online and configured: 1 and 2
                    // append the matching thermostat text, and other values append nothing.
                    switch(this.m_blocked_state)
                    {
                        case 1:
                            status = status + " / " +ResourceHelper.GetString("c_thermostat_0K");
                            break;
                        case 2:
                            status = status + " / " +ResourceHelper.GetString("c_thermostat_3K");
                            break;
                        default:
                            break;
                    };

                }
            }
            return status;
        }
        public override string GetHwType()
        {
            return this.m_owner.m_device_name;
        }
        public override CSiennaDevice GetOwner()
        {
            return this.m_owner;
        }
        public void SetImageId()
        {
            // The image id depends only on online state: 61 offline and 60 online.
            if(!this.m_online)
                this.m_image_id = 61;
            else
            {
                if(this.m_configured)
                    this.m_image_id = 60;
                else
                    this.m_image_id = 60;
            }
            return;
        }
       
        /// <summary>
        /// Obtains temperature from measure sensed value
        /// </summary>
        /// <returns> double indicating the temperature measured</returns>
        public double GetTemperature()
        {
            byte tempRead= this.m_device_state1;
            // Whole degrees come from the byte shifted right by 2, and bit 0x02 adds 0.5 (2 ×
            // 0.25); bit 0x01 is not read. Example: 0x5A (90) gives 22 + 0.5 = 22.5.
            double celsius = ((double)(0x02&tempRead)*(0.25))+((double)(tempRead>>2));
            return celsius;
        }
        /// <summary>
        /// This method shows the temperature calibration of each device
        /// </summary>
        /// <returns> double indicating degrees celsius calibrated</returns>
        public double GetOffset(){
            double celsius,offsetAbs;
            int offsetAux;
            byte desOffset=this.m_device_state;
            // The low six bits hold the magnitude, decoded as in GetTemperature, and bit 0x40
            // holds the sign. Example: 0x48 gives magnitude 8, which decodes to 2.0, and the set
            // sign bit turns it into -2.0.
            offsetAux=0x3F&desOffset;
            offsetAbs=((double)(0x02&offsetAux)*(0.25))+((double)(offsetAux>>2));
            if((byte)(desOffset&0x40)>0){
                celsius=(offsetAbs*(-1));
            }else {
                celsius=offsetAbs;
            }
            return celsius;
        }

        /// <summary>
        /// This method allows to calibrate temperature sensor. 
        /// This is calibration temperature is cumulative up to the end of aplication.
        /// </summary>
        /// <param name="offset">offset in celsius degrees, added
        /// or subtraced from temperature indicated </param>
        public void SetOffset(int offset)
        {
            // Encodes whole degrees as magnitude shifted left by 2, with bit 0x40 for negative: -2
            // stores 0x48, which GetOffset reads back as -2. Magnitudes up to 15 stay clear of the
            // sign bit; 16 and above overlap it or are cut by the byte cast, and int.MinValue
            // makes Math.Abs throw. The stored byte is replaced, not added to.
            if(offset >= 0)
                this.m_device_state = (byte)(offset << 2);
            else
                this.m_device_state = (byte)((Math.Abs(offset) << 2)|0x40);
        }

        // Private Methods
        private void Init()
        {
            this.m_nid = this.m_owner.m_nid;
            this.m_domain_id_low = this.m_owner.m_domain_id_low;
            this.m_nv_selector_hi = this.m_owner.m_nv_selector_hi;
            this.m_nv_selector_lo = this.m_owner.m_nv_selector_lo;
            this.m_group_addr = this.m_owner.m_group_addr;
            this.m_element_addr = (byte)(this.m_instance_id + this.m_owner.m_element_addr - 1);
            this.m_hw_ver = this.m_owner.m_hw_ver;
            this.m_sw_ver = this.m_owner.m_sw_ver;
            this.m_sw_switch = this.m_owner.m_sw_switch;
            this.m_sw_type = this.m_owner.m_sw_type;
            this.m_base_type =  this.m_owner.m_base_type;
            this.m_online = this.m_owner.m_online;
            this.m_configured = this.m_owner.m_configured;
            this.m_domainIsActive = this.m_owner.m_domainIsActive;
            this.m_parent = this.m_owner.m_parent;
            this.m_group_count = this.m_owner.m_group_count;
            this.m_channel_index = this.m_owner.m_channel_index;
            this.m_has_sibling = false;
            this.m_device_state = this.m_owner.m_device_state;
            this.m_device_state1 = this.m_owner.m_device_state1;
            this.m_device_state2 = this.m_owner.m_device_state2;
            // Starts at 0, so GetDeviceStatus shows no blocked suffix until a caller sets
            // blocked_state.
            this.m_blocked_state = 0;
            this.SetSwitch();
            this.SetImageId();
            this.SetDeviceName();
            this.m_label = ResourceHelper.GetString("c_SMTMP_label");
            this.SetConfigure();
            SetAddressChange();
            SetSwitchControl();
            SetDomainGenerate();
            this.SetTempControl();
        }
        private void SetDeviceName()
        {
            // Switch position 0 and 1 select the normal and reverse names; any other value gives
            // the generic label.
            int sw = m_sw_switch;
            switch( sw )
            {
                case 0:
                    this.m_device_name = ResourceHelper.GetString("c_SMTMP_normal_label");
                    break;
                case 1:
                    this.m_device_name = ResourceHelper.GetString("c_SMTMP_reverse_label");
                    break;
                default:
                    this.m_device_name = ResourceHelper.GetString("c_SMTMP_label");
                    break;
            }
        }
        private void SetDeviceLabel()
        {
            this.m_label = ResourceHelper.GetString("c_SMTMP_label");
        }
        /// <summary>
        /// Uses the same permission table as CSiennaSMTMP: nothing offline, configure and reset
        /// with an active domain or when unconfigured, and send only when configured with an active
        /// domain.
        /// </summary>
        private void SetConfigure()
        {
            // Clear ALL flags
            this.m_timerControl_allowed = false;
            
            if(this.m_online)
            {
                if(this.m_domainIsActive)
                {
                    this.m_config_allowed = true;
                    this.m_reset_allowed = true;
                    if(this.m_configured)
                        this.m_sendCmd_allowed = true;
                    else
                        this.m_sendCmd_allowed = false;
                }
                else
                {
                    if(this.m_configured)
                    {
                        this.m_config_allowed = false;
                        this.m_reset_allowed = false;
                        this.m_sendCmd_allowed = false;
                    }
                    else
                    {
                        this.m_config_allowed = true;
                        this.m_reset_allowed = true;
                        this.m_sendCmd_allowed = false;
                    }
                }
            }
            else
            {
                this.m_config_allowed = false;
                this.m_reset_allowed = false;
                this.m_sendCmd_allowed = false;
            }
            // Refresh is blocked only when configured and the domain is inactive.
            if(!this.m_domainIsActive && this.m_configured)
                this.m_refresh_allowed = false;
            else
                this.m_refresh_allowed = true;
        }
        
        private void SetAddressChange()
        {
            // Unlike CSiennaSMTMP there is no version threshold; configured, online and active
            // domain are enough.
            if((this.m_configured==true)&&(this.m_online==true)&&(this.m_domainIsActive==true))
                this.m_addrChange_allowed = true;
            else
                this.m_addrChange_allowed = false;
        }
        private void SetDomainGenerate()
        {
            int swVer = SiennaDeviceUtils.GetSwVer(this.m_sw_ver);
            // Allowed whenever online; the text offers extending when configured and a new
            // configuration otherwise.
            if(this.m_online==true)
            {
                this.m_domainGenerate_allowed = true;
                if(this.m_configured)
                    this.m_domainGenerate_text = ResourceHelper.GetString("c_extend_cfg_txt");
                else
                    this.m_domainGenerate_text = ResourceHelper.GetString("c_new_cfg_txt");
            }
            else
                this.m_domainGenerate_allowed = false;
        }
        private void SetSwitchControl()
        {
            this.m_reverse_swPos_allowed = false;

            // Reverse position stays off; position change needs configured, online and active
            // domain.
            if((this.m_configured==true) && (this.m_online==true) && (this.m_domainIsActive==true))
                this.m_swPosChange_allowed = true;
            else
                this.m_swPosChange_allowed = false;
        }
        private void SetTempControl()
        {
            // Only the temperature-set flag is derived here, from configured, online and active
            // domain.
            if((m_configured==true)&&(m_online==true)&&(m_domainIsActive==true))
            {
                this.m_tempSet_allowed = true;
            }else
            {
                this.m_tempSet_allowed = false;
            }
            return;
        }
        private void SetSwitch()
        {
            // SetDeviceName reads the switch position copied here, so this call must run first.
            this.m_sw_switch = this.m_owner.m_sw_switch;
        }
    }
}
