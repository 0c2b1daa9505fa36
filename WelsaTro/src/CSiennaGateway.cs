using System;
using System.Collections;
using System.Text;

namespace WelsaTro
{
    /// <summary>
    /// Base for gateway devices. Every device operation here throws NotSupportedException, so a
    /// derived gateway has to override each one it calls.
    /// </summary>
    public class CSiennaGateway : CSiennaDevice
    {
        protected ArrayList m_channels;
        protected ArrayList m_RFE_channels;

        protected bool m_learn_mode_allowed;
        protected bool m_domain_generate_allowed;

        protected String m_domain_generate_text;

        protected bool m_rf_channels_allowed;
        protected bool m_pl_channels_allowed;

        public bool learn_mode_allowed
        {
            get
            {
                return m_learn_mode_allowed;
            }
		}
        public bool domain_generate_allowed
        {
            get
            {
                return m_domain_generate_allowed;
            }
        }
		public bool rf_channels_allowed
		{
			get
			{
				return m_rf_channels_allowed;
			}
		}
		public bool pl_channels_allowed
		{
			get
			{
				return m_pl_channels_allowed;
			}
		}
        public String domain_generate_text
        {
            get
            {
                return m_domain_generate_text;
            }
        }

 		private CSiennaDevice m_owner;
		
		public CSiennaGateway() : base()
        {
            // Both lists are created in the constructor, so they are never null here, even for a
            // gateway with no channels.
            m_channels = new ArrayList(); // list to maintain PL channels
            m_RFE_channels = new ArrayList(); // list to maintain RF channels, used only by RFE
            Init();
        }
        
		private void Init()
        {
            // All capabilities start disabled, including the inherited switch position flag. The
            // properties above have no setters, so only a derived gateway can turn a capability
            // on.
            m_learn_mode_allowed = false;
            m_domain_generate_allowed = false;
            m_swPosChange_allowed = false;
            m_rf_channels_allowed = false;
            m_pl_channels_allowed = false;

            // The default text comes from the resource key c_new_cfg_txt until a derived gateway
            // replaces it.
            m_domain_generate_text = ResourceHelper.GetString("c_new_cfg_txt");
        }

        override public void Update(bool updateState)
        {
            throw new NotSupportedException();
            // each device should have a description
        }

        // return PL/RF double, switch, ... based on lon address (for the sibling)
        override public ArrayList GetSiblingDevices()
        {
            throw new NotSupportedException();
            // need to be overloaded because there are 2 devices
        }
        override public String GetDeviceStatus()
        {
            throw new NotSupportedException();
            // string representation of device status
        }
        override public String GetHwType()
        {
            throw new NotSupportedException();
            // return 5100 | 5101 | 5102
        }
        override public CSiennaDevice GetOwner()
        {
            throw new NotSupportedException();
            // may not be used since GW is on the top
        }

        // these fucntions are get/set methods used by sibling device
        virtual public ArrayList GetChannelAddr()
        {
            throw new NotSupportedException();
            // virtual - need to overload this fucntion
        }
        virtual public ArrayList GetChannelData()
        {
            throw new NotSupportedException();
            // virtual - need to overload this fucntion
        }
        virtual public void ClearChannelList()
        {
            throw new NotSupportedException();
            // virtual - need to overload this fucntion
        }
	}
}
