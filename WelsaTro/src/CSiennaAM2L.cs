/*
 * Models a two-channel switching container: it mirrors its owner's identity and flags and builds
 * two CSiennaAM1 channels that take their address and state from it. Its m_device_state packs both
 * channel states, instance 1 in the low four bits and instance 2 in the high four bits. Update
 * refreshes the container first and then each channel, so the channels read the container's new
 * values.
 */
using System;
using System.Collections;
using System.Runtime.Remoting.Messaging;
using System.Runtime.InteropServices;

namespace WelsaTro
{
    public class CSiennaAM2L : CSiennaActuator
    {
        /// <summary>
        /// Owning device whose fields this container mirrors; Init dereferences it, so it must not
        /// be null.
        /// </summary>
        private CSiennaDevice m_owner;

        public CSiennaDevice owner
        {
            get { return m_owner; }
        }

        public CSiennaAM2L(CSiennaDevice owner, int instance_id)
        {
            m_instance_id = instance_id;
            m_owner = owner;
            Init();
        }

        public override void Update([MarshalAs(UnmanagedType.U1)] Boolean updateState)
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
            m_domainIsActive = m_owner.m_domainIsActive;
            m_configured = m_owner.m_configured;
            m_parent = m_owner.m_parent;
            m_channel_index = m_owner.m_channel_index;
            // The state is copied here regardless of updateState; the flag only decides whether
            // the channels split it.
            m_device_state = m_owner.m_device_state;

            SetDeviceName();

            var i = 0;
            // Every entry of m_owned_devices is cast to CSiennaAM1, so any other type in the list
            // throws an InvalidCastException.
            if (i < m_owned_devices.Count)
            {
                do
                {
                    CSiennaAM1 subDevice = (CSiennaAM1)m_owned_devices[i];
                    subDevice.Update(updateState);
                    i++;
                } while (i < m_owned_devices.Count);
            }
        }

        /// <summary>
        /// Rebuilds the packed state from the two channels and ignores cmnd: channel states 1 and 3
        /// give (3 &lt;&lt; 4) | 1 = 0x31. With fewer than two channels the state is left
        /// unchanged.
        /// </summary>
        public override void UpdateState(byte cmnd)
        {
            if (m_owned_devices.Count > 1)
            {
                var am1a = (CSiennaAM1)m_owned_devices[0];
                var am1b = (CSiennaAM1)m_owned_devices[1];
                m_device_state = (byte)((am1b.m_device_state << 4) | am1a.m_device_state);
            }
        }

        public override ArrayList GetSiblingDevices()
        {
            ArrayList devices = new ArrayList();

            devices.Add(this);

            return devices;
        }

        public override string GetHwType()
        {
            return m_owner.m_device_name;
        }

        public override CSiennaDevice GetOwner()
        {
            return m_owner;
        }

        /// <summary>
        /// The container's fields must be filled before the channels are created, because each
        /// CSiennaAM1 constructor reads them. The sibling flag is set after construction because
        /// the channel's Init clears it.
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
            m_has_sibling = false;
            m_device_state = m_owner.m_device_state;

            SetDeviceName();
            m_label = m_device_name;

            // Channel ids 1 and 2 give element addresses equal to the container's and one above
            // it.
            var am1a = new CSiennaAM1(this, 1);
            am1a.m_has_sibling = true;
            m_owned_devices.Add(am1a);

            var am1b = new CSiennaAM1(this, 2);
            am1b.m_has_sibling = true;
            m_owned_devices.Add(am1b);

        }

        private void SetDeviceName()
        {
            if (m_sw_type == 6)
            {
                m_device_name = ResourceHelper.GetString("c_AM2X_label");
            }
            else
            {
                m_device_name = ResourceHelper.GetString("c_AM2L_label");
            }
        }
    }
}
