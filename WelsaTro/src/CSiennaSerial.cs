/*
 * Models a serial or USB gateway as a tree: a master instance built with masterDev true under a
 * CSiennaDevice, and channel instances that the master owns in m_owned_devices. Channel
 * definitions are collected in m_channels through SetChannelData. UpdateChannels then turns each
 * definition into a child CSiennaSerial whose group address, element address and event come from
 * that entry. Update refreshes from the owner and recurses into every child, so children re-copy
 * their status from the master. GetChannelAddr, GetChannelData and GetChannelGrpList read back
 * from the children. The master role decides the image, the reset and learn-mode flags, and
 * whether a domain can be generated.
 */
using System;
using System.Collections;
using System.Text;

namespace WelsaTro
{
  public class CSiennaSerial : CSiennaGateway
  {
    private CSiennaDevice m_owner;
    private Boolean m_updating;
    /// <summary>
    /// True only for the top gateway instance. It must be set before Init runs, because the image,
    /// reset and domain-generate steps read it.
    /// </summary>
    private Boolean m_masterDev;
    /// <summary>
    /// True for children built from m_channels by UpdateChannels. False for the master and for
    /// placeholder children from InitChannels.
    /// </summary>
    private Boolean m_channelSet;
    /// <summary>
    /// On the master this is copied from the owner's m_device_state; otherwise Init leaves it at 0.
    /// </summary>
    private Int32 m_numSetChannels;

    // Current group adress for messages
    private byte m_msg_group_addr;

    public CSiennaDevice owner
    {
      get { return m_owner; }
    }

    public Boolean updating
    {
      get { return m_updating; }
      set { m_updating = value; }
    }

    public Boolean masterDev
    {
      get { return m_masterDev; }
      set { m_masterDev = value; }
    }

    public Boolean channelSet
    {
      get { return m_channelSet; }
      set { m_channelSet = value; }
    }

    public Int32 numSetChannels
    {
      get { return m_numSetChannels; }
      set { m_numSetChannels = value; }
    }

    public byte msg_group_addr
    {
      get { return m_msg_group_addr; }
      set { m_msg_group_addr = value; }
    }


    #region public functions

    /// <summary>
    /// Builds a non-master instance. UpdateChannels overwrites its addresses right afterwards, so
    /// the element address Init derives from instance_id is only a starting value.
    /// </summary>
    public CSiennaSerial(CSiennaDevice owner, Int32 instance_id)
    {
      m_instance_id = instance_id;
      m_owner = owner;
      this.Init();
    }

    // master device constructor
    public CSiennaSerial(CSiennaDevice owner, Int32 instance_id, Boolean masterDev)
    {
      // m_masterDev is stored before Init so that Init's SetImageId, SetConfigure and
      // SetDomainGenerate already see the master role.
      m_instance_id = instance_id;
      m_owner = owner;
      m_masterDev = masterDev;
      this.Init();

      // A master moves the owner's group address into m_msg_group_addr and takes the fixed address
      // group 0, element 254, replacing what Init derived.
      if (masterDev)
      {
        CSiennaDevice device = m_owner;
        m_msg_group_addr = device.m_group_addr;
        m_group_addr = 0;
        m_element_addr = 254;
        m_numSetChannels = device.m_device_state;
      }
    }

    /// <summary>
    /// m_group_addr and m_element_addr are not touched here, so the master's fixed 0/254 and each
    /// child's channel address survive a refresh.
    /// </summary>
    public override void Update(Boolean updateState)
    {
      m_nid = m_owner.m_nid;
      m_domain_id_low = m_owner.m_domain_id_low;
      CSiennaDevice device = m_owner;
      m_nv_selector_hi = device.m_nv_selector_hi;
      m_nv_selector_lo = device.m_nv_selector_lo;
      if (m_masterDev)
      {
        m_msg_group_addr = device.m_group_addr;
        m_numSetChannels = device.m_device_state;
      }
      m_hw_ver = device.m_hw_ver;
      m_sw_ver = device.m_sw_ver;
      m_sw_switch = device.m_sw_switch;
      m_sw_type = device.m_sw_type;
      m_base_type = device.m_base_type;
      m_online = device.m_online;
      m_configured = device.m_configured;
      m_domainIsActive = device.m_domainIsActive;
      m_parent = device.m_parent;
      m_channel_index = device.m_channel_index;

      SetImageId();
      SetDeviceName();
      SetConfigure();
      SetDomainGenerate();

      // Every entry in m_owned_devices must be a CSiennaSerial, or the cast throws. Children copy
      // from this instance, so they are updated only after it has refreshed itself.
      for (int i = 0; i < m_owned_devices.Count; i++)
        ((CSiennaSerial)m_owned_devices[i]).Update(updateState);
    }

    /// <summary>
    /// A master stands alone. A channel returns every child of its master, itself included, so its
    /// owner must be a CSiennaSerial.
    /// </summary>
    public override ArrayList GetSiblingDevices()
    {
      ArrayList siblingList = new ArrayList();

      if (this.m_masterDev)
      {
        siblingList.Add(this);
      }
      else
      {
        CSiennaSerial owner = (CSiennaSerial)m_owner;
        siblingList.AddRange(owner.m_owned_devices);
      }

      return siblingList;
    }

    public override String GetDeviceStatus()
    {
      String statusString;

      if (!m_online)
      {
        statusString = ResourceHelper.GetString("c_device_offline");
      }
      else
      {
        statusString = ResourceHelper.GetString("c_device_online");
        if (!m_configured)
        {
          statusString += " / " + ResourceHelper.GetString("c_dev_uncfg");
        }
        else
        {
          statusString += " / " + ResourceHelper.GetString("c_dev_cfg");
        }
      }

      return statusString;
    }

    public override String GetHwType()
    {
      return (m_owner.m_device_name);
    }

    #region owned functions

    public override CSiennaDevice GetOwner()
    {
      return m_owner;
    }

    /// <summary>
    /// The master uses 66 online and 67 offline; a channel uses 68 and 69.
    /// </summary>
    public void SetImageId()
    {
      if (m_masterDev)
        m_image_id = m_online ? 66 : 67;
      else
        m_image_id = m_online ? 68 : 69;
    }

    /// <summary>
    /// Returns one group/element pair per child, in m_owned_devices order. No children gives an
    /// empty list.
    /// </summary>
    public override ArrayList GetChannelAddr()
    {
      Int32 index;
      CSiennaSerial deviceSer;
      channel_addr temp;
      temp = new channel_addr();
      ArrayList chAddrList = new ArrayList();
      ArrayList owned_devices = m_owned_devices;
      Int32 count = owned_devices.Count;

      for (index = 0; index < count; index++)
      {
        deviceSer = (CSiennaSerial)owned_devices[index];
        temp.addr_g = deviceSer.m_group_addr;
        temp.addr_e = deviceSer.m_element_addr;
        chAddrList.Add(temp);
      }
      return chAddrList;
    }

    /// <summary>
    /// Works like GetChannelAddr and also carries each child's state as its event id.
    /// </summary>
    public override ArrayList GetChannelData()
    {
      Int32 index;
      CSiennaSerial deviceSer;
      channel_data temp;
      temp = new channel_data();
      ArrayList chAddrList = new ArrayList();
      ArrayList owned_devices = m_owned_devices;
      Int32 count = owned_devices.Count;

      for (index = 0; index < count; index++)
      {
        deviceSer = (CSiennaSerial)owned_devices[index];
        temp.addr_g = deviceSer.m_group_addr;
        temp.addr_e = deviceSer.m_element_addr;
        temp.event_id = deviceSer.m_device_state;
        chAddrList.Add(temp);
      }
      return chAddrList;
    }


    /// <summary>
    /// Only appends to m_channels, with no check for duplicate addresses. The matching children
    /// appear once UpdateChannels runs.
    /// </summary>
    public void SetChannelData(byte gAddr, byte eAddr, byte eventId)
    {
      channel_data temp;
      temp = new channel_data();
      temp.addr_g = gAddr;
      temp.addr_e = eAddr;
      temp.event_id = eventId;
      m_channels.Add(temp);
    }

    /// <summary>
    /// Rebuilds the children from scratch. With three stored channels it creates instances 1, 2 and
    /// 3 in the same order, each taking its addresses and event from its entry. With no stored
    /// channels the child list is left empty.
    /// </summary>
    public void UpdateChannels()
    {
      CSiennaSerial deviceSer;
      m_owned_devices.Clear();
      Int32 index = 0;

      if (0 < m_channels.Count)
      {
        do
        {
          Int32 instance_id;
          channel_data channel = (channel_data)m_channels[index];
          instance_id = index + 1;
          // this is passed as owner, so the new child's Init copies nid, versions and status from
          // the master.
          deviceSer = new CSiennaSerial(this, instance_id);
          deviceSer.m_group_addr = channel.addr_g;
          deviceSer.m_element_addr = channel.addr_e;
          deviceSer.m_device_state = channel.event_id;
          deviceSer.m_channelSet = true;
          deviceSer.m_masterDev = false;
          deviceSer.m_label = ResourceHelper.GetString("c_SERIAL_channel_txt");
          m_owned_devices.Add(deviceSer);
          index = instance_id;
        }
        while (index < m_channels.Count);
      }
    }

    /// <summary>
    /// Searches the owner's children for the one with this instance's group and element address and
    /// returns the last match. With no match it returns 0, the same as a match at the first
    /// position.
    /// </summary>
    public Int32 GetChannelIndex()
    {
      Int32 index;
      Int32 foundIndex = 0;
      ArrayList owner = m_owner.m_owned_devices;
      for (index = 0; index < owner.Count; index++)
      {
        CSiennaSerial deviceSer = (CSiennaSerial)owner[index];
        if ((deviceSer.m_group_addr == m_group_addr) && (deviceSer.m_element_addr == m_element_addr))
        {
          foundIndex = index;
        }
      }
      return foundIndex;
    }

    /// <summary>
    /// Clears only the stored channel definitions. Existing children stay until UpdateChannels
    /// rebuilds them.
    /// </summary>
    public override void ClearChannelList()
    {
      m_channels.Clear();
    }

    #endregion


    /// <summary>
    /// Collects each distinct child group address once and sorts ascending. For example, children
    /// in groups 5, 3 and 5 give 3, 5.
    /// </summary>
    public ArrayList GetChannelGrpList()
    {
      Int32 index;
      Int32 groupId;
      Int32 count;
      ArrayList owner;
      ArrayList grpList = new ArrayList();
      owner = m_owned_devices;
      count = owner.Count;
      for (index = 0; index < count; index++)
      {
        groupId = ((CSiennaSerial)owner[index]).m_group_addr;

        if (!grpList.Contains(groupId))
          grpList.Add(groupId);
      }
      grpList.Sort();
      return grpList;
    }

    #endregion


    #region private functions

    /// <summary>
    /// Copies the owner's fields and resets the updating, channel-count and channel-set markers.
    /// The label is taken from the name SetDeviceName has just computed, so that call must come
    /// first.
    /// </summary>
    private void Init()
    {
      m_nid = m_owner.m_nid;
      m_domain_id_low = m_owner.m_domain_id_low;
      CSiennaDevice device = m_owner;
      m_nv_selector_hi = device.m_nv_selector_hi;
      m_nv_selector_lo = device.m_nv_selector_lo;
      m_group_addr = device.m_group_addr;
      m_element_addr = (byte)(m_instance_id + device.m_element_addr - 1);
      m_hw_ver = device.m_hw_ver;
      m_sw_ver = device.m_sw_ver;
      m_sw_switch = device.m_sw_switch;
      m_sw_type = device.m_sw_type;
      m_base_type = device.m_base_type;
      m_online = device.m_online;
      m_configured = device.m_configured;
      m_domainIsActive = device.m_domainIsActive;
      m_group_count = device.m_group_count;
      m_channel_index = device.m_channel_index;
      m_parent = device.m_parent;

      m_has_sibling = false;
      m_updating = false;
      m_numSetChannels = 0;
      m_channelSet = false;

      SetImageId();
      SetDeviceName();
      m_label = m_device_name;
      SetConfigure();
      SetDomainGenerate();
    }

    /// <summary>
    /// Creates 64 placeholder children with instance ids 0 to 63, marked as having siblings and not
    /// channel-set. Instance 0 puts the first child's element address one below this device's.
    /// </summary>
    private void InitChannels()
    {
      CSiennaSerial deviceSer;
      int index = 0;
      do
      {
        deviceSer = new CSiennaSerial(this, index);
        deviceSer.m_has_sibling = true;
        deviceSer.m_masterDev = false;
        deviceSer.m_channelSet = false;
        m_owned_devices.Add(deviceSer);
        index = index + 1;
      }
      while (index < 64);
    }

    private void SetDeviceName()
    {
      // Base type 35 selects the USB name; every other base type gets the serial name.
      if (m_base_type == 35)
      {
        m_device_name = ResourceHelper.GetString("c_USB_label");
      }
      else
      {
        m_device_name = ResourceHelper.GetString("c_SERIAL_label");
      }
    }

    /// <summary>
    /// Reset is offered only to the master, even when configuration is allowed. In a configured,
    /// active domain, a raw m_sw_ver above 1 offers neither learn mode nor channel reset. At 1 or
    /// below, the master gets learn mode and a channel gets channel reset.
    /// </summary>
    private void SetConfigure()
    {
      if (this.m_online)
      {
        Boolean domainIsActive = this.m_domainIsActive;
        if ((!domainIsActive) && this.m_configured)
        {
          m_config_allowed = false;
          m_reset_allowed = false;
        }
        else
        {
          m_config_allowed = true;
          m_reset_allowed = m_masterDev;
        }
        if (domainIsActive && this.m_configured)
        {
          if (this.m_sw_ver > 1)
          {
            this.m_learn_mode_allowed = false;
            this.m_reset_channel_allowed = false;
          }
          else
          {
            if (this.m_masterDev)
            {
              m_learn_mode_allowed = true;
              m_reset_channel_allowed = false;
            }
            else
            {
              m_learn_mode_allowed = false;
              m_reset_channel_allowed = true;
            }
          }
        }
        else
        {
          m_learn_mode_allowed = false;
          m_reset_channel_allowed = false;
        }
      }
      else
      {
        m_config_allowed = false;
        m_reset_allowed = false;
        m_learn_mode_allowed = false;
        m_reset_channel_allowed = false;
      }

      // Refresh ignores m_online and is refused only for a configured device in an inactive
      // domain.
      if ((!m_domainIsActive) && m_configured)
        m_refresh_allowed = false;
      else
        m_refresh_allowed = true;
    }

    private void SetChannelReset()
    {
    }

    /// <summary>
    /// Only an online master with a decoded software version of 4 or more may generate a domain.
    /// The extend-configuration text is offered when the device is already configured, otherwise
    /// the new-configuration text.
    /// </summary>
    private void SetDomainGenerate()
    {
      if ((SiennaDeviceUtils.GetSwVer(m_sw_ver) >= 4) && (this.m_online) && (this.m_masterDev))
      {
        m_domain_generate_allowed = true;
        if (this.m_configured)
        {
          m_domain_generate_text = ResourceHelper.GetString("c_extend_cfg_txt");
        }
        else
        {
          m_domain_generate_text = ResourceHelper.GetString("c_new_cfg_txt");
        }
      }
      else
      {
        m_domain_generate_allowed = false;
      }
    }

    #endregion
  }
}
