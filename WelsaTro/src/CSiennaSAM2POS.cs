/*
 * Models a composite sensor-actuator that copies its parent's address, version and status fields
 * and names itself with the fixed c_SAM2_label text. In Init it creates two child channels, each
 * with this object as owner and instance 1: a CSiennaAM2POS and a CSiennaSM3. Update first
 * refreshes this object's own copies and then forwards the same updateState to each child. Each
 * child then re-reads its values from this object, so the order matters. Its status shows only
 * online and configured state, and its sibling list holds only itself.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace WelsaTro
{
    public class CSiennaSAM2POS : CSiennaSensorActuator
    {
        /// <summary>
        /// Set only in the constructor and dereferenced by Init, so it must be non-null and already
        /// populated.
        /// </summary>
        CSiennaDevice m_owner;    //the parent of this actuator

        public CSiennaDevice owner
        {
            get { return m_owner; }
        }
        
        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="instance_id"></param>
        public CSiennaSAM2POS(CSiennaDevice owner, int instance_id)
        {
            m_instance_id = instance_id;
            m_owner = owner;
            Init();
        }

        /// <summary>
        /// Update SAM2PO properties based on its parent's properties
        /// </summary>
        /// <param name="updateState"></param>
        public override void Update([MarshalAs(UnmanagedType.U1)] bool updateState)
        {
            m_nid = m_owner.m_nid;
            m_domain_id_low = m_owner.m_domain_id_low;
            m_nv_selector_hi = m_owner.m_nv_selector_hi;
            m_nv_selector_lo = m_owner.m_nv_selector_lo;
            m_group_addr = m_owner.m_group_addr;
            // Children with instance 1 derive this same address, since 1 - 1 adds nothing. The
            // byte cast wraps any sum above 255.
            m_element_addr = (byte)(m_instance_id + m_owner.m_element_addr - 1);
            m_hw_ver = m_owner.m_hw_ver;
            m_sw_ver = m_owner.m_sw_ver;
            m_sw_switch = m_owner.m_sw_switch;
            m_sw_type = m_owner.m_sw_type;
            m_base_type = m_owner.m_base_type;
            m_device_state1 = m_owner.m_device_state1;
            m_device_state2 = m_owner.m_device_state2;
            m_online = m_owner.m_online;
            m_configured = m_owner.m_configured;
            m_domainIsActive = m_owner.m_domainIsActive;
            m_parent = m_owner.m_parent;
            m_channel_index = m_owner.m_channel_index;
            // The state is always taken from the parent here. The updateState argument affects
            // only the children, which receive it below.
            m_device_state = (byte)m_owner.m_device_state;
            m_device_name = ResourceHelper.GetString("c_SAM2_label");
            int count = 0;
            // The Count check keeps the do-while from reading index 0 of an empty list. Children
            // are matched by exact type name, so any other type in the list is passed over.
            if(m_owned_devices.Count > 0)
            {
                do
                {
                    object device = m_owned_devices[count];
                    string typeName = device.GetType().Name;

                    // Require to check device type
                    if (typeName.Equals("CSiennaAM2POS") == true)
                    {
                        CSiennaAM2POS amDevice = (CSiennaAM2POS)device;
                        amDevice.Update(updateState);

                    }
                    else if (typeName.Equals("CSiennaSM3") == true)
                    {
                    CSiennaSM3 smDevice = (CSiennaSM3)device;
                    smDevice.Update(updateState);
                    }

                    ++count; 
                }while(count < m_owned_devices.Count);
            }
        }

        /// <summary>
        /// Commands leave this device unchanged; its state changes only in Init and Update.
        /// </summary>
        public override void UpdateState(byte cmnd)
        {
        }

        public override System.Collections.ArrayList GetSiblingDevices()
        {
            System.Collections.ArrayList devices = new System.Collections.ArrayList();
            // A one-element list, unlike the children, whose sibling list is this device's owned
            // devices.
            devices.Add(this);
            return devices;
        }

        /// <summary>
        /// Return online/configured status of the device
        /// </summary>
        public override string GetDeviceStatus()
        {
            string strStatus;

            if (m_online == false)
            {
                strStatus = ResourceHelper.GetString("c_device_offline");
            }
            else
            {
                strStatus = ResourceHelper.GetString("c_device_online");
                if (m_configured == false)
                {
                    strStatus = strStatus + " / " + ResourceHelper.GetString("c_dev_uncfg");
                }
                else
                {
                    strStatus = strStatus + " / " + ResourceHelper.GetString("c_dev_cfg");
                }
            }

            return strStatus;
        }

        public override String GetHwType()
        {
            // Always the direct parent's name. The children's GetHwType also reaches this same
            // name through this object's GetOwner.
            return m_owner.m_device_name;
        }

        /// <summary>
        /// Return the owner(parent) of the device.
        /// </summary>
        public override CSiennaDevice GetOwner()
        {
            return this.m_owner;
        }

        /// <summary>
        /// Initilize the properties based on its owner
        /// </summary>
        void Init()
        {
            // Every field must be set before the children are created below, because their
            // constructors copy their values from this object.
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
            m_device_state1 = m_owner.m_device_state1;
            m_device_state2 = m_owner.m_device_state2;
            m_online = m_owner.m_online;
            m_configured = m_owner.m_configured;
            m_domainIsActive = m_owner.m_domainIsActive;
            m_parent = m_owner.m_parent;
            m_group_count = m_owner.m_group_count;
            m_channel_index = m_owner.m_channel_index;
            m_has_sibling = false;
            m_device_state = m_owner.m_device_state;

            // Name and label share one resource string.
            string strName = ResourceHelper.GetString("c_SAM2_label");
            m_device_name = strName;
            m_label = strName;

            //Create CSiennaAM2POS device, since almost all properties value are the same
            CSiennaAM2POS am2Device = new CSiennaAM2POS(this, 1);
            // The AM2POS child's naming takes the SAM2 branch because this owner's type name is
            // exactly CSiennaSAM2POS.
            m_owned_devices.Add(am2Device);

            //Create CSiennaSM3 device, since almost all properties value are the same
            CSiennaSM3 sm3Device = new CSiennaSM3(this, 1);
            // Added second, so Update reaches the SM3 after the AM2POS.
            m_owned_devices.Add(sm3Device);

        }

        void SetDeviceName()
        {
            // Assigns the same text that Init and Update give m_device_name.
            m_device_name = ResourceHelper.GetString("c_SAM2_label");
        }
    }
}
