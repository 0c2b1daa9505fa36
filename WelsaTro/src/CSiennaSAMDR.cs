/*
 * Represents a sensor/actuator unit whose actuator child is chosen by software version: AMDR below
 * version 8, otherwise AMD. An SM1L sensor is added in both cases. Fields are copied from this
 * unit's owner at construction and on Update, after which Update forwards to each child by exact
 * class name. State commands are ignored and status text is not provided.
 */
using System;
using System.Collections;

namespace WelsaTro
{
	/// <summary>
	/// Summary description for CSiennaSAMDR.
	/// </summary>
	public class CSiennaSAMDR : CSiennaSensorActuator
	{
		private CSiennaDevice	m_owner;

		public CSiennaDevice owner
		{
			get{return m_owner;}
		}
		
		public CSiennaSAMDR(CSiennaDevice owner, int instance_id)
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
			// Instance 1 keeps the owner's element address; each larger instance id adds one,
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
		
			m_device_name		= ResourceHelper.GetString("c_SAMD_label");

			for ( int i = 0; i < m_owned_devices.Count; i++)
			{
				Object	device = m_owned_devices[i];
				String	type_name = device.GetType().Name;
				// This test stands apart from the else-if chain below, but one name equals at most
				// one literal, so each child is still updated once.
				if ( type_name.Equals("CSiennaAMDR") )
				{
					((CSiennaAMDR)device).Update(updateState);
				}
				if ( type_name.Equals("CSiennaAMD") )
				{
					((CSiennaAMD)device).Update(updateState);
				}
				else if ( type_name.Equals("CSiennaSM1L") )
				{
					((CSiennaSM1L)device).Update(updateState);
				}
			}

		}
		/// <summary>
		/// Does nothing for any command byte.
		/// </summary>
		public override void UpdateState(Byte cmnd)
		{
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
		
			m_device_name		= ResourceHelper.GetString("c_SAMD_label");
			m_label				= ResourceHelper.GetString("c_SAMD_label");

			// The version comes from m_sw_ver, copied from the owner just above: version 7 yields
			// AMDR and version 8 yields AMD. Update does not rebuild the children, so a later
			// version change keeps the actuator chosen here.
			if (SiennaDeviceUtils.GetSwVer(m_sw_ver) < 8)
			{
				CSiennaAMDR	am1 = new CSiennaAMDR(this, 1);
				m_owned_devices.Add(am1);
			}
			else
			{
				CSiennaAMD	am1 = new CSiennaAMD(this, 1);
				m_owned_devices.Add(am1);
			}
			CSiennaSM1L	sm1l	= new CSiennaSM1L(this, 1);
			m_owned_devices.Add(sm1l);
		}
		
		private void SetDeviceName()	
		{
			m_device_name		= ResourceHelper.GetString("c_SAMD_label");
		}

	}


}
