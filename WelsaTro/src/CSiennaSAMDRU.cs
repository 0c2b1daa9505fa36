/*
 * Models a sensor-actuator unit whose identity and state, three state bytes included, are copied
 * from an owner device, and which owns two child devices. The constructor stores the instance
 * number and the owner, then runs Init. Init copies the owner's fields, sets the localized name
 * and label, and creates both children as instance 1. Update repeats the copy and passes its flag
 * on to the children, so the owner should be refreshed before Update runs here.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections;

namespace WelsaTro
{
    public class CSiennaSAMDRU : CSiennaSensorActuator
    {
        #region Handling member data access

        /// <summary>
        /// Owner given to the constructor. All of Init's and Update's copies read from it, so it
        /// must not be null.
        /// </summary>
        private CSiennaDevice m_owner;
        public CSiennaDevice owner
        {
            get { return m_owner; }
        }
        #endregion

        #region CSiennaSAMDRU Methods
        /// <summary>
        /// The instance id is set before Init, which needs it to compute the element address.
        /// </summary>
        public CSiennaSAMDRU(CSiennaDevice owner, int instance_id)
        {
            m_instance_id = instance_id;
            m_owner = owner;
            Init();
        }

        #region CSiennaDevice Implements
        public override void Update([MarshalAs(UnmanagedType.U1)] bool updateState)
        {
            m_nid = m_owner.m_nid;
            m_domain_id_low = m_owner.m_domain_id_low;

            CSiennaDevice dev = m_owner;
            m_nv_selector_hi = dev.m_nv_selector_hi;
            m_nv_selector_lo = dev.m_nv_selector_lo;
            m_group_addr = dev.m_group_addr;
            // Owner element 1 with instance 2 gives 2. Owner 255 with instance 2 sums to 256,
            // which the byte cast wraps to 0 in an unchecked context.
            m_element_addr = (byte)(m_instance_id + dev.m_element_addr - 1);
            m_hw_ver = dev.m_hw_ver;
            m_sw_ver = dev.m_sw_ver;
            m_sw_switch = dev.m_sw_switch;
            m_sw_type = dev.m_sw_type;
            m_base_type = dev.m_base_type;
            m_device_state1 = dev.m_device_state1;
            m_device_state2 = dev.m_device_state2;
            // The third state byte is copied in both Update and Init.
            m_device_state3 = dev.m_device_state3;
            m_online = dev.m_online;
            m_configured = dev.m_configured;
            m_domainIsActive = dev.m_domainIsActive;
            m_parent = dev.m_parent;
            m_channel_index = dev.m_channel_index;

            m_device_state = dev.m_device_state;
            // The name is reset on every Update from the same resource key that Init uses.
            m_device_name = ResourceHelper.GetString("c_SAMDRU_label");

            // For owned devices
            int i = 0;
            // Only children whose exact runtime type name matches are updated. Any other object in
            // the list is passed over.
            if (0 < m_owned_devices.Count)
            {
                do
                {
                    Object dev_obj = m_owned_devices[i];
                    string typeName = dev_obj.GetType().Name;

                    if (typeName.Equals("CSiennaAMDRU"))
                        ((CSiennaAMDRU)dev_obj).Update(updateState);
                    else if (typeName.Equals("CSiennaSM1L"))
                        ((CSiennaSM1L)dev_obj).Update(updateState);

                    i++;
                } while (i < m_owned_devices.Count);

            }
        }

        public override void UpdateState(byte cmnd)
        {
        }

        /// <summary>
        /// Returns a new single-element list containing this device.
        /// </summary>
        public override ArrayList GetSiblingDevices()
        {
            ArrayList sib = new ArrayList();
            sib.Add(this);
            return sib;
        }

        public override string GetDeviceStatus()
        {
            throw new System.NotImplementedException();
        }
        #endregion

        /* Get methods */
        public override string GetHwType()
        {
            // The hardware type shown is the owner's name.
            return m_owner.m_device_name;
        }

        public override CSiennaDevice GetOwner()
        {
            return m_owner;
        }
        #endregion

        #region Local only methods
        private void Init()
        {
            m_nid = m_owner.m_nid;
            m_domain_id_low = m_owner.m_domain_id_low;

            CSiennaDevice dev = m_owner;
            m_nv_selector_hi = dev.m_nv_selector_hi;
            m_nv_selector_lo = dev.m_nv_selector_lo;
            m_group_addr = dev.m_group_addr;
            m_element_addr = (byte)(m_instance_id + dev.m_element_addr - 1);
            m_hw_ver = dev.m_hw_ver;
            m_sw_ver = dev.m_sw_ver;
            m_sw_switch = dev.m_sw_switch;
            m_sw_type = dev.m_sw_type;
            m_base_type = dev.m_base_type;
            m_device_state1 = dev.m_device_state1;
            m_device_state2 = dev.m_device_state2;
            m_device_state3 = dev.m_device_state3;
            m_online = dev.m_online;
            m_configured = dev.m_configured;
            m_domainIsActive = dev.m_domainIsActive;
            m_parent = dev.m_parent;
            // The group count and m_label are assigned only in Init. Update leaves them as they
            // are.
            m_group_count = dev.m_group_count;
            m_channel_index = dev.m_channel_index;
            m_has_sibling = false;

            m_device_state = dev.m_device_state;
            m_device_name = ResourceHelper.GetString("c_SAMDRU_label");
            m_label = ResourceHelper.GetString("c_SAMDRU_label");

            // Owned Devices, instance 1
            CSiennaAMDRU snd_at = new CSiennaAMDRU(this, 1);
            // Both children are built after the fields above are set and are handed this object as
            // owner.
            m_owned_devices.Add(snd_at);
            CSiennaSM1L snd_s = new CSiennaSM1L(this, 1);
            m_owned_devices.Add(snd_s);
        }

        private void SetDeviceName()
        {
            m_device_name = ResourceHelper.GetString("c_SAMDRU_label");
        }
        #endregion

    }
}
