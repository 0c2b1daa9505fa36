/*
 * Describes one LON node: its neuron id, a label and device name, an image index, a group id and
 * the list of devices it owns. The constructor creates an empty owned list and empty strings, so
 * callers can add devices and read the names without null checks. nid, image_id and group_id keep
 * their default values until they are set.
 */
using System;
using System.Collections;

namespace WelsaTro
{
    /// <summary>
    /// Summary description for CLonDevice.
    /// A plain LON node: its neuron id and the Sienna devices it owns.
    /// </summary>
    public class CLonDevice
    {
        protected internal nid_structs m_nid;
        protected internal ArrayList m_owned_devices;
        protected internal string m_label;
        protected internal string m_device_name;
        protected internal int m_image_id;
        protected int m_group_id;

        public CLonDevice()
        {
            m_owned_devices = new ArrayList();
            m_label = "";
            m_device_name = "";
        }

        public nid_structs nid
        {
            get { return m_nid; }
            set { m_nid = value; }
        }

        /// <summary>
        /// There is no setter, so the list is changed in place;
        /// SiennaDeviceUtils.PopulateDeviceArray adds the created devices to it.
        /// </summary>
        public ArrayList ownedDevices
        {
            get { return m_owned_devices; }
        }

        public string device_label
        {
            get { return m_label; }
            set { m_label = value; }
        }

        /// <summary>
        /// The property is read-only, but m_device_name is protected internal. Code in the same
        /// assembly sets the field directly, as PopulateDeviceArray does.
        /// </summary>
        public string device_name
        {
            get { return m_device_name; }
        }

        public int image_id
        {
            get { return m_image_id; }
            set { m_image_id = value; }
        }

        public int group_id
        {
            get { return m_group_id; }
            set { m_group_id = value; }
        }
    }
}
