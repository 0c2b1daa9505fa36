/*
 * Models one channel of a dimmer-type actuator that belongs to an owner device, copying the
 * owner's addressing, version, switch and status fields into its own inherited fields. The
 * constructor and Update both copy from the owner, then recompute the image id, the device name
 * and a set of permission flags (control, configure, address change, dim value, domain generate)
 * from the online, configured and domain-active flags. Nothing here reads the owner again until
 * Update is called, so Update must run after the owner's fields change. UpdateState sets the state
 * from a command byte without touching the owner, and brightness is the dimmer value scaled by
 * 100/200.
 */
using System;
using System.Collections;
using System.Windows.Forms;
namespace WelsaTro
{
	/// <summary>
	/// Summary description for CSiennaAMD10VN.
	/// </summary>
	public class CSiennaAMD10VN : CSiennaActuator
	{
		/// <summary>
		/// Source of every copied field; it is set once in the constructor and read again on each
		/// Update.
		/// </summary>
		private CSiennaDevice	m_owner;
		/// <summary>
		/// Dimmer value times 100 divided by 200, written by SetDeviceState or SetBrightness.
		/// </summary>
		private int	m_brightness;

		public CSiennaDevice owner
		{
			get{return m_owner;}
		}
		
		/// <summary>
		/// The owner must be stored before Init runs, because Init reads every field from it.
		/// </summary>
		public CSiennaAMD10VN(CSiennaDevice owner, int instance_id)
		{
			m_instance_id	= instance_id;
			m_owner			= owner;
			Init();
		}
		public override void Update(bool updateState)
		{
			// Refreshes the same owner fields as Init except the group count, sibling flag and
			// label, which keep their construction-time values.
			m_nid				= m_owner.m_nid;
			m_domain_id_low		= m_owner.m_domain_id_low;
			m_nv_selector_hi 	= m_owner.m_nv_selector_hi;
			m_nv_selector_lo 	= m_owner.m_nv_selector_lo;
			m_group_addr		= m_owner.m_group_addr;
			// Channel address is offset from the owner's first element: owner element 5 with
			// instance 1 gives 5, and instance 3 gives 7. The byte cast wraps sums above 255.
			m_element_addr		= (byte)(m_instance_id + m_owner.m_element_addr - 1);
			
			m_hw_ver 			= m_owner.m_hw_ver;
			m_sw_ver 			= m_owner.m_sw_ver;
			m_sw_switch			= m_owner.m_sw_switch;
			m_sw_type 			= m_owner.m_sw_type; 
			m_base_type 		= m_owner.m_base_type;
			m_device_state1		= m_owner.m_device_state1;
			m_device_state2		= m_owner.m_device_state2;
			m_online			= m_owner.m_online;
			m_configured		= m_owner.m_configured;
			m_domainIsActive	= m_owner.m_domainIsActive;
			m_parent			= m_owner.m_parent;
			m_channel_index	= m_owner.m_channel_index;
			SetSwitch();

			// With updateState false the previous state and brightness are kept, but the image id
			// is still recomputed from them.
			if (updateState)
			{
				SetDeviceState();
			}
			SetImageId();
			
			m_device_name		= ResourceHelper.GetString("c_AMD10V_label");
			SetControl();
			SetConfigure();
			SetAddressChange();
			SetDimControl();
			m_swPosChange_allowed	= false;
			SetDomainGenerate();
		}
		/// <summary>
		/// The channel stands alone: the list holds only this object.
		/// </summary>
		public override ArrayList GetSiblingDevices()
		{
			ArrayList	device_list = new ArrayList();
			device_list.Add(this);
			return device_list;
		}

		/// <summary>
		/// Checks run in order offline, unconfigured, then state, so an offline device reports only
		/// offline whatever its state. States 1, 2 and 3 read as on; 0 and anything above 3 read as
		/// off.
		/// </summary>
		public override String GetDeviceStatus()
		{
			String	status = null;
			if (m_online == false)
			{
				status = ResourceHelper.GetString("c_device_offline");
				return status;
			}

			status = ResourceHelper.GetString("c_device_online");
			if (m_configured == false)	
			{
				status += " / " + ResourceHelper.GetString("c_dev_uncfg");
				return status;
			}
			
			switch(m_device_state)
			{
				case 0:
					status += " / "  +  ResourceHelper.GetString("c_actor_off");
					return status;
				case 1:
				case 2:
				case 3:
					status += " / " + ResourceHelper.GetString("c_actor_on");
					return status;
				default:
					status += " / " + ResourceHelper.GetString("c_actor_off");
					return status;
			}
		}
	
		public override String GetHwType()
		{
			return m_owner.m_device_name;
		}

		public override CSiennaDevice GetOwner()
		{
			return m_owner;
		}

		/// <summary>
		/// The inherited GetSwitchState turns cmnd into a state; brightness is left as it was.
		/// </summary>
		public override void UpdateState(byte cmnd)
		{
			m_device_state = GetSwitchState(cmnd);
			SetImageId();
		}

		public void SetImageId()
		{
			m_image_id = GetOnOffImageId(23);
		}

		public void SetBrightness(int dimmerSetting)
		{
			// The division is integer, so the result is truncated before Math.Round sees it: 201
			// gives 20100 / 200 = 100, and 3 gives 1.
			m_brightness = Convert.ToInt32(Math.Round((double)((dimmerSetting * 100) / 200)));
		}

		
		private void Init()
		{
			m_nid				= m_owner.m_nid;
			m_domain_id_low		= m_owner.m_domain_id_low;
			m_nv_selector_hi 	= m_owner.m_nv_selector_hi;
			m_nv_selector_lo 	= m_owner.m_nv_selector_lo;
			m_group_addr		= m_owner.m_group_addr;
			m_element_addr		= (byte)(m_instance_id + m_owner.m_element_addr - 1);
			
			m_hw_ver 			= m_owner.m_hw_ver;
			m_sw_ver 			= m_owner.m_sw_ver;
			m_sw_switch			= m_owner.m_sw_switch;
			m_sw_type 			= m_owner.m_sw_type; 
			m_base_type 		= m_owner.m_base_type;
			m_device_state1		= m_owner.m_device_state1;
			m_device_state2		= m_owner.m_device_state2;
			m_online			= m_owner.m_online;
			m_configured		= m_owner.m_configured;
			m_domainIsActive	= m_owner.m_domainIsActive;
			m_parent			= m_owner.m_parent;
			m_group_count		= m_owner.m_group_count;
			m_channel_index	= m_owner.m_channel_index;
			m_has_sibling		= false;
			SetSwitch();
			SetDeviceState();
			SetImageId();
			
			m_device_name		= ResourceHelper.GetString("c_AMD10V_label");
			m_label				= ResourceHelper.GetString("c_AMD10V_label");
			SetControl();
			SetConfigure();
			SetAddressChange();
			SetDimControl();
			m_swPosChange_allowed	= false;
			SetDomainGenerate();
		}
		private void SetDeviceName()
		{
			m_device_name		= ResourceHelper.GetString("c_AMD10V_label");
		}
		private void SetDeviceLabel()
		{
			m_label				= ResourceHelper.GetString("c_AMD10V_label");
		}
		private void SetDeviceState()
		{
			// Only bit 0 of the owner's state is kept, so this path yields 0 or 1; states 2 and 3
			// can only arrive through UpdateState.
			m_device_state = (byte)(m_owner.m_device_state  & 0x01);
			// Reads m_device_state1, so that field must be copied from the owner first, as Init
			// and Update both do.
			m_brightness = Convert.ToInt32(Math.Round((double)((m_device_state1 * 100) / 200)));			
		}
		public int brightness
		{
			get{return m_brightness;}
		}

		private void	SetControl()
		{
			// Plain on, off, up, down and stop commands are never offered for this channel.
			m_on_allowed 		= false;
			m_off_allowed 		= false;
			m_up_allowed 		= false;
			m_down_allowed 		= false;
			m_stop_allowed 		= false;

			// Control and command sending need all three of online, configured and an active
			// domain.
			if ( m_online && m_configured && m_domainIsActive)
			{
				m_control_allowed 	= true;
				m_sendCmd_allowed	= true;
			}
			else
			{
				m_control_allowed	= false;
				m_sendCmd_allowed  	= false;
			}
		}

		private void	SetConfigure()
		{
			m_timerControl_allowed	= false;
				
				// Configuration and reset are refused when offline, or when a configured device is
				// in an inactive domain; an unconfigured online device always gets them.
				if (	m_online)
				{
					if ( ! m_domainIsActive
						&& m_configured)
					{
						m_config_allowed 		= false;
						m_reset_allowed			= false;
					}
					else
					{
						m_config_allowed 	= true;
						m_reset_allowed			= true;
					}
			}
			else
			{
				m_config_allowed 		= false;
				m_reset_allowed			= false;
			}

			// Refresh ignores the online flag and is blocked only for a configured device whose
			// domain is inactive.
			if ( ! m_domainIsActive
				&& m_configured)
			{
				m_refresh_allowed	= false;
			}
			else
			{
				m_refresh_allowed	= true;
			}
		}
		private void SetAddressChange()
		{
			int sw_ver = WelsaTro.SiennaDeviceUtils.GetSwVer(m_sw_ver);
			if ( m_configured 
				&& m_online
				&& m_domainIsActive)
			{
				m_addrChange_allowed = true;
			}
			else
			{
				m_addrChange_allowed = false;
			}

		}

		private void SetDimControl()
		{
			if ( m_configured 
				&& m_online
				&& m_domainIsActive)
			{
				m_dimValueSet_allowed = true;
			}
			else
			{
				m_dimValueSet_allowed = false;
			}

		}

		private void SetDomainGenerate()
		{
			// When offline only the allowed flag is cleared; m_domainGenerate_text keeps whatever
			// it last held.
			if ( m_online)
			{
				m_domainGenerate_allowed = true;
				if ( m_configured)
				{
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
		private void	SetSwitch()
		{
			// Copies the owner's switch value again; Update has already copied it just before this
			// call.
			m_sw_switch = m_owner.m_sw_switch;
		}
		private void	SetSwitchControl()
		{
			m_swPosChange_allowed = false;
		}
	}
}
