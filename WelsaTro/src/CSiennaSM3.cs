/*
 * Models one sensor channel that lives under a parent device and mirrors that parent's state. The
 * constructor stores the owner and runs Init. Init copies addressing, version and status fields
 * from the owner, then runs a fixed chain of Set* methods. That chain derives the address, switch
 * position, image id, name, label and the permission flags the rest of the program reads. Update
 * repeats the copy and the same chain, without the label, and most decisions branch on the owner's
 * runtime class name.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace WelsaTro
{
    /// <summary>
    /// Summary description for CSiennaSM3.
    /// </summary>
    public class CSiennaSM3 : CSiennaSensor
    {
        // Private Fields
        private CSiennaDevice m_owner;

        // Public Properties
        public CSiennaDevice owner
        {
            get{ return m_owner;}
        }
        /// <summary>
        /// The owner is stored before Init because Init reads every starting value from it; a null
        /// owner makes Init throw.
        /// </summary>
        public CSiennaSM3( CSiennaDevice owner, int instance_id )
        {
            this.m_instance_id = instance_id;
            this.m_owner = owner;
            this.Init();
        }
        /// <summary>
        /// Re-copies the owner's live fields and reruns the derivation chain. Group count, group
        /// address and element address are not copied here, so addresses come only from SetAddress,
        /// and for a CSiennaSMN owner they keep the values Init set. The label is not refreshed.
        /// </summary>
        public override void Update([MarshalAs(UnmanagedType.U1)] bool updateState )
        {
            this.m_nid = this.m_owner.m_nid;
            this.m_domain_id_low = this.m_owner.m_domain_id_low;
            this.m_nv_selector_hi = this.m_owner.m_nv_selector_hi;
            this.m_nv_selector_lo = this.m_owner.m_nv_selector_lo;
            this.m_hw_ver = this.m_owner.m_hw_ver;
            this.m_sw_ver = this.m_owner.m_sw_ver;
            this.m_sw_switch = this.m_owner.m_sw_switch;
            this.m_sw_type = this.m_owner.m_sw_type;
            this.m_base_type = this.m_owner.m_base_type;
            this.m_online = this.m_owner.m_online;
            this.m_configured = this.m_owner.m_configured;
            this.m_domainIsActive = this.m_owner.m_domainIsActive;
            this.m_parent = this.m_owner.m_parent;
            this.m_device_state = this.m_owner.m_device_state;
            
            // SetAddress runs before SetDeviceName because the name gets the default-switch text
            // when the derived element address is 0. SetConfigure and the later calls read the
            // status flags copied above.
            this.SetAddress();
            this.SetSwitch();
            this.SetImageId();
            this.SetDeviceName();
            this.SetConfigure();

            //Address and Switch Position change
            SetAddressChange();
            SetDomainGenerate();
            SetSwitchControl();
            
        }
        public override byte GetCommand([MarshalAs(UnmanagedType.U1)] bool mouseDown, int sensorButton)
        {
            byte commandByte = 0x00;
            bool slideSwitch = false;

            // The exact runtime class name is compared, so a subclass of CSiennaSMN would not
            // match. Slide mode is on only for a non-CSiennaSMN owner whose software version
            // passes SM3ManualMode and whose switch position is 3.
            if(this.m_owner.GetType().Name.Equals("CSiennaSMN"))
                slideSwitch = false;
            else
            {
                if((SiennaDeviceUtils.SM3ManualMode(this.m_sw_ver) && this.m_sw_switch == 3))
                    slideSwitch = true;
                else
                    slideSwitch = false;
            }

            // Buttons 2 and 3 return different bytes on press; on release both return 0x08, or
            // 0x07 in slide mode. Button 4 returns 0x07 on press and 0x00 on release, and any
            // other button returns 0x00. Example: button 3 released with m_sw_switch 3 under a
            // manual-mode version gives 0x07.
            switch( sensorButton )
            {
                case 2:
                    if(mouseDown)
                        commandByte = 0x06;
                    else
                    {
                        if(slideSwitch == false)
                            commandByte = 0x08;
                        else
                            commandByte = 0x07;
                    }
                    break;
                case 3:
                    if(mouseDown)
                        commandByte = 0x05;
                    else
                    {
                        if(slideSwitch == false)
                            commandByte = 0x08;
                        else
                            commandByte = 0x07;
                    }
                    break;
                 case 4:
                    if(mouseDown)
                        commandByte = 0x07;
                    break;
            }
            return commandByte;
        }
        /// <summary>
        /// For the five listed container types, returns the owner's whole owned-device list, which
        /// for a CSiennaSM3G owner is the two channels it created, this one included. Any other
        /// owner yields a list holding only this sensor. AddRange copies the references into a new
        /// list, so editing the result leaves the owner's list unchanged.
        /// </summary>
        public override ArrayList GetSiblingDevices()
        {
            ArrayList siblings = new ArrayList();
                string type = this.m_owner.GetType().Name;

			    if(type.Equals("CSiennaSAM2"))
			    {
			        CSiennaSAM2 device = (CSiennaSAM2) this.m_owner;
			        siblings.AddRange(device.m_owned_devices);
			    }
			    else if(type.Equals("CSiennaSAM2POS"))
			    {
			          CSiennaSAM2POS device = (CSiennaSAM2POS) this.m_owner;
			          siblings.AddRange(device.m_owned_devices);
			    }
			    else if(type.Equals("CSiennaSAM2POSN"))
			    {
			        CSiennaSAM2POSN device = (CSiennaSAM2POSN) this.m_owner;
			        siblings.AddRange(device.m_owned_devices);
			    }
			    else if(type.Equals("CSiennaSM3G"))
			    {
			        CSiennaSM3G device = (CSiennaSM3G) this.m_owner;
			        siblings.AddRange(device.m_owned_devices);
			    }
			    else if(type.Equals("CSiennaSMN"))
			    {
			        CSiennaSMN device = (CSiennaSMN) this.m_owner;
			        siblings.AddRange(device.m_owned_devices);
			    }
			    else
				    siblings.Add(this);

			return siblings;
        }
        /// <summary>
        /// Offline gives the offline text alone; online gives the online text, then " / ", then the
        /// configured or unconfigured text.
        /// </summary>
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
                    status = status + " / " + ResourceHelper.GetString("c_dev_cfg");
            }
            return status;
        }
        public override string GetHwType()
        {
            string typeOfOwner = this.m_owner.GetType().Name;
            // For these four owner types the name comes from the owner's own owner, one level
            // further up, so that GetOwner call must not return null. CSiennaSAM2POSN and all
            // other owners give the direct owner's name.
            if(typeOfOwner.Equals("CSiennaSAM2")||typeOfOwner.Equals("CSiennaSAM2POS")||typeOfOwner.Equals("CSiennaSMN")||typeOfOwner.Equals("CSiennaSM3G"))
                return this.m_owner.GetOwner().m_device_name;
            else
                return this.m_owner.m_device_name;
        }
        public override CSiennaDevice GetOwner()
        {
            return this.m_owner;
        }
        /// <summary>
        /// The image index depends only on owner type and online state. CSiennaSM3G and CSiennaSMN
        /// owners use 79 offline and 78 online, others use 59 and 58; both configured branches
        /// assign the same value.
        /// </summary>
        public void SetImageId()
        {
            string typeOfOwner = this.m_owner.GetType().Name;
            if(typeOfOwner.Equals("CSiennaSM3G")||typeOfOwner.Equals("CSiennaSMN"))
            {
                if(!this.m_online)
                    this.m_image_id = 79;
                else
                {
                    if(this.m_configured)
                        this.m_image_id = 78;
                    else
                        this.m_image_id = 78;
                }
            }
            else
            {
                if(!this.m_online)
                    this.m_image_id = 59;
                else
                {
                    if(this.m_configured)
                        this.m_image_id = 58;
                    else
                        this.m_image_id = 58;
                }
            }
            
        }
        // Private Methods
        private void Init()
        {
            // Every field must be filled before the Set* chain below, since each of those methods
            // reads them.
            this.m_nid = this.m_owner.m_nid;
            this.m_domain_id_low = this.m_owner.m_domain_id_low;
            this.m_nv_selector_hi = this.m_owner.m_nv_selector_hi;
            this.m_nv_selector_lo = this.m_owner.m_nv_selector_lo;
            this.m_group_addr = this.m_owner.m_group_addr;
            // Starting element address is owner element plus instance id minus 1, truncated to a
            // byte. Example: owner element 10 with instance 2 gives 11, and instance 1 gives the
            // owner's own address. SetAddress may replace it.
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
            // Starts false; CSiennaSM3G sets it to true on the channels it creates after this
            // constructor returns.
            this.m_has_sibling = false;
            this.m_device_state = this.m_owner.m_device_state;

            this.SetAddress();

            this.SetSwitch();
            this.SetImageId();
            this.SetDeviceName();
            // The label is set only here, since Update does not call SetDeviceLabel.
            this.SetDeviceLabel();
            this.SetConfigure();

            //Address and Switch Position change
            SetAddressChange();
            SetDomainGenerate();
            SetSwitchControl();
        }
        private void SetDeviceName()
        {
            // The display name comes from the owner's class first; only other owners fall through
            // to the version and switch-position choice.
            string typeOfOwner = this.m_owner.GetType().Name;

            if(typeOfOwner.Equals("CSiennaSAM2")||typeOfOwner.Equals("CSiennaSAM2POS")||typeOfOwner.Equals("CSiennaSAM2POSN"))
                this.m_device_name = ResourceHelper.GetString("c_SAM2_sensor_label"); 
            else if(typeOfOwner.Equals("CSiennaSM3G"))
            this.m_device_name = ResourceHelper.GetString("c_SM3G_label");
            else if(typeOfOwner.Equals("CSiennaSMN"))
                this.m_device_name = ResourceHelper.GetString("c_SMN_dualMode_label");
            else
            {
                // A GetSwVer result below 8 always gives the plain label. From 8 up, switch
                // position 2 selects the block label, 3 the manual label, and 1 or any other value
                // the plain one.
                int swVer = SiennaDeviceUtils.GetSwVer(this.m_sw_ver);
                if(swVer >= 8)
                {
                    switch( this.m_sw_switch )
                    {
                        case 1:
                            this.m_device_name = ResourceHelper.GetString("c_SM3_label");
                            break;
                        case 2:
                            this.m_device_name = ResourceHelper.GetString("c_SM3_block_label");
                            break;
                        case 3:
                            this.m_device_name = ResourceHelper.GetString("c_SM3_manual_label");
                            break;
                        default:
                            this.m_device_name = ResourceHelper.GetString("c_SM3_label");
                            break;
                    }
                }
                else
                    this.m_device_name = ResourceHelper.GetString("c_SM3_label");
            }

            // Runs after SetAddress, so a derived element address of 0 adds the default-switch
            // text on a second line.
            if( this.m_element_addr == 0 )
                this.m_device_name = this.m_device_name + "\r\n" + ResourceHelper.GetString("c_sw_default_label");
        }
        private void SetDeviceLabel()
        {
            string typeOfOwner = this.m_owner.GetType().Name;

            if(typeOfOwner.Equals("CSiennaSAM2")||typeOfOwner.Equals("CSiennaSAM2POS")||typeOfOwner.Equals("CSiennaSAM2POSN"))
                this.m_label = ResourceHelper.GetString("c_SAM2_sensor_label"); 
            else if(typeOfOwner.Equals("CSiennaSM3G"))
                this.m_label = ResourceHelper.GetString("c_SM3G_label");
            else if(typeOfOwner.Equals("CSiennaSMN"))
            {
                    CSiennaSMN owner = (CSiennaSMN) this.m_owner;
                    // The CSiennaSMN owner's maximum channel count is shown on a new line below
                    // the switch label.
                    string max = "(x)" + Convert.ToString(owner.numMaxChannels) + ")";
                    this.m_label = ResourceHelper.GetString("c_switch_label") + "\r\n" + max;
            }
            else
                this.m_label = ResourceHelper.GetString("c_SM3_label");
        }
        /// <summary>
        /// Derives the action flags from online, domain-active and configured, and timer control is
        /// always cleared. Offline disables configure, reset and send. Online with an active domain
        /// allows configure and reset, and allows send only when configured. Online with an
        /// inactive domain allows configure and reset only when unconfigured, and never send.
        /// </summary>
        private void SetConfigure()
        {
            string typeOfOwner = this.m_owner.GetType().Name;

            // Clear ALL flags
            this.m_timerControl_allowed = false; 

            // CSiennaSMN owners follow the same table but also set the per-channel reset flag
            // alongside send; the offline branch does not assign that flag.
            if(typeOfOwner.Equals("CSiennaSMN"))
            {
                if(this.m_online)
                {
                    if(this.m_domainIsActive)
                    {
                        this.m_config_allowed = true;
                        this.m_reset_allowed = true;
                        if(this.m_configured)
                        {
                            this.m_sendCmd_allowed = true;
                            this.m_reset_channel_allowed = true;
                        }
                        else
                        {
                            this.m_sendCmd_allowed = false;
                             this.m_reset_channel_allowed = false;
                        }
                    }
                    else
                    {
                        if(this.m_configured)
                        {
                            this.m_config_allowed = false;
                            this.m_reset_allowed = false;
                            this.m_sendCmd_allowed = false;
                            this.m_reset_channel_allowed = false;
                        }
                        else
                        {
                            this.m_config_allowed = true;
                            this.m_reset_allowed = true;
                            this.m_sendCmd_allowed = false;
                            this.m_reset_channel_allowed = false;
                        }
                    }
                }
                else
                {
                    this.m_config_allowed = false;
                    this.m_reset_allowed = false;
                    this.m_sendCmd_allowed = false;
                }
            }       
            else 
            {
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
            }
            // Refresh is blocked only for a configured device whose domain is inactive;
            // unconfigured or active-domain devices can refresh, online or not.
            if(!this.m_domainIsActive && this.m_configured)
                this.m_refresh_allowed = false;
            else
                this.m_refresh_allowed = true;

            // Applied last, so it overrides the reset permission granted above and a CSiennaSMN
            // channel never allows reset.
            if(typeOfOwner.Equals("CSiennaSMN"))
                this.m_reset_allowed = false;

        }

        //Address and Switch Position change
        private void SetAddressChange()
        {
            // Address change needs GetSwVer's result of 4 or more plus configured, online and an
            // active domain. A CSiennaSMN owner then always turns it off, overriding that result.
            string typeOfOwner = this.m_owner.GetType().Name;
            int swVer = SiennaDeviceUtils.GetSwVer(this.m_sw_ver);
            if((swVer >= 4) && this.m_configured==true && this.m_online==true && this.m_domainIsActive==true)
                this.m_addrChange_allowed = true;
            else
                this.m_addrChange_allowed = false;

            if(typeOfOwner.Equals("CSiennaSMN"))
                this.m_addrChange_allowed = false;
        }
        private void SetDomainGenerate()
        {
            // Domain generation needs version 4 or more and online. The text offers extending when
            // configured and a new configuration otherwise; when generation is disallowed, the
            // text keeps its earlier value.
            int swVer = SiennaDeviceUtils.GetSwVer(this.m_sw_ver);
            if((swVer >= 4) && this.m_online==true)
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
            // Both flags are cleared first, so reverse-position stays false on every path and
            // position change is true only if the checks below pass.
            this.m_reverse_swPos_allowed = false;
            this.m_swPosChange_allowed = false;

            string typeOfOwner = this.m_owner.GetType().Name;
            // SAM2, SAM2POS and CSiennaSMN owners never allow position change. Other owners,
            // CSiennaSM3G and CSiennaSAM2POSN included, need a version accepted by
            // SM3SlidingSwitch and configured, online, active-domain state.
            if(typeOfOwner.Equals("CSiennaSAM2") || typeOfOwner.Equals("CSiennaSAM2POS") || typeOfOwner.Equals("CSiennaSMN"))
                this.m_swPosChange_allowed = false;
            else
            {
                if(SiennaDeviceUtils.SM3SlidingSwitch(this.m_sw_ver))
                {
                    if((this.m_configured==true) && (this.m_online==true) && (this.m_domainIsActive==true))
                        this.m_swPosChange_allowed = true;
                    else
                        this.m_swPosChange_allowed = false;
                }
                else
                    this.m_swPosChange_allowed = false;
            }
        }
        private void SetSwitch()
        {
            // GetCommand and SetDeviceName read the switch position copied here.
            this.m_sw_switch = this.m_owner.m_sw_switch;
        }
        private void SetAddress()
        {
            string typeOfOwner = this.m_owner.GetType().Name;
			

			// For a CSiennaSMN owner the group and element addresses set in Init are kept
			// unchanged.
			if(typeOfOwner.Equals("CSiennaSMN"))
				return; //address is determined when instantiated

			//there are two distinct outcomes to this method
			// first, is if group_count is greater than 0, then group address is derived from 
			// parent's group address + instance Id. The element address is always from parent
			// otherwise, group address is from parent, and element is derived from parent
			// element address plus instance Id

			if(this.m_group_count > 0)
			{
				// Group mode example: owner group 5 with instance 2 gives group 6 and the owner's
				// element address. The byte cast wraps, so owner group 255 with instance 2 gives
				// 0.
				CSiennaDevice tempOwner = this.m_owner;
				this.m_group_addr = (byte) (this.m_instance_id + tempOwner.m_group_addr - 1);
				this.m_element_addr = tempOwner.m_element_addr;
			}
			else
			{
			    // Element mode is used when m_group_count is 0 or negative. Example: owner element
			    // 0 with instance 1 gives element 0, which makes SetDeviceName add the
			    // default-switch line.
			    CSiennaDevice tempOwner = this.m_owner;
				this.m_group_addr = tempOwner.m_group_addr;
				this.m_element_addr = (byte) (this.m_instance_id + tempOwner.m_element_addr - 1);
			}
		}
    }
}
