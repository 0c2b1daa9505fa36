/*
 * Represents a sensor/actuator unit with two child channels, an AM1 actuator and an SM1LT sensor,
 * both created with this object as owner. Init and Update copy addressing, version and status
 * fields from this unit's owner, and Update then passes the refresh to each child by its class
 * name. UpdateState ignores its command and instead folds the sensor child's timer setting into
 * the high half of the state byte.
 */
using System;
using System.Collections;

namespace WelsaTro
{
	/// <summary>
	/// Summary description for CSiennaSAM1LT.
	/// </summary>
	public class CSiennaSAM1LT : CSiennaSensorActuator
	{
		private CSiennaDevice	m_owner;

		public CSiennaDevice owner
		{
			get{return m_owner;}
		}
		
		public CSiennaSAM1LT(CSiennaDevice owner, int instance_id)
		{
			m_instance_id	= instance_id;
			m_owner			= owner;
			Init();
		}

		public  override void Update( bool updateState)
		{
			m_nid				= m_owner.m_nid;
			m_domain_id_low		= m_owner.m_domain_id_low;
			m_nv_selector_hi 	= m_owner.m_nv_selector_hi;
			m_nv_selector_lo 	= m_owner.m_nv_selector_lo;
			m_group_addr		= m_owner.m_group_addr;
			// Instance 1 keeps the owner's element address, and each higher instance adds one,
			// wrapping as a byte.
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

			m_device_state		= m_owner.m_device_state;
		
			m_device_name		= ResourceHelper.GetString("c_SAM1LT_label");

			// Children are updated after this unit, so any owner fields they read are current.
			// Only entries whose exact class name is AM1 or SM1LT are forwarded.
			for ( int i = 0; i < m_owned_devices.Count; i++)
			{
				Object	device = m_owned_devices[i];
				String	type_name = device.GetType().Name;
				if ( type_name.Equals("CSiennaAM1") )
				{
					((CSiennaAM1)device).Update(updateState);
				}
				else if ( type_name.Equals("CSiennaSM1LT") )
				{
					((CSiennaSM1LT)device).Update(updateState);
				}
			}

		}


		public override void UpdateState(Byte cmnd)
		{
			String type_name;
			// Stays 0 when no SM1LT child is found; if several exist, the last one's value is
			// used.
			Byte timer_setting = 0;
			for (int i = 0; i < m_owned_devices.Count; i++)
			{
				type_name = m_owned_devices[i].GetType().Name;
				if( type_name.Equals("CSiennaSM1LT"))
				 {
					 timer_setting = ((CSiennaSM1LT)m_owned_devices[i]).timer_setting;
				 }
				else if( type_name.Equals("CSiennaAM1"))
				{
					CSiennaAM1 actuator = (CSiennaAM1)(m_owned_devices[i]);
				}
			}
			// The timer moves into bits 4–7: timer 3 gives 0x30, and state 0x01 becomes 0x31. The
			// cast keeps only the low byte, so only the low four timer bits survive. OR never
			// clears bits, so older timer bits remain until Update copies the owner's state again.
			m_device_state |= (Byte)(timer_setting<<4);
		}
		public override ArrayList GetSiblingDevices()
		{
			ArrayList device_list = new ArrayList();
			device_list.Add(this);
			return device_list;
		}

		/// <summary>
		/// Throws on every call.
		/// </summary>
		public override String GetDeviceStatus()
		{
			throw new NotImplementedException();
		}
	
		public override String GetHwType()
		{
			return m_owner.m_device_name;
		}

		public override CSiennaDevice GetOwner()
		{
			return m_owner;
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
			m_device_state		= m_owner.m_device_state;
		
			m_device_name		= ResourceHelper.GetString("c_SAM1LT_label");
			m_label				= ResourceHelper.GetString("c_SAM1LT_label");

			// Children are created only after all own fields are set.
			CSiennaAM1	am1 = new CSiennaAM1(this, 1);
			m_owned_devices.Add(am1);
			CSiennaSM1LT	sm1lt	= new CSiennaSM1LT(this, 1);
			m_owned_devices.Add(sm1lt);
		}
		
		private void SetDeviceName()	
		{
			m_device_name		= ResourceHelper.GetString("c_SAM1LT_label");
		}
	}
}
