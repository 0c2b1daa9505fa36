/*
 * Represents a two-channel sensor unit that sits under another device and owns two CSiennaSM3
 * channel objects. Init copies the parent's identity and status fields and sets a fixed name and
 * label. It then builds the channels with instance ids 1 and 2, each of which reads its starting
 * values from this object. Update refreshes the same fields from the parent, then calls Update on
 * every owned channel, so changes flow from parent to unit to channels in that order.
 */
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace WelsaTro
{
    /// <summary>
    /// Summary description for CSiennaSM3G.
    /// </summary>
    public class CSiennaSM3G : CSiennaSensor
    {
        // Private Fields
        private CSiennaDevice m_owner;
        // Public Properties
        public CSiennaDevice owner
        {
            get{ return m_owner;}
        }
        public CSiennaSM3G( CSiennaDevice owner, int instance_id )
        {
            this.m_instance_id = instance_id;
            this.m_owner = owner;
            this.Init();
        }
        public override void Update([MarshalAs(UnmanagedType.U1)] bool updateState )
        {
            this.m_nid = this.m_owner.m_nid;
            this.m_domain_id_low = this.m_owner.m_domain_id_low;
            this.m_nv_selector_hi = this.m_owner.m_nv_selector_hi;
            this.m_nv_selector_lo = this.m_owner.m_nv_selector_lo;
            this.m_group_addr = this.m_owner.m_group_addr;
            // Element address is instance id plus parent element minus 1 as a byte; instance 1
            // keeps the parent's address.
            this.m_element_addr = (byte)(this.m_instance_id + this.m_owner.m_element_addr - 1);
            this.m_hw_ver = this.m_owner.m_hw_ver;
            this.m_sw_ver = this.m_owner.m_sw_ver;
            this.m_sw_switch = this.m_owner.m_sw_switch;
            this.m_sw_type = this.m_owner.m_sw_type;
            this.m_base_type = this.m_owner.m_base_type;
            this.m_online = this.m_owner.m_online;
            this.m_configured = this.m_owner.m_configured;
            this.m_domainIsActive = this.m_owner.m_domainIsActive;
            this.m_parent = this.m_owner.m_parent;
            this.m_channel_index = this.m_owner.m_channel_index;
            this.m_device_state = this.m_owner.m_device_state;

            this.m_device_name = ResourceHelper.GetString("c_SM3G_label");

            // Channels are updated only after this object's fields are refreshed, because each
            // CSiennaSM3 copies its state from this instance. Every owned entry must be a
            // CSiennaSM3, or the cast throws InvalidCastException.
            for( int i = 0; i < this.m_owned_devices.Count; ++i )
                ((CSiennaSM3)this.m_owned_devices[i]).Update(updateState);
        }
        /// <summary>
        /// Returns only this unit; its channels list each other as siblings through their own
        /// GetSiblingDevices.
        /// </summary>
        public override ArrayList GetSiblingDevices()
        {
            ArrayList tempList = new ArrayList();

            tempList.Add(this);

            return tempList;
        }
        public override string GetHwType()
        {
            return this.m_owner.m_device_name;
        }
        public override CSiennaDevice GetOwner()
        {
            return this.m_owner;
        }
        // Private Methods
        private void Init()
        {
            this.m_nid = this.m_owner.m_nid;
            this.m_domain_id_low = this.m_owner.m_domain_id_low;
            this.m_nv_selector_hi = this.m_owner.m_nv_selector_hi;
            this.m_nv_selector_lo = this.m_owner.m_nv_selector_lo;
            this.m_group_addr = this.m_owner.m_group_addr;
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
            this.m_channel_index = this.m_owner.m_channel_index;
            this.m_has_sibling = false;
            this.m_device_state = this.m_owner.m_device_state;
            string name = ResourceHelper.GetString("c_SM3G_label");
            this.m_device_name = name;
            this.m_label = name;

            // The fields above must be set first, since each child's constructor copies them from
            // this object.
            for( int i = 1; i <= 2; i++ )
            {
                CSiennaSM3 device = new CSiennaSM3( this, i );
                // Set after the child's constructor has run, so its Init derived addresses from
                // the group count it copied from this unit. Later Update calls reach SetAddress
                // with 2 and take the group address as this unit's group plus instance id minus 1.
                device.m_group_count = 2;
                device.m_has_sibling = true;
                this.m_owned_devices.Add( device );
            }
        }
        private void SetDeviceName()
        {
            this.m_device_name = ResourceHelper.GetString("c_SM3G_label");
        }
    }
}
