/*
 * Models a switching actuator channel owned by another device, copying the owner's addressing,
 * version, switch and status fields into its inherited fields at construction and on each Update.
 * After the copy it rebuilds the image id, a display name that reflects the switch setting, and
 * permission flags gated on the online, configured and domain-active flags. Address change and
 * domain generation also need minimum software versions. SetConfigure clears the switch-position
 * flag and SetSwitchControl sets it afterwards, so that order is required. UpdateState changes
 * only the state and image, from a command byte.
 */
using System;
using System.Collections;
using System.Windows.Forms;
namespace WelsaTro
{
	/// <summary>
	/// Summary description for CSiennaAMXA.
	/// </summary>

	public class CSiennaAMXA : CSiennaActuator
	{
		private CSiennaDevice	m_owner;

		public CSiennaDevice owner
		{
			get{return m_owner;}
		}
		
		public CSiennaAMXA(CSiennaDevice owner, int instance_id)
		{
			m_instance_id	= instance_id;
			m_owner			= owner;
			Init();
		}
		public override void Update(bool updateState)
		{
			m_nid				= m_owner.m_nid;
			m_domain_id_low		= m_owner.m_domain_id_low;
			m_nv_selector_hi 	= m_owner.m_nv_selector_hi;
			m_nv_selector_lo 	= m_owner.m_nv_selector_lo;
			m_group_addr		= m_owner.m_group_addr;
			// Channel address is instance id + owner element address - 1, wrapped as a byte: owner
			// element 10 with instance 2 gives 11.
			m_element_addr		= (byte)(m_instance_id + m_owner.m_element_addr - 1);
			
			m_hw_ver 			= m_owner.m_hw_ver;
			m_sw_ver 			= m_owner.m_sw_ver;
			m_sw_switch			= m_owner.m_sw_switch;
			m_sw_type 			= m_owner.m_sw_type; 
			m_base_type 		= m_owner.m_base_type;
			m_online			= m_owner.m_online;
			m_configured		= m_owner.m_configured;
			m_domainIsActive	= m_owner.m_domainIsActive;
			m_parent			= m_owner.m_parent;
			m_channel_index	= m_owner.m_channel_index;
			
			// Without updateState the previous state is kept; the name and flags are still
			// rebuilt.
			if (updateState)
			{
				SetDeviceState();
			
			}
			SetImageId();
			
			// Runs after m_sw_switch is copied, so the name suffix follows the current switch
			// setting.
			SetDeviceName();
			SetControl();
			SetConfigure();
			SetAddressChange();
			// Must follow SetConfigure, which resets m_swPosChange_allowed to false.
			SetSwitchControl();
			SetDomainGenerate();
		}
		public  override ArrayList GetSiblingDevices()
		{
			ArrayList	device_list = new ArrayList();
			device_list.Add(this);
			return device_list;
		}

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
			
			// Odd states 1 and 3 read as on, even states 0 and 2 as off; any other value also
			// reads as off.
			switch(m_device_state)
			{
				case 0:
				case 2:
					status += " / "  +  ResourceHelper.GetString("c_actor_off");
					break;
				case 1:
				case 3:
					status += " / " + ResourceHelper.GetString("c_actor_on");
					break;
				default:
					status += " / " + ResourceHelper.GetString("c_actor_off");
					break;
			}
			return status;
		}
	
		public override String GetHwType()
		{
			String		typ = m_owner.GetType().Name;
			return m_owner.m_device_name;
		}

		public override CSiennaDevice GetOwner()
		{
			return m_owner;
		}

		/// <summary>
		/// The inherited GetSwitchState translates the command byte; owner fields are not read.
		/// </summary>
		public override void UpdateState(byte cmnd)
		{
			m_device_state = GetSwitchState(cmnd);
			SetImageId();
		}

		public void SetImageId()
		{
			m_image_id = GetOnOffImageId(8);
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
			m_online			= m_owner.m_online;
			m_configured		= m_owner.m_configured;
			m_domainIsActive	= m_owner.m_domainIsActive;
			m_parent			= m_owner.m_parent;
			m_group_count		= m_owner.m_group_count;
			m_channel_index	= m_owner.m_channel_index;
			m_has_sibling		= false;
			SetDeviceState();
			SetImageId();
			
			SetDeviceName();
			m_label				= ResourceHelper.GetString("c_AMXA_label");
			SetControl();
			SetConfigure();
			SetAddressChange();
			SetSwitchControl();
			SetDomainGenerate();
		}
		private void SetDeviceName()
		{
			m_device_name			= ResourceHelper.GetString("c_AMXA_label");

			// Switch 0 appends the definite label in parentheses and 1 the alternate label; any
			// other value leaves the bare product label.
			switch(m_sw_switch)
			{
				case 0:
					m_device_name			+= " (" + ResourceHelper.GetString("c_sw_am1a_definite_label") + ")";
					break;
				case 1:
					m_device_name			+= " (" + ResourceHelper.GetString("c_sw_am1a_alternate_label") + ")";
					break;
				default:
					break;
			}
		}
		private void SetDeviceLabel()
		{
			m_label				= ResourceHelper.GetString("c_AMXA_label");
		}
		private void SetDeviceState()
		{
			
			// The state is copied unmasked, so GetDeviceStatus may see any value the owner holds.
			m_device_state 		= m_owner.m_device_state;
		}
		private void SetControl()
		{
			// Up, down, stop and dim-value setting are never offered; on, off, control and command
			// sending share one gate.
			m_up_allowed 		= false;
			m_down_allowed 		= false;
			m_stop_allowed 		= false;
			m_dimValueSet_allowed	= false;
			if ( m_online && m_configured && m_domainIsActive)
			{
				m_control_allowed 	= true;
				m_on_allowed		= true;
				m_off_allowed		= true;
				m_sendCmd_allowed	= true;
			}
			else
			{
				m_control_allowed	= false;
				m_on_allowed		= false;
				m_off_allowed		= false;
				m_sendCmd_allowed  	= false;
			}
		}

		private void SetConfigure()
		{
			// Cleared here and granted again only by SetSwitchControl, which callers run after
			// this method.
			m_swPosChange_allowed	= false;
			m_timerControl_allowed	= false;
				
				// Configuration and reset are refused when offline, or when a configured device is
				// in an inactive domain.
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

			// Refresh ignores the online flag and is blocked only for a configured device in an
			// inactive domain.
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
			// Needs a software version of at least 4 from SiennaDeviceUtils.GetSwVer on top of the
			// usual three flags, so version 3 with all flags set still gives false.
			if ( sw_ver >= 4
				&& m_configured 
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
		private void	SetSwitchControl()
		{
			int sw_ver = WelsaTro.SiennaDeviceUtils.GetSwVer(m_sw_ver);
			if ( m_configured 
				&& m_online
				&& m_domainIsActive)
			{
				m_swPosChange_allowed = true;
			}
			else
			{
				m_swPosChange_allowed = false;
			}
			
		}

		private void SetDomainGenerate()
		{
			int sw_ver = WelsaTro.SiennaDeviceUtils.GetSwVer(m_sw_ver);
			// Needs version 8 or later and online. When refused, m_domainGenerate_text keeps its
			// earlier value.
			if ( sw_ver >= 8 && m_online)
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

	}
}
