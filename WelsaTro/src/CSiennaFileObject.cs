/*
 * Holds plain data with public fields and no behaviour. CSiennaChannelObject carries a channel
 * type, a node id and eight raw bytes. CSiennaFileObject carries one device's label, addressing,
 * version, switch, state bytes, status flags, X/Y position, instance id and parent type, plus a
 * group of extension fields.
 */
using System;
using System.Xml.Serialization;
using WelsaTro;

/// <summary>
/// Declared in the global namespace, outside WelsaTro, so other code can use the name without a
/// namespace qualifier.
/// </summary>
public class CSiennaChannelObject
{
    public string m_channel_type;
    public nid_structs m_nid;
    public byte m_byte0;
    public byte m_byte1;
    public byte m_byte2;
    public byte m_byte3;
    public byte m_byte4;
    public byte m_byte5;
    public byte m_byte6;
    public byte m_byte7;
}

namespace WelsaTro
{
    public class CSiennaFileObject
    {
        public string m_label;
        public nid_structs m_nid;
        public byte m_domain_id_low;
        public byte m_nv_selector_hi;
        public byte m_nv_selector_lo;
        public byte m_sw_type;
        public byte m_sw_ver;
        public byte m_hw_ver;
        public byte m_sw_switch;
        public byte m_base_type;
        /// <summary>
        /// Uses the same byte layout as the device state fields that the channel classes copy from
        /// their parents.
        /// </summary>
        public byte m_device_state;
        public byte m_group_addr;
        public byte m_element_addr;
        public byte m_msg_group_addr;
        public Boolean m_masterDev;
        public Boolean m_configured;
        public Boolean m_online;
        public int m_posX;
        public int m_posY;
        public int m_instance_id;
        public string m_parentType;

        //LS500 extention start
        public int m_deviceType;
        public byte m_device_state2;
        public byte m_device_state1;
        public byte m_device_state3;
        public int m_temp_offset;
        public bool m_overloadProtection;
        //LS500 extention end
    }

}
