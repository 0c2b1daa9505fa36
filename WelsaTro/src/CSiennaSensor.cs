/*
 * Base class for sensor devices. It adds two boolean permission flags, a command-mapping hook and
 * a shared helper that picks a switch image. Its CSiennaDevice overrides throw, so concrete
 * subclasses such as CSiennaSM1 must override them.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using LONWORKS;


namespace WelsaTro
{
    public class CSiennaSensor : CSiennaDevice
    {
        #region Update/Get methods
        /// <summary>
        /// Subclasses set this; CSiennaSM1 sets it in SetSwitchControl.
        /// </summary>
        protected bool m_reverse_swPos_allowed;
        public bool reverse_swPos_allowed
        {
            // Marshals the bool as a single byte when it crosses to unmanaged code.
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_reverse_swPos_allowed; }
        }

        protected bool m_switching_allowed;
        public bool switching_allowed
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_switching_allowed; }
        }
        #endregion

        #region CSiennaSensor Methods
        public CSiennaSensor()
        {
            m_reverse_swPos_allowed = false;
            m_switching_allowed = false;
        }

        #region local only methods
        private void Init()
        {
            m_reverse_swPos_allowed = false;
            m_switching_allowed = false;
        }
        #endregion

        #region Implements CSiennaDevice Method
        public override void Update([MarshalAs(UnmanagedType.U1)]bool updateState)
        {
            throw new System.NotImplementedException();
        }
        public override ArrayList GetSiblingDevices()
        {
            throw new System.NotImplementedException();
        }

        public override string GetDeviceStatus()
        {
            throw new System.NotImplementedException();
        }

        #endregion

        /// <summary>
        /// The base version throws. Subclasses map a press or release and a button index to a
        /// command byte.
        /// </summary>
        public virtual byte GetCommand([MarshalAs(UnmanagedType.U1)]bool mouseDown, int sensorButton)
        {
            throw new System.NotImplementedException();
        }

        //Image id of a switch for the switch positions 0..3, offline image = id + 1
        protected int GetSwitchImageId(int pos0, int pos1, int pos2, int pos3)
        {
            int id;
            // The four ids match switch values 0 to 3 in order. For example, with ids 28, 30, 32
            // and 26, switch 3 gives 26 online and 27 offline.
            switch (m_sw_switch)
            {
                case 0: id = pos0; break;
                case 1: id = pos1; break;
                case 2: id = pos2; break;
                case 3: id = pos3; break;
                // Any other switch value returns 73 directly, whether the device is online or not.
                default: return 73;
            }
            return m_online ? id : id + 1;
        }

        public override string GetHwType()
        {
            throw new System.NotImplementedException();
        }

        public override CSiennaDevice GetOwner()
        {
            throw new System.NotImplementedException();
        }

        #endregion
    }
}
