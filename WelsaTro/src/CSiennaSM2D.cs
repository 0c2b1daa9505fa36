/*
 * Represents a sensor channel of a parent CSiennaDevice and copies the parent's addressing,
 * versions, status and raw state on construction and on each Update. Unlike the actuator types, it
 * keeps the parent's state as is with no mapping to a set state. From m_online, m_configured and
 * m_domainIsActive it derives the image id and the switching, send, configure, reset, refresh and
 * address-change flags. Init also fixes the switch setting, label, group count and sibling marker,
 * which Update leaves alone.
 */
using System;
using System.Collections;
using System.Text;

namespace WelsaTro
{
  public class CSiennaSM2D : CSiennaSensor
  {
    /// <summary>
    /// Parent device that every synced field is read from.
    /// </summary>
    private CSiennaDevice m_owner;

    public CSiennaDevice owner
    {
      get { return m_owner; }
    }

    #region public functions

    /// <summary>
    /// Stores the instance id before Init, which needs it to compute the element address.
    /// </summary>
    public CSiennaSM2D(CSiennaDevice owner, Int32 instance_id)
    {
      m_instance_id = instance_id;
      m_owner = owner;
      Init();
    }

    /// <summary>
    /// Always re-reads the state, whatever updateState says. m_sw_switch, m_group_count,
    /// m_has_sibling and m_label keep their Init values.
    /// </summary>
    public override void Update(Boolean updateState)
    {
      m_nid = m_owner.m_nid;
      m_domain_id_low = m_owner.m_domain_id_low;
      CSiennaDevice device = m_owner;
      m_nv_selector_hi = device.m_nv_selector_hi;
      m_nv_selector_lo = device.m_nv_selector_lo;
      m_group_addr = device.m_group_addr;
      // Parent element 10 with instance 3 gives 12. The byte cast wraps sums above 255.
      m_element_addr = (byte)(m_instance_id + device.m_element_addr - 1);
      m_hw_ver = device.m_hw_ver;
      m_sw_ver = device.m_sw_ver;
      m_sw_type = device.m_sw_type;
      m_base_type = device.m_base_type;
      m_online = device.m_online;
      m_configured = device.m_configured;
      m_domainIsActive = device.m_domainIsActive;
      m_parent = device.m_parent;
      m_channel_index = device.m_channel_index;
      m_device_state = device.m_device_state;

      m_streetLighting = true;

      // Dimming is flagged as allowed for this type unconditionally, even while offline.
      m_dim_allowed = true;
      SetImageId();
      m_device_name = ResourceHelper.GetString("c_SM2D_label");
      SetControl();
      SetConfigure();
      SetAddressChange();
      this.m_domainGenerate_allowed = false;
    }
    /// <summary>
    /// The sibling list always contains this instance alone.
    /// </summary>
    public override ArrayList GetSiblingDevices()
    {
      ArrayList siblingList = new ArrayList();
      siblingList.Add(this);
      return siblingList;
    }

    /// <summary>
    /// Reports offline, online with the unconfigured text, or online with the configured text; the
    /// state value does not enter into it.
    /// </summary>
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

    /// <summary>
    /// Returns the parent's name, not this sensor's label.
    /// </summary>
    public override String GetHwType()
    {
      return (m_owner.m_device_name);
    }

    #region owned functions

    public override CSiennaDevice GetOwner()
    {
      return m_owner;
    }

    #endregion

    #endregion


    #region private functions

    /// <summary>
    /// Only the online status decides the image: 31 offline, and 30 online whether configured or
    /// not.
    /// </summary>
    public void SetImageId()
    {
      if (!m_online)
      {
        m_image_id = 31;
      }
      else if (m_configured)
      {
        m_image_id = 30;
      }
      else
        m_image_id = 30;
    }



    /// <summary>
    /// Copies the parent fields, the switch setting and the group count, then computes the image
    /// and flags. These steps read m_online and m_configured, so they must come after the copy.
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
      m_parent = device.m_parent;
      m_group_count = device.m_group_count;
      m_channel_index = device.m_channel_index;

      m_has_sibling = false;
      m_device_state = device.m_device_state;

      m_streetLighting = true;

      m_dim_allowed = true;
      SetImageId();
      m_device_name = ResourceHelper.GetString("c_SM2D_label");
      m_label = ResourceHelper.GetString("c_SM2D_label");
      SetControl();
      SetConfigure();
      SetAddressChange();
      this.m_domainGenerate_allowed = false;
    }

    private void SetDeviceName()
    {
      m_device_name = ResourceHelper.GetString("c_SM2D_label");
    }

    private void SetDeviceLabel()
    {
      m_label = ResourceHelper.GetString("c_SM2D_label");
    }
    
    /// <summary>
    /// Sending commands needs the device online, in an active domain and configured. Configure and
    /// reset follow the rule shared with the actuators. Refresh ignores m_online and is refused
    /// only for a configured device in an inactive domain.
    /// </summary>
    private void SetConfigure()
    {
      if (m_online)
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
          m_reset_allowed = true;
        }
      
        if (domainIsActive && m_configured)
        {
          m_sendCmd_allowed = true;
        }
        else
        {
          m_sendCmd_allowed = false;
        }
      }
      else
      {
        m_config_allowed = false;
        m_reset_allowed = false;
        m_sendCmd_allowed = false;
      }

      if ((!m_domainIsActive) && m_configured)
        m_refresh_allowed = false;
      else
        m_refresh_allowed = true;
    }

    /// <summary>
    /// Offline never allows an address change, and online and configured always does. Online and
    /// unconfigured needs a decoded software version of 9 or more.
    /// </summary>
    private void SetAddressChange()
    {
      Int32 swVer = SiennaDeviceUtils.GetSwVer(m_sw_ver);
      if (m_online)
      {
        m_addrChange_allowed = true;
        if (!m_configured)
        {
          if (swVer >= 9)
          {
            m_addrChange_allowed = true;
          }
          else
          {
            m_addrChange_allowed = false;
          }
        }
      }
      else
      {
        m_addrChange_allowed = false;
      }
    }

    /// <summary>
    /// Switching is offered only when the device is online, configured and in an active domain, all
    /// three.
    /// </summary>
    private void SetControl()
    {
      if (m_online && m_configured && m_domainIsActive)
      {
        m_switching_allowed = true;
      }
      else
      {
        m_switching_allowed = false;
      }
    }

    private void SetDomainGenerate()
    {
      this.m_domainGenerate_allowed = false;
    }
    
    #endregion
  }
}
