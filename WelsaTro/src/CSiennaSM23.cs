/*
 * Represents a three-channel sensor as a container that copies its owner's fields and builds three
 * CSiennaSM1 children with itself as owner. Update refreshes its own copy, resets the name, then
 * updates every child. Commands and status are not supported; both calls throw
 * NotSupportedException.
 */
using System;
using System.Collections;
using WelsaTro;

namespace WelsaTro
{
	/// <summary>
	/// Summary description for CSiennaSM23.
	/// </summary>
	public class CSiennaSM23 : CSiennaSensor
	{
        private CSiennaDevice m_owner;
        public CSiennaDevice owner
        {
            get { return m_owner; }
        }
		
		// Constructor
		public CSiennaSM23(CSiennaDevice owner, int instance_id)
		{
            m_instance_id = instance_id;
            m_owner = owner;
            Init();
		}

        public override void Update(bool updateState)
        {
            m_nid = m_owner.m_nid;
            m_domain_id_low = m_owner.m_domain_id_low;
            CSiennaDevice dev = m_owner;
            m_nv_selector_hi = dev.m_nv_selector_hi;
            m_nv_selector_lo = dev.m_nv_selector_lo;
            m_group_addr = dev.m_group_addr;
            // Example: instance 2 on an owner at element address 0x10 gives 0x11. The byte cast
            // wraps below zero.
            m_element_addr = (byte)(m_instance_id + dev.m_element_addr - 1);
            m_hw_ver = dev.m_hw_ver;
            m_sw_ver = dev.m_sw_ver;
            m_sw_switch = dev.m_sw_switch;
            m_sw_type = dev.m_sw_type;
            m_base_type = dev.m_base_type;
            m_online = dev.m_online;
            m_configured = dev.m_configured;
            m_domainIsActive = dev.m_domainIsActive;
            m_parent = dev.m_parent;
            m_channel_index = dev.m_channel_index;
            m_device_state = dev.m_device_state;

            // The name is reset on each update; m_label keeps the value set in Init.
            m_device_name = ResourceHelper.GetString("c_SM23_generic_label");

            // Children are updated after this object, so they are updated against refreshed
            // fields. An entry that is not a CSiennaSM1 makes the cast throw InvalidCastException.
            for (int x = 0; x < m_owned_devices.Count; x++)
            {
                ((CSiennaSM1)m_owned_devices[x]).Update(updateState);
            }
        }

        public override byte GetCommand(bool mouseDown, int sensorButton)
        {
            //Sensors does not send commands
            throw (new NotSupportedException());
        }


        /// <summary>
        /// Returns a list holding only this container, not its children.
        /// </summary>
        public override ArrayList GetSiblingDevices()
        {
            ArrayList sibs = new ArrayList();
            sibs.Add(this);
            return sibs;
        }

        public override string GetDeviceStatus()
        {
            throw (new NotSupportedException());
        }

        public override string GetHwType()
        {
            return m_owner.m_device_name;
        }

        public override CSiennaDevice GetOwner()
        {
            return m_owner;
        }

        private void Init()
        {
            //Dev common
            m_nid = m_owner.m_nid;
            m_domain_id_low = m_owner.m_domain_id_low;
            CSiennaDevice dev = m_owner;
            //Sensor defunit
            m_nv_selector_hi = dev.m_nv_selector_hi;
            m_nv_selector_lo = dev.m_nv_selector_lo;
            m_group_addr = dev.m_group_addr;
            m_element_addr = (byte)(m_instance_id + dev.m_element_addr - 1);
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
            m_channel_index = dev.m_channel_index;
            m_has_sibling = false;
            m_device_state = dev.m_device_state;

            m_device_name = ResourceHelper.GetString("c_SM23_generic_label");
            m_label = m_device_name;

            // Children are built after every field above is set. They get instances 1 to 3, and
            // each is marked as having siblings.
            CSiennaSM1 sensor1 = new CSiennaSM1(this, 1);
            sensor1.m_has_sibling = true;
            m_owned_devices.Add(sensor1);
            CSiennaSM1 sensor2 = new CSiennaSM1(this, 2);
            sensor2.m_has_sibling = true;
            m_owned_devices.Add(sensor2);
            CSiennaSM1 sensor3 = new CSiennaSM1(this, 3);
            sensor3.m_has_sibling = true;
            m_owned_devices.Add(sensor3);
        }
        private void SetDeviceName()
        {
            m_device_name = ResourceHelper.GetString("c_SM23_generic_label");
        }
	}
}
