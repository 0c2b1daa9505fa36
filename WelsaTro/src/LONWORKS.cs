using System;

namespace LONWORKS
{
    // switch positions of the sensor modules (sw_switch)
    public enum SwitchType
    {
        UNMARKED_SWITCH = 0,
        ROCKER_SWITCH = 1,
        UPPER_REVERSE_SWITCH = 2,
        /// <summary>
        /// MarkedSwitch tests this value 3 and ReverseSwitch tests UPPER_REVERSE_SWITCH, so
        /// renumbering changes both checks.
        /// </summary>
        BOTTOM_REVERSE_SWITCH = 3
    }

    // handset types of the SMN sensor channels (sw_type)
    public enum HandsetType
    {
        HANDSET_TYPE_GLASS = 0,
        HANDSET_TYPE_SEAMLESS = 1
    }

    // SM1 sensor variants (sw_type)
    public enum DeviceType
    {
        SM1_LOW_TX_VISIBLE_LIGHT = 4,
        ROCKER_SWITCH_RU = 5,
        ROCKER_SWITCH_RD = 6
    }

    // module base types (device_type / base_type)
    public enum BaseType
    {
        SIENNA_SM1_DEVICE = 3
    }
}
