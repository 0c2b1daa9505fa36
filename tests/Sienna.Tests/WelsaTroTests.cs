/*
 * Exercises the WelsaTro device library the way the program uses it. Raw builds an online,
 * configured raw module in domain 12 / 3 / 171 under a fresh CLonDevice. PopulateDeviceArray turns
 * a list of these into logical device objects. The tests then send commands and read back states,
 * images and button commands. Cmd looks command bytes up by name, so no command value is
 * hard-coded.
 */
using System;
using System.Collections;
using WelsaTro;
using Xunit;

// The device library as the program uses it: raw polled modules -> logical devices -> commands and states.
public class WelsaTroTests
{
    static CSiennaDevice Raw(byte baseType, byte swType, byte swVer, byte swSwitch, byte group, byte element)
    {
        CLonDevice lon = new CLonDevice();
        CSiennaDevice raw = new CSiennaDevice();
        raw.parent = lon;
        lon.ownedDevices.Add(raw);
        raw.domain_id_low = 12; raw.nv_selector_hi = 3; raw.nv_selector_lo = 171;
        raw.group_addr = group; raw.element_addr = element;
        raw.base_type = baseType; raw.sw_type = swType; raw.sw_ver = swVer; raw.sw_switch = swSwitch;
        raw.online = true; raw.configured = true;
        return raw;
    }

    static byte Cmd(string name) { return (byte)SiennaDeviceUtils.GetCmdValue(name); }

    [Fact]
    public void PopulateDeviceArrayCreatesTheLogicalDevicesOfEachFamilyOnce()
    {
        ArrayList raws = new ArrayList {
            Raw(64, 0, 113, 0, 1, 1),   // switch actuator
            Raw(70, 1, 129, 1, 2, 1),   // dimmer AMDRU
            Raw(72, 2, 129, 1, 3, 1),   // shutter AM2POSN
            Raw(3, 0, 114, 1, 1, 0),    // push-button sensor
            Raw(96, 0, 114, 1, 2, 2),   // combined sensor-actuator SAM1
            Raw(32, 0, 113, 0, 5, 0) }; // RF gateway

        // The logical devices come back in the same order as the raw modules.
        ArrayList devices = SiennaDeviceUtils.PopulateDeviceArray(raws);

        Assert.Equal(new[] { "CSiennaAM1", "CSiennaAMDRU", "CSiennaAM2POSN", "CSiennaSM1", "CSiennaSAM1", "CSiennaRF" },
            Array.ConvertAll(devices.ToArray(), d => d.GetType().Name));
        CSiennaDevice combined = (CSiennaDevice)devices[4];
        // The combined device reports the raw SAM1 module itself as its owner and holds an
        // actuator part and a sensor part.
        Assert.Same(raws[4], combined.GetOwner());
        Assert.Equal(new[] { "CSiennaAM1", "CSiennaSM1L" },
            Array.ConvertAll(combined.ownedDevices.ToArray(), d => d.GetType().Name));
        // A second pass over the same raws yields nothing, so each module's logical devices are
        // created only once.
        Assert.Empty(SiennaDeviceUtils.PopulateDeviceArray(raws));
    }

    [Fact]
    public void ActuatorStateAndImageFollowTheCommands()
    {
        CSiennaActuator actuator = (CSiennaActuator)SiennaDeviceUtils.PopulateDeviceArray(new ArrayList { Raw(64, 0, 113, 0, 1, 1) })[0];
        // ON gives state 1 with image 5, and SWITCH then turns it back to state 0 with image 6.
        actuator.UpdateState(Cmd("ON"));
        Assert.Equal(1, actuator.device_state);
        Assert.Equal(5, actuator.image_id);
        actuator.UpdateState(Cmd("SWITCH"));
        Assert.Equal(0, actuator.device_state);
        Assert.Equal(6, actuator.image_id);

        CSiennaActuator shutter = (CSiennaActuator)SiennaDeviceUtils.PopulateDeviceArray(new ArrayList { Raw(72, 0, 129, 1, 3, 1) })[0];
        shutter.UpdateState(Cmd("GO_DOWN"));
        Assert.Equal(SiennaDeviceUtils.GetActuatorStateValue("AM2_GO_DOWN"), shutter.device_state);
        Assert.Equal(12, shutter.image_id);
        // A stop status moves the shutter's image to 13.
        shutter.UpdateState(Cmd("STATUS_stop"));
        Assert.Equal(13, shutter.image_id);
    }

    [Fact]
    public void SensorButtonsMapToCommandsBySwitchPosition()
    {
        // With sw_switch 3, position 0 maps to ON and position 1 to OFF, while a false first
        // argument gives 0.
        CSiennaSensor marked = (CSiennaSensor)SiennaDeviceUtils.PopulateDeviceArray(new ArrayList { Raw(1, 0, 114, 3, 1, 0) })[0];
        Assert.Equal(Cmd("ON"), marked.GetCommand(true, 0));
        Assert.Equal(Cmd("OFF"), marked.GetCommand(true, 1));
        Assert.Equal(0, marked.GetCommand(false, 1));

        // With sw_switch 0, position 0 maps to SWITCH instead.
        CSiennaSensor unmarked = (CSiennaSensor)SiennaDeviceUtils.PopulateDeviceArray(new ArrayList { Raw(1, 0, 114, 0, 1, 0) })[0];
        Assert.Equal(Cmd("SWITCH"), unmarked.GetCommand(true, 0));
    }
}
