using System;

namespace WelsaTro.Helpers
{
    // SMN switch modes (sw_switch) with sw_type relay / marked
    public enum marked
    {
        M_dimming = 0,
        M_500w = 3
    }

    /// <summary>
    /// With marked.M_dimming, these values double as SMN sw_switch positions. GetSWSwitchValue
    /// sends 1, 0, 2, and the mode checks in SiennaDeviceUtils compare against them.
    /// </summary>
    public enum singel_mode
    {
        dimming = 1,
        rgb_230_marked = 2
    }

    // SMN module types (sw_type)
    public enum sw_type
    {
        SW_TYPE_RELAY = 0,
        SW_TYPE_MARKED = 1,
        SW_TYPE_230 = 2,
        SW_TYPE_1_10_VOLT = 3
    }
}

namespace WelsaTro
{
    // switching configurations of the SM1LT (sw_switch)
    public static class SM1LT_SW_SWITCHING_CONFIGS
    {
        public const byte SM1LT_CONST_SWITCH = 0;
        public const byte SM1LT_UNMARKED_ROCKER = 1;
        public const byte SM1LT_CONST_REVERSE_SWITCH = 2;
        public const byte SM1LT_MARKED_ROCKER = 3;
    }

    // rocker commands
    public static class SiennaRocker
    {
        public const byte Push_On_A = 1;
        public const byte Push_Off_B = 2;
    }
}
