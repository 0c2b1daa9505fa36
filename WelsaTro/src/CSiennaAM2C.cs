/*
 * Represents one actuator channel of a parent CSiennaDevice and copies the parent's addressing,
 * version and status fields into the inherited CSiennaActuator fields. The constructor runs Init
 * once. Update later repeats most of that copy, then rebuilds the image id and the allowed-action
 * flags, so it has to be called again after the parent changes. The on/off state, a dimmer value
 * scaled from 0..63 to 0..100 and a current reading come from the parent's m_device_state,
 * m_device_state2 and m_device_state1. Every flag setter reads m_online, m_configured and
 * m_domainIsActive, so each one runs only after those fields are copied.
 */
using System;
using System.Collections;
using System.Text;

namespace WelsaTro
{
  public class CSiennaAM2C : CSiennaActuator
  {
    /// <summary>
    /// Parent device that every synced field is read from. It is fixed at construction and exposed
    /// read-only.
    /// </summary>
    private CSiennaDevice m_owner;
    /// <summary>
    /// Filled from the parent's m_device_state1 on every Init and every Update.
    /// </summary>
    private UInt16 m_current;
    private Boolean m_current_alarm;
    private byte m_current_level;
    /// <summary>
    /// Set to 0 when the state is 0. Otherwise it is the parent's m_device_state2 rescaled so that
    /// 63 becomes 100.
    /// </summary>
    private Int32 m_brightness;

    #region property functions

    public CSiennaDevice owner
    {
      get { return m_owner; }
    }

    public UInt16 current
    {
      get { return m_current; }
      set { m_current = value; }
    }

    public Boolean current_alarm
    {
      get { return m_current_alarm; }
      set { m_current_alarm = value; }
    }

    public byte current_level
    {
      get { return m_current_level; }
      set { m_current_level = value; }
    }

    public Int32 brightness
    {
      get { return m_brightness; }
      set { m_brightness = value; }
    }
   
    #endregion


    #region public functions

    /// <summary>
    /// instance_id must be stored before Init because Init derives m_element_addr from it. owner
    /// must be non-null because Init dereferences it at once.
    /// </summary>
    public CSiennaAM2C(CSiennaDevice owner, Int32 instance_id)
    {
      m_instance_id = instance_id;
      m_owner = owner;
      Init();
    }

    /// <summary>
    /// Re-copies the parent's fields but, unlike Init, leaves m_group_count, m_has_sibling and
    /// m_label alone. When updateState is false, state and brightness keep their last values, for
    /// example those set by UpdateState, but the current reading is still refreshed.
    /// </summary>
    public override void Update(Boolean updateState)
    {
      m_nid = m_owner.m_nid;
      m_domain_id_low = m_owner.m_domain_id_low;
      CSiennaDevice device = m_owner;
      m_nv_selector_hi = device.m_nv_selector_hi;
      m_nv_selector_lo = device.m_nv_selector_lo;
      m_group_addr = device.m_group_addr;
      // Channels are numbered from 1 at the parent's element address, so parent 10 with instance 2
      // gives 11. In the default unchecked context the byte cast keeps only the low eight bits, so
      // parent 255 with instance 2 wraps to 0.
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

      m_streetLighting = true;

      if (updateState)
        SetDeviceState();

      // SetImageId and the flag setters below read m_online, m_configured, m_domainIsActive and
      // m_device_state, so they must follow the copy and SetDeviceState.
      SetSwitch();
      SetImageId();
      SetCurrentValue();
      m_device_name = ResourceHelper.GetString("c_AM2C_label");
      SetControl();
      SetConfigure();
      SetAddressChange();
      SetSwitchControl();
      this.m_domainGenerate_allowed = false;
    }

    /// <summary>
    /// This type reports no siblings, so the list holds only this instance.
    /// </summary>
    public override ArrayList GetSiblingDevices()
    {
      ArrayList siblingList = new ArrayList();
      siblingList.Add(this);
      return siblingList;
    }

    /// <summary>
    /// Offline wins over everything else. An online but unconfigured device appends the
    /// unconfigured text. A configured one maps states 0 to 3 to the off, on, dimmed and alarm
    /// texts, and any other state falls back to the off text.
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
          switch (m_device_state)
          {
            case 0:
              statusString += " / " + ResourceHelper.GetString("c_actor_off");
              break;
            case 1:
              statusString += " / " + ResourceHelper.GetString("c_actor_on");
              break;
            case 2:
              statusString += " / " + ResourceHelper.GetString("c_actor_dimmed");
              break;
            case 3:
              statusString += " / " + ResourceHelper.GetString("c_actor_alarm");
              break;
            default:
              statusString += " / " + ResourceHelper.GetString("c_actor_off");
              break;
          }
        }
      }

      return statusString;
    }

    /// <summary>
    /// Returns the parent's name, not this channel's label.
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

    /// <summary>
    /// Converts a received command byte into a state with the inherited GetSwitchState and
    /// refreshes the image. m_set_state, brightness and the allowed-action flags are not recomputed
    /// here.
    /// </summary>
    public override void UpdateState(byte cmnd)
    {
      m_device_state = GetSwitchState(cmnd);
      SetImageId();
    }

    /// <summary>
    /// Starts from the inherited on/off image for 23. Only while online does state 2 replace it
    /// with 74 and state 3 with 75; offline devices keep the base image.
    /// </summary>
    public void SetImageId()
    {
      m_image_id = GetOnOffImageId(23);
      if (m_online && m_device_state == 2)
        m_image_id = 74;
      else if (m_online && m_device_state == 3)
        m_image_id = 75;
    }

    #endregion

    /// <summary>
    /// Rescales a 0..63 dimmer setting to 0..100 and rounds the result. For example, 32 gives 3200
    /// / 63.0 = 50.79, which is stored as 51. Unlike SetDeviceState, this does not zero the value
    /// for state 0.
    /// </summary>
    public void SetBrightness(int dimmerSetting)
    {
      m_brightness = Convert.ToInt32(Math.Round((double)(dimmerSetting * 100 / 63.0)));  
    }
    #endregion

    #region private functions

    /// <summary>
    /// Unlike Update, this also sets m_group_count, m_has_sibling and m_label, and it always reads
    /// the state from the parent.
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
      m_sw_type = device.m_sw_type;
      m_base_type = device.m_base_type;
      m_online = device.m_online;
      m_domainIsActive = device.m_domainIsActive;
      m_configured = device.m_configured;
      m_parent = device.m_parent;

      m_has_sibling = false;
      m_group_count = device.m_group_count;
      m_channel_index = device.m_channel_index;

      m_streetLighting = true;

      // State must be read before SetImageId, which branches on m_device_state.
      SetDeviceState();
      SetCurrentValue();
      SetSwitch();

      SetImageId();
      m_device_name = ResourceHelper.GetString("c_AM2C_label");
      m_label = ResourceHelper.GetString("c_AM2C_label");
      SetControl();
      SetConfigure();
      SetAddressChange();
      SetSwitchControl();
      this.m_domainGenerate_allowed = false;
    }

    private void SetDeviceName()
    {
      m_device_name = ResourceHelper.GetString("c_AM2C_label");
    }

    private void SetDeviceLabel()
    {
      m_label = ResourceHelper.GetString("c_AM2C_label");
    }

    /// <summary>
    /// State 3, which GetDeviceStatus shows as alarm, is kept in m_device_state but mapped to 1 in
    /// m_set_state. Every other value passes through unchanged.
    /// </summary>
    private void SetDeviceState()
    {
      byte owner;
      owner = m_owner.m_device_state;
      m_device_state = owner;
      if (owner == 3)
      {
        m_set_state = 1;
      }
      else
      {
        m_set_state = owner;
      }
      byte device_state2 = m_owner.m_device_state2;
      m_device_state2 = device_state2;
      // Uses the same 0..63 to 0..100 scaling as SetBrightness, so 63 gives exactly 100.
      m_brightness = Convert.ToInt32(Math.Round((double)(device_state2 * 100 / 63.0)));
      // An off state forces brightness to 0 whatever dimmer value the parent holds.
      if (m_device_state == 0)
      {
        m_brightness = 0;
      }
    }
    
    /// <summary>
    /// Up, down, stop and m_dim_allowed are never offered. On, off, send and dim-value setting need
    /// all three conditions: online, configured and an active domain.
    /// </summary>
    private void SetControl()
    {
      m_up_allowed = false;
      m_down_allowed = false;
      m_stop_allowed = false;

      m_dim_allowed = false;
      if (m_online && m_configured && m_domainIsActive)
      {
        m_control_allowed = true;
        m_on_allowed = true;
        m_off_allowed = true;
        m_sendCmd_allowed = true;
        m_dimValueSet_allowed = true;
      }
      else
      {
        m_control_allowed = false;
        m_on_allowed = false;
        m_off_allowed = false;
        m_sendCmd_allowed = false;
        m_dimValueSet_allowed = false;
      }
    }
    
    /// <summary>
    /// Configuration and reset are offered while online, except when the device is configured into
    /// an inactive domain. Refresh follows the same rule but ignores m_online, so an offline
    /// unconfigured device still allows refresh.
    /// </summary>
    private void SetConfigure()
    {
      m_timerControl_allowed = false;
      if (m_online)
      {
        if ((!m_domainIsActive) && m_configured)
        {
          m_config_allowed = false;
          m_reset_allowed = false;
        }
        else
        {
          m_config_allowed = true;
          m_reset_allowed = true;
        }
      }
      else
      {
        m_config_allowed = false;
        m_reset_allowed = false;
      }
      
      if ((!m_domainIsActive) && m_configured )
        m_refresh_allowed = false;
      else
        m_refresh_allowed = true;
    }

    /// <summary>
    /// Offline never allows an address change, and online and configured always does. Online and
    /// unconfigured needs a decoded software version of 9 or more, so version 8 is refused.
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

    private void SetDomainGenerate()
    {
      this.m_domainGenerate_allowed = false;
    }
    
    /// <summary>
    /// Switch position, ballast type and current level changes are never offered for this type.
    /// </summary>
    private void SetSwitchControl()
    {
      m_swPosChange_allowed = false;
      m_change_ballast_type_allowed = false;
      m_set_current_level_allowed = false;
    }
    
    private void SetSwitch()
    {
      m_sw_switch = m_owner.m_sw_switch;
    }
    
    /// <summary>
    /// Reads the parent's m_device_state1 once and stores it in two places: as the byte state,
    /// where the cast keeps only the low eight bits, and as the 16-bit current reading.
    /// </summary>
    private void SetCurrentValue()
    {
      int device_state1 = m_owner.m_device_state1;
      m_device_state1 = (byte)device_state1;
      m_current = (UInt16)device_state1;
    }
    
    #endregion
  }
}
