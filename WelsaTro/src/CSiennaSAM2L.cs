using System;
using System.Text;
using System.Collections;

namespace WelsaTro
{
    /// <summary>
    /// This class describes the Sienna Device 'SAM2L' and is used for this sensor actuator device within the network
    /// It represents the Sienna Device Communication Structure
    /// </summary>
    public class CSiennaSAM2L : CSiennaSensorActuator
    {
        //private declarations
        private CSiennaDevice m_owner;


        //public declarations
        public CSiennaDevice owner { get { return m_owner; } }

        #region methodes

        // Constructor
        public CSiennaSAM2L(CSiennaDevice owner, int instance_id)
        {
            // owner must not be null, because Init reads its fields immediately and passes this
            // object to four children.
            m_instance_id = instance_id;
            m_owner = owner;
            Init();

        }

        /// <summary>
        /// update command for Device communication
        /// </summary>
        /// <param name="updateState">true = update device state, identifiers and config allowed flag - false = identifiers and config allowed flag</param>
        public override void Update(bool updateState)
        {
            //update nid-identifiers
            m_nid = m_owner.m_nid;
            m_domain_id_low = m_owner.m_domain_id_low;
            m_nv_selector_hi = m_owner.m_nv_selector_hi;
            m_nv_selector_lo = m_owner.m_nv_selector_lo;
            m_group_addr = m_owner.m_group_addr;
            // Instance 1 maps to the owner's element address: owner 40, instance 2 gives 41. The
            // byte cast wraps past 255. m_label and m_group_count are set only in Init and are not
            // refreshed here.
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
            m_channel_index = m_owner.m_channel_index;

            m_device_state =   (byte)m_owner.m_device_state;

            // update label
            m_device_name = ResourceHelper.GetString("c_SAM2L_label");

            //update childs
            for (int i = 0; i < m_owned_devices.Count; i++)
            {
                Object o = m_owned_devices[i];

                // Dispatch is on the exact runtime type name, so subclasses of CSiennaAM1 or
                // CSiennaSM1 fall to default and are not updated.
                switch (o.GetType().Name)
                {
                    case "CSiennaAM1":
                        ((CSiennaAM1)o).Update(updateState);
                        break;
                    case "CSiennaSM1":
                        ((CSiennaSM1)o).Update(updateState);
                        break;
                    default:
                        break;
                }
            }

        }


        /// <summary>
        /// update device state command for Device communication
        /// </summary>
        /// <param name="cmnd">device command</param>
        public override void UpdateState(byte cmnd)
        {
            // Init adds CSiennaAM1, CSiennaAM1, CSiennaSM1, CSiennaSM1 in that order, so indices 0
            // and 1 are the two actuators. Reordering Init makes these casts throw
            // InvalidCastException. With fewer than two children the state is left unchanged, and
            // cmnd is ignored.
            if (m_owned_devices.Count > 1)
            {
                CSiennaAM1 am1a = ((CSiennaAM1)(m_owned_devices[0]));
                CSiennaAM1 am1b = ((CSiennaAM1)(m_owned_devices[1]));

                // The second actuator goes in the high nibble and the first in the low one: 0x05
                // and 0x03 give 0x35. The first state is not masked, so values above 0x0F overlap
                // the high nibble, and the cast drops bits above eight.
                m_device_state = (byte)((am1b.m_device_state << 4) | am1a.m_device_state);

            }
        }

        /// <summary>
        /// this methods retrieves the particular device itself in order to offer a siginifcant list of devices on one hardware device
        /// </summary>
        /// <returns>the particular device</returns>
        public override System.Collections.ArrayList GetSiblingDevices()
        {
            System.Collections.ArrayList devices = new ArrayList();
            devices.Add(this);
            return devices;
        }


        /// <summary>
        /// gets the hardware type information 
        /// </summary>
        /// <returns>the hardware device name which is more than one actuator sensor could be attached to</returns>
        public override string GetHwType()
        {
            return m_owner.m_device_name;
        }

        public override CSiennaDevice GetOwner()
        {
            return m_owner;
        }

        #endregion

        #region private methods



        /// <summary>
        /// sets the inital state of all class properties (device is ready to be configured)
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


            string label_tpz = ResourceHelper.GetString("c_SAM2L_label");
            m_device_name = label_tpz;
            m_label = label_tpz;

            //init childs
            CSiennaAM1 l_am1_0 = new CSiennaAM1(this, 1);
            // Set after construction, so the flag holds whatever the child constructor chose.
            // Instance ids 1 and 2 tell apart the two children of each type.
            l_am1_0.m_has_sibling = true;
            m_owned_devices.Add(l_am1_0);

            CSiennaAM1 l_am1_1 = new CSiennaAM1(this, 2);
            l_am1_1.m_has_sibling = true;
            m_owned_devices.Add(l_am1_1);

            CSiennaSM1 sm1_0 = new CSiennaSM1(this, 1);
            sm1_0.m_has_sibling = true;
            m_owned_devices.Add(sm1_0);

            CSiennaSM1 sm1_1 = new CSiennaSM1(this, 2);
            sm1_1.m_has_sibling = true;
            m_owned_devices.Add(sm1_1);

        }

        /// <summary>
        /// sets the device name
        /// </summary>
        private void SetDeviceName()
        {
            m_device_name = ResourceHelper.GetString("c_SAM2L_label");
        }






        #endregion






    }
}
