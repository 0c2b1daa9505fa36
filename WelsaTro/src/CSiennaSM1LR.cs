/*
 * Models a combined sensor-actuator that mirrors its owning CSiennaDevice and holds a single
 * CSiennaSM1L child in m_owned_devices. Init copies the owner's fields and then creates the child
 * with this object as its owner. Update refreshes this object's own copy before passing the update
 * on to each CSiennaSM1L child, so the children read current values.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace WelsaTro
{
    public class CSiennaSM1LR : CSiennaSensorActuator  {
        
        private CSiennaDevice m_owner;

        public CSiennaDevice owner {
            get { return m_owner; }
        }

        /// <summary>
        /// Owner and instance are set before Init, which reads both.
        /// </summary>
        public CSiennaSM1LR(CSiennaDevice owner, int instance_id) {
            m_instance_id = instance_id;
            m_owner = owner;
            Init();
        }

        #region public methods
        public override void Update([MarshalAs(UnmanagedType.U1)] bool updateState) {
            m_nid = m_owner.m_nid;
            m_domain_id_low = m_owner.m_domain_id_low;
            m_nv_selector_hi = m_owner.m_nv_selector_hi;
            m_nv_selector_lo = m_owner.m_nv_selector_lo;
            m_group_addr = m_owner.m_group_addr;
            m_element_addr = (byte)(m_instance_id + m_owner.m_element_addr - 1);
            m_hw_ver = m_owner.m_hw_ver;
            m_sw_ver = m_owner.m_sw_ver;
            // The switch mode is copied as is, without the remapping that the child sensor
            // applies.
            m_sw_switch = m_owner.m_sw_switch;
            m_sw_type = m_owner.m_sw_type;
            m_base_type = m_owner.m_base_type;
            m_online = m_owner.m_online;
            m_configured = m_owner.m_configured;
            m_domainIsActive = m_owner.m_domainIsActive;
            m_parent = m_owner.m_parent;
            m_channel_index = m_owner.m_channel_index;
            m_device_state = m_owner.m_device_state;
            
            //copy devices properties
            m_device_name = ResourceHelper.GetString("c_SM1LR_label");

            //update the siblings devices
            for (int i = 0; i < m_owned_devices.Count; ++i) {
                // Children are updated after this object's fields are refreshed, because each
                // child recopies from this object. Entries with any other type name are skipped.
                object obj = m_owned_devices[i];
                string type = obj.GetType().Name;
                if(type.Equals("CSiennaSM1L")) {
                    ((CSiennaSM1L)obj).Update(updateState);
                }
            }
        }

        /// <summary>
        /// Commands leave this object unchanged.
        /// </summary>
        public override void UpdateState(byte cmnd) {}

        public override ArrayList GetSiblingDevices() {
            ArrayList retValue = new ArrayList();
            retValue.Add(this);
            return retValue;
        }

        public override String GetHwType() {
            return m_owner.m_device_name; ;
        }

        public override CSiennaDevice GetOwner() {
            return m_owner;
        }
        #endregion
        #region private members
        private void Init() {
            //copy devices properties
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
            
            //copy devices properties
            string gen_label = ResourceHelper.GetString("c_SM1LR_label"); //SM1LR
            m_device_name = gen_label;
            m_label = gen_label;
            
            // Created last because the child's constructor copies this object's fields at once.
            // With instance 1, the child's element address equals this object's, and its owner
            // type gives it the SM1LR-specific name and label.
            CSiennaSM1L d2 = new CSiennaSM1L(this, 1);
            m_owned_devices.Add(d2);
        }

        private void SetDeviceName() {
            m_device_name = ResourceHelper.GetString("c_SM1LR_label");
        }
        #endregion
    }
}
