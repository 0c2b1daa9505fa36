/*
 * Maps a Sienna module's identity (base type, sw type, sw version) to its device class and to the
 * numeric type code saved in project files. It also builds the logical devices of raw modules and
 * provides command names, fixed addresses, value scaling and decoders of switch-position values.
 * PopulateDeviceArray looks up each raw device's row in s_types and creates the row's class by
 * reflection into the raw device's ownedDevices. The project-file overload first copies a
 * gateway's group address onto its raw device, then creates the devices, then restores gateway
 * channels and labels and positions from the read list. Nearly all other members are stateless
 * lookups on fixed values.
 */
using System;
using System.Collections;
using LONWORKS;

namespace WelsaTro
{
    /// <summary>
    /// Device type table, command codes, switch positions and value conversions of the Sienna modules.
    /// </summary>
    public static class SiennaDeviceUtils
    {
        // one row of the device type table
        private sealed class SiennaType
        {
            /// <summary>
            /// code is the value GetDeviceType reports. Several rows share a code (19 for both
            /// serial rows, 22, 31, 34), so a code does not identify a single row.
            /// </summary>
            public readonly int baseType, swType, swVer, instances, groups, channels, code;
            public readonly Type type;

            public SiennaType(int baseType, int swType, int swVer, Type type, int instances, int groups, int channels, int code)
            {
                this.baseType = baseType;
                this.swType = swType;
                this.swVer = swVer;
                this.type = type;
                this.instances = instances;
                this.groups = groups;
                this.channels = channels;
                this.code = code;
            }
        }

        // base_type, sw_type (-1 = any), lowest major sw version, class, instances, group count, gateway channels,
        // devType code (saved in the project file). The first matching row wins.
        // Fixed by the code: 99/3 SAM2L (saved as AM1 67/2 + SM1 3/5), 70/3 AMD10V (saved as 68/2),
        // 67/3 AM2LC (saved as AM2L 65/1), 69 AMX2, 35 USB gateway, dimmer base with sw ver >= 8 is an AMD.
        private static readonly SiennaType[] s_types =
        {
            new SiennaType( 1, -1, 0, typeof(CSiennaSM1L),     1, 0,  0,  1),
            new SiennaType( 2, -1, 0, typeof(CSiennaSM1LT),    1, 0,  0,  2),
            new SiennaType( 3, -1, 0, typeof(CSiennaSM1),      1, 0,  0,  3),
            new SiennaType( 4, -1, 0, typeof(CSiennaSM1X),     1, 0,  0,  4),
            new SiennaType( 5, -1, 0, typeof(CSiennaSM1B),     1, 0,  0,  5),
            new SiennaType( 6, -1, 0, typeof(CSiennaSM1LR),    1, 0,  0,  6),
            new SiennaType( 7, -1, 0, typeof(CSiennaSM2),      1, 0,  0,  7),
            new SiennaType( 8, -1, 0, typeof(CSiennaSM23),     1, 0,  0,  8),
            new SiennaType( 9, -1, 0, typeof(CSiennaSM2G),     1, 2,  0,  9),
            new SiennaType(10, -1, 0, typeof(CSiennaSM3),      1, 0,  0, 10),
            new SiennaType(11, -1, 0, typeof(CSiennaSM3G),     1, 2,  0, 11),
            new SiennaType(12, -1, 0, typeof(CSiennaSM2D),     1, 0,  0, 12),
            new SiennaType(13, -1, 0, typeof(CSiennaSMTMP),    1, 0,  0, 13),
            new SiennaType(14, -1, 0, typeof(CSiennaSMTMPN),   1, 0,  0, 14),
            new SiennaType(15, -1, 0, typeof(CSiennaPT1000),   1, 0,  0, 15),
            new SiennaType(16, -1, 0, typeof(CSiennaRPT),      1, 0,  0, 16),
            new SiennaType(32, -1, 0, typeof(CSiennaRF),       1, 0, 32, 17),
            new SiennaType(33, -1, 0, typeof(CSiennaRFE),      1, 0,  0, 18),
            new SiennaType(34, -1, 0, typeof(CSiennaSerial),   1, 0, 64, 19),
            new SiennaType(35, -1, 0, typeof(CSiennaSerial),   1, 0,  0, 19),
            new SiennaType(36, -1, 0, typeof(CSiennaSMN),      1, 0,  8, 20),
            new SiennaType(37, -1, 0, typeof(CSiennaRFT),      1, 0,  0, 21),
            new SiennaType(64, -1, 0, typeof(CSiennaAM1),      1, 0,  0, 22),
            new SiennaType(65, -1, 0, typeof(CSiennaAM2L),     1, 0,  0, 23),
            new SiennaType(66, -1, 0, typeof(CSiennaAM1A),     1, 0,  0, 24),
            new SiennaType(67,  0, 0, typeof(CSiennaAM1C),     1, 0,  0, 25),
            new SiennaType(67,  1, 0, typeof(CSiennaAM1CN),    1, 0,  0, 26),
            new SiennaType(67,  2, 0, typeof(CSiennaAM1),      1, 0,  0, 22),
            new SiennaType(67,  3, 0, typeof(CSiennaAM2LC),    2, 0,  0, 27),
            new SiennaType(68,  0, 8, typeof(CSiennaAMD),      1, 0,  0, 28),
            new SiennaType(68,  0, 0, typeof(CSiennaAMDR),     1, 0,  0, 29),
            new SiennaType(68,  1, 0, typeof(CSiennaAMDN),     1, 0,  0, 30),
            new SiennaType(68,  2, 0, typeof(CSiennaAMD10V),   1, 0,  0, 31),
            new SiennaType(68,  3, 0, typeof(CSiennaAMDU),     1, 0,  0, 32),
            new SiennaType(69,  0, 0, typeof(CSiennaAMXA),     1, 0,  0, 33),
            new SiennaType(69, -1, 0, typeof(CSiennaAM2POSN),  1, 0,  0, 34),
            new SiennaType(70,  1, 0, typeof(CSiennaAMDRU),    1, 0,  0, 35),
            new SiennaType(70,  2, 0, typeof(CSiennaAMD10VN),  1, 0,  0, 36),
            new SiennaType(70,  3, 0, typeof(CSiennaAMD10V),   1, 0,  0, 31),
            new SiennaType(71, -1, 0, typeof(CSiennaAM1P),     1, 0,  0, 37),
            new SiennaType(72,  0, 0, typeof(CSiennaAM2),      1, 0,  0, 38),
            new SiennaType(72,  2, 0, typeof(CSiennaAM2POSN),  1, 0,  0, 34),
            new SiennaType(72, -1, 0, typeof(CSiennaAM2POS),   1, 0,  0, 39),
            new SiennaType(73, -1, 0, typeof(CSiennaAM2C),     1, 0,  0, 40),
            new SiennaType(74, -1, 0, typeof(CSiennaAM2D),     1, 0,  0, 41),
            new SiennaType(96,  1, 0, typeof(CSiennaSAM1LT),   1, 0,  0, 42),
            new SiennaType(96, -1, 0, typeof(CSiennaSAM1),     1, 0,  0, 43),
            new SiennaType(97,  1, 0, typeof(CSiennaSAM2POS),  1, 0,  0, 44),
            new SiennaType(97,  2, 0, typeof(CSiennaSAM2POSN), 1, 0,  0, 45),
            new SiennaType(97, -1, 0, typeof(CSiennaSAM2),     1, 0,  0, 46),
            new SiennaType(98,  1, 0, typeof(CSiennaSAMDN),    1, 0,  0, 47),
            new SiennaType(98,  2, 0, typeof(CSiennaSAMDRU),   1, 0,  0, 48),
            new SiennaType(98, -1, 0, typeof(CSiennaSAMDR),    1, 0,  0, 49),
            new SiennaType(99, -1, 0, typeof(CSiennaSAM2L),    1, 0,  0, 50)
        };

        // NV update commands: the index is the command code (9..16 = actuator status replies)
        private static readonly string[] s_commands =
        {
            "NOOP", "ON", "OFF", "SWITCH", "GO", "GO_UP", "GO_DOWN", "STOP", "STOP_GO",
            "STATUS_off", "STATUS_on", "STATUS_stop", "STATUS_blocked", "STATUS_dim_down", "STATUS_dim_up",
            "STATUS_go_down", "STATUS_go_up",
            "SET_VALUE", "REPORT_VALUE", "SET_DIM_VALUE", "REPORT_DIM_VALUE", "SET_MOTOR_POS", "REPORT_MOTOR_POS",
            "REPORT_MOTOR_POS_BLKD", "REPORT_MOTOR_ANGLE", "SET_TEMP", "REPORT_ACT_TEMP", "REPORT_SET_TEMP",
            "REPORT_SET_TEMP_0K", "REPORT_SET_TEMP_3K", "REPORT_CURRENT", "REPORT_THRESHOLD", "REPORT_CHANNEL"
        };

        #region device type table
        /// <summary>
        /// Linear scan where the first match wins, so specific sw_type or sw_ver rows must come
        /// before a -1 row of the same base type. Example: base 68, sw type 0, sw_ver 0x85 gives
        /// GetSwVer 8, which meets row (68,0,8) and yields CSiennaAMD; with sw_ver 0x72 the major
        /// version 7 fails that row and (68,0,0) yields CSiennaAMDR. An unknown base type returns
        /// null.
        /// </summary>
        private static SiennaType FindType(int baseType, int swType, byte swVer)
        {
            foreach (SiennaType t in s_types)
            {
                if (t.baseType == baseType && (t.swType == -1 || t.swType == swType) && GetSwVer(swVer) >= t.swVer)
                    return t;
            }
            return null;
        }

        /// <summary>
        /// Returns the first row listing this class. For a class that appears in several rows, the
        /// earliest row's code and channels are used: CSiennaSerial resolves to base 34 with 64
        /// channels, and CSiennaAM2POSN to base 69 with code 34.
        /// </summary>
        private static SiennaType FindType(Type type)
        {
            foreach (SiennaType t in s_types)
            {
                if (t.type == type)
                    return t;
            }
            return null;
        }

        /// <summary>
        /// A class missing from the table gets code 0.
        /// </summary>
        private static int GetTypeCode(Type type)
        {
            SiennaType t = FindType(type);
            return (t == null) ? 0 : t.code;
        }

        /// <summary>
        /// Only RF and serial gateways can be masters; every other device type returns false.
        /// </summary>
        private static bool IsMaster(CSiennaDevice device)
        {
            CSiennaRF rf = device as CSiennaRF;
            CSiennaSerial serial = device as CSiennaSerial;
            return (rf != null && rf.masterDev) || (serial != null && serial.masterDev);
        }

        // creates the logical devices of every raw device that has none yet, they are kept in raw.ownedDevices
        public static ArrayList PopulateDeviceArray(ArrayList siennaDevices)
        {
            ArrayList newDevices = new ArrayList();
            foreach (CSiennaDevice raw in siennaDevices)
            {
                // A raw device of unknown type, or one that already owns devices, is skipped. This
                // keeps repeated calls from creating duplicates, but skipped devices are left out
                // of the returned list, which holds only newly created devices.
                SiennaType t = FindType(raw.base_type, raw.sw_type, raw.sw_ver);
                if (t == null || raw.ownedDevices.Count > 0)
                    continue;

                // The group count comes from the table: 2 for SM2G and SM3G, 0 for all other rows.
                raw.grpCount = t.groups;
                // Every row has 1 instance except the AM2LC row with 2, so that module gets two
                // logical devices with instance ids 1 and 2.
                for (int inst = 1; inst <= t.instances; inst++)
                {
                    // Every class receives (raw, instance). SMN also receives its channel count
                    // (8), and RF and serial gateways also receive true. Activator.CreateInstance
                    // throws MissingMethodException if the class has no constructor matching these
                    // argument types.
                    object[] args = { raw, inst };
                    if (t.type == typeof(CSiennaSMN))
                        args = new object[] { raw, inst, t.channels };
                    else if (t.type == typeof(CSiennaRF) || t.type == typeof(CSiennaSerial))
                        args = new object[] { raw, inst, true };
                    raw.ownedDevices.Add(Activator.CreateInstance(t.type, args));
                }
                // ownedDevices[0] always exists here because each row has at least one instance.
                raw.m_device_name = ((CSiennaDevice)raw.ownedDevices[0]).m_device_name;   // the module's type, GetHwType
                newDevices.AddRange(raw.ownedDevices);
            }
            return newDevices;
        }

        // same from a project file: gateway channels, labels and positions come from the read list
        public static ArrayList PopulateDeviceArray(ArrayList siennaDevices, ArrayList readList, int xmlVersion)
        {
            ArrayList devices = new ArrayList();
            // a gateway's own group is saved with its master device (mAddr)
            foreach (CSiennaDevice raw in siennaDevices)
                foreach (object obj in readList)
                {
                    CSiennaFileObject fo = obj as CSiennaFileObject;
                    // Only master file objects of the same neuron id are used. If several match,
                    // the last one in the read list sets the group address. This runs before the
                    // logical devices are created.
                    if (fo != null && fo.m_masterDev && fo.m_nid.Equals(raw.nid))
                        raw.group_addr = fo.m_msg_group_addr;
                }
            // The return value is ignored. The loop below collects the devices of every raw
            // device, including any populated before this call, unlike the first overload, which
            // returns only new ones.
            PopulateDeviceArray(siennaDevices);
            foreach (CSiennaDevice raw in siennaDevices)
            {
                foreach (CSiennaDevice device in raw.ownedDevices)
                {
                    // Each device gets its channels restored before its label and position. Its
                    // own children get labels and positions only, not channels.
                    RestoreChannels(device, readList);
                    RestoreFileData(device, readList, xmlVersion);
                    foreach (CSiennaDevice child in device.ownedDevices)
                        RestoreFileData(child, readList, xmlVersion);
                }
                devices.AddRange(raw.ownedDevices);
            }
            return devices;
        }

        /// <summary>
        /// Restores channels in two independent stages. RFE channel records are applied only when
        /// the gateway is a CSiennaRFE. The channel table is rebuilt only for RF or serial gateways
        /// that are masters.
        /// </summary>
        private static void RestoreChannels(CSiennaDevice gateway, ArrayList readList)
        {
            CSiennaRF rf = gateway as CSiennaRF;
            CSiennaSerial serial = gateway as CSiennaSerial;
            CSiennaRFE rfe = gateway as CSiennaRFE;
            // Looked up by class name: 32 for CSiennaRF, 64 for CSiennaSerial (taken from the
            // first serial row), 0 for any other class.
            int maxChannels = GetMaxGatewayChannels(gateway.GetType().Name);

            foreach (object obj in readList)
            {
                CSiennaChannelObject ch = obj as CSiennaChannelObject;
                // For a gateway that is not an RFE, this loop does nothing. Channel records of
                // other neuron ids are skipped.
                if (rfe == null || ch == null || !ch.m_nid.Equals(gateway.nid))
                    continue;
                // A record typed "rfchannel" carries eight bytes and goes to SetRFChannel. Any
                // other type is treated as a power-line channel with four bytes. Records are
                // applied in read-list order.
                if (ch.m_channel_type.Equals("rfchannel"))
                {
                    rfe_channel_data rfData = new rfe_channel_data();
                    rfData.byte0 = ch.m_byte0;
                    rfData.byte1 = ch.m_byte1;
                    rfData.byte2 = ch.m_byte2;
                    rfData.byte3 = ch.m_byte3;
                    rfData.byte4 = ch.m_byte4;
                    rfData.byte5 = ch.m_byte5;
                    rfData.byte6 = ch.m_byte6;
                    rfData.byte7 = ch.m_byte7;
                    rfe.SetRFChannel(rfData);
                }
                else
                {
                    pl_channel_data plData = new pl_channel_data();
                    plData.byte0 = ch.m_byte0;
                    plData.byte1 = ch.m_byte1;
                    plData.byte2 = ch.m_byte2;
                    plData.byte3 = ch.m_byte3;
                    rfe.SetPLChannel(plData);
                }
            }

            // Passing this check means the device is an RF or serial master, so exactly one of rf
            // and serial is non-null below.
            if (!IsMaster(gateway))
                return;

            // channels are the file objects of the gateway's node not sitting on the gateway element, in instance order
            for (int inst = 1; inst <= maxChannels; inst++)
            {
                foreach (object obj in readList)
                {
                    CSiennaFileObject fo = obj as CSiennaFileObject;
                    if (fo == null || !fo.m_nid.Equals(gateway.nid) || fo.m_instance_id != inst || fo.m_element_addr == gateway.element_addr)
                        continue;
                    // An RF gateway gets the instance number as the channel number. A serial
                    // gateway gets the saved device state in that position instead.
                    if (rf != null)
                        rf.SetChannelData(fo.m_group_addr, fo.m_element_addr, (byte)inst);
                    else
                        serial.SetChannelData(fo.m_group_addr, fo.m_element_addr, fo.m_device_state);
                }
            }
            // UpdateChannels runs once, after all channel entries have been set.
            if (rf != null)
                rf.UpdateChannels();
            else
                serial.UpdateChannels();
        }

        /// <summary>
        /// A file object applies only when neuron id, instance id, type code and master flag all
        /// equal the device's. Each match is applied in turn, so the last one wins. Positions are
        /// copied only from files of version 2 and later.
        /// </summary>
        private static void RestoreFileData(CSiennaDevice device, ArrayList readList, int xmlVersion)
        {
            foreach (object obj in readList)
            {
                CSiennaFileObject fo = obj as CSiennaFileObject;
                if (fo == null || !fo.m_nid.Equals(device.nid) || fo.m_instance_id != device.instance_id ||
                    fo.m_deviceType != GetDeviceType(device) || fo.m_masterDev != IsMaster(device))
                    continue;
                device.device_label = fo.m_label;
                if (xmlVersion > 1)     // version 1 files have no positions
                {
                    device.posX = fo.m_posX;
                    device.posY = fo.m_posY;
                }
            }
        }

        /// <summary>
        /// The code depends only on the class, via its first table row. A CSiennaAMD10V reports 31
        /// whether it was created from base 68/2 or 70/3, and an unlisted class reports 0.
        /// </summary>
        public static int GetDeviceType(CSiennaDevice device)
        {
            return GetTypeCode(device.GetType());
        }

        /// <summary>
        /// Decimal string of the type code, for example "31".
        /// </summary>
        public static string GetInstanceType(CSiennaDevice device)
        {
            return Convert.ToString(GetDeviceType(device));
        }

        /// <summary>
        /// Derived from the table: 17 for RF, 19 for serial and 20 for SMN.
        /// </summary>
        public static int GetRFDevType()
        {
            return GetTypeCode(typeof(CSiennaRF));
        }

        public static int GetSerialDevType()
        {
            return GetTypeCode(typeof(CSiennaSerial));
        }

        public static int GetSMNDevType()
        {
            return GetTypeCode(typeof(CSiennaSMN));
        }

        /// <summary>
        /// Compares the short class name and takes the first matching row. "CSiennaSerial"
        /// therefore always gives 64, and an unknown name gives 0.
        /// </summary>
        public static int GetMaxGatewayChannels(string typeName)
        {
            foreach (SiennaType t in s_types)
            {
                if (t.type.Name.Equals(typeName))
                    return t.channels;
            }
            return 0;
        }

        // gateways with a channel table (not the USB gateway)
        public static bool GetChannelAssignAllowed(CSiennaDevice device)
        {
            // Unlike GetMaxGatewayChannels, this uses the module's own identity. A base 35 module
            // has 0 channels and returns false, a base 34 module returns true, and an unknown type
            // returns false.
            SiennaType t = FindType(device.base_type, device.sw_type, device.sw_ver);
            return (t != null && t.channels > 0);
        }
        #endregion

        #region versions
        /// <summary>
        /// The major version is the high nibble: 0x85 gives 8.
        /// </summary>
        public static int GetSwVer(byte swVer)
        {
            return swVer >> 4;
        }

        /// <summary>
        /// The minor version is the low nibble printed in decimal, so 0x85 gives "8.5" and 0x8A
        /// gives "8.10".
        /// </summary>
        public static string GetSwVerStr(int swVer)
        {
            return Convert.ToString(swVer >> 4) + "." + Convert.ToString(swVer & 0x0F);
        }
        #endregion

        #region commands and states
        public static int GetCmdValue(string name)
        {
            // The code is the table index, for example "ON" is 1 and "SET_VALUE" is 17. An unknown
            // name returns -1.
            return Array.IndexOf(s_commands, name);
        }

        public static string GetCmdString(byte cmd)
        {
            // Names cover codes 0..32; a higher code such as 40 comes back as its digits, "40".
            return (cmd < s_commands.Length) ? s_commands[cmd] : Convert.ToString(cmd);
        }

        // payload sent with a command that has no value of its own: ON switches a dimmer to full level
        public static int GetCmdPayload(byte cmd)
        {
            // Only ON (code 1) carries a payload, the maximum dimmer level 63; every other command
            // gets 0.
            return (cmd == GetCmdValue("ON")) ? GetDimmerMaxValue() : 0;
        }

        public static int GetActuatorStateValue(string name)
        {
            // An unknown name returns 0.
            switch (name)
            {
                case "AM1_ON": return 1;
                case "AM1_UP": return 3;
                case "AM2_GO_UP": return 2;
                case "AM2_GO_DOWN": return 3;
                case "AM2_GO_UP_BLOCK": return 4;
                default: return 0;
            }
        }

        // explicit message codes of the gateway channel reports (requests are 0x29..0x3C)
        public static int GetExplicitMsgValue(string name)
        {
            // An unknown name returns 0.
            switch (name)
            {
                case "REPORT_RFE_STATE": return 0x36;
                case "REPORT_PL_STATE": return 0x37;
                default: return 0;
            }
        }

        // index into the image lists
        public static int GetImageId(string name)
        {
            // Any name not listed falls back to image 73.
            switch (name)
            {
                case "SYSTEM": return 0;
                case "DOMAIN": return 1;
                case "SELECTED_DOMAIN": return 2;
                case "GROUP": return 3;
                case "DEVICESET": return 4;
                case "AM2LC_ALARM": return 22;
                case "FOREIGN_DEVICE": return 70;
                case "FOREIGN_DOMAIN": return 71;
                case "UCFG_DOMAIN": return 72;
                default: return 73;
            }
        }
        #endregion

        #region addresses and scaling
        /// <summary>
        /// Gateways use group address 0. The element addresses below are fixed distinct values from
        /// 251 to 255: 255 RF, 254 serial, 253 EnOcean, 252 SMN, 251 tunnel.
        /// </summary>
        public static byte GetGatewayGAddr()
        {
            return 0;
        }

        public static byte GetRFGatewayEAddr()
        {
            return 255;
        }

        public static byte GetSerialGatewayEAddr()
        {
            return 254;
        }

        public static byte GetEnoceanGatewayEAddr()
        {
            return 0xFD;
        }

        public static byte GetSMNEAddr()
        {
            return 252;
        }

        public static byte GetTunnelGatewayEAddr()
        {
            return 0xFB;
        }

        public static int GetDimmerMaxValue()
        {
            return 63;
        }

        // lowest level of the universal dimmers
        public static int GetDimmerMinValue()
        {
            return 22;
        }

        public static int GetDimPowerScaleFactor()
        {
            return 2;
        }

        public static int GetMotorPosScaleFactor()
        {
            return 2;
        }

        // current in mA at 230 V; thresholds are whole watts
        public static decimal GetPowerValue(ushort current, bool threshold)
        {
            // Example: 1000 mA gives 230 W, and 435 mA gives 100.05 W, which becomes 100 as a
            // threshold. Math.Round on a decimal rounds halves to even, so 2.5 becomes 2.
            decimal power = current * 230m / 1000m;
            return threshold ? Math.Round(power) : power;
        }

        public static decimal GetCurrentValue(decimal power)
        {
            // Inverse of GetPowerValue, rounded to whole mA: 100 W gives 434.78, which rounds to
            // 435.
            return Math.Round(power * 1000m / 230m);
        }
        #endregion

        #region switch positions
        // value of the switch position dialog button 1..4 to send as sw_switch, 99 = invalid
        public static byte GetSWSwitchValue(CSiennaDevice device, int button)
        {
            // The default table applies to every class not named below. A switch button the type
            // has no position for maps to 99.
            byte[] values = { 1, 3, 2, 0 };
            // The match is on the exact runtime class name, so a subclass of a listed class gets
            // the default table.
            switch (device.GetType().Name)
            {
                case "CSiennaSM1X":
                    values = new byte[] { 0, 1, 2, 3 };
                    break;
                case "CSiennaSMTMP":
                case "CSiennaSMTMPN":
                    values = new byte[] { 1, 2, 0, 99 };
                    break;
                case "CSiennaSM1B":
                    values = new byte[] { 1, 99, 2, 99 };
                    break;
                case "CSiennaAMD":
                case "CSiennaAM1A":
                case "CSiennaAMXA":
                    values = new byte[] { 1, 99, 0, 99 };
                    break;
                case "CSiennaSMN":
                    // Only SMN modules whose sw type is not 230 V or 1-10 V get the mode values
                    // single 1, dual 0 and single marked 2. Those two sw types keep the default
                    // table.
                    if (!SingleModeSwType(device.sw_type))
                        values = new byte[] { (byte)Helpers.singel_mode.dimming, (byte)Helpers.marked.M_dimming, (byte)Helpers.singel_mode.rgb_230_marked, 99 };
                    break;
            }
            // The table is chosen first; any button outside 1..4 then returns 99.
            if (button < 1 || button > 4)
                return 99;

            // The type checks with "is" also match subclasses. With the default table, old
            // versions map button 1 to 1, button 2 to 3, button 3 to 99 and button 4 to 2.
            byte value = values[button - 1];
            // sensors before version 7 use the old positions: 2 = unmarked, 0/3 = marked, no reverse
            if (value < 4 && GetSwVer(device.sw_ver) < 7 &&
                (device is CSiennaSM1 || device is CSiennaSM1L || device is CSiennaSM1LT))
                value = new byte[] { 2, 1, 99, 3 }[value];
            return value;
        }

        /// <summary>
        /// These four decoders compare with SwitchType values 0, 1, 2 and 3. MarkedSwitch tests the
        /// value named BOTTOM_REVERSE_SWITCH.
        /// </summary>
        public static bool UnMarkedSwitch(int swSwitch)
        {
            return swSwitch == (int)SwitchType.UNMARKED_SWITCH;
        }

        public static bool RockerSwitch(int swSwitch)
        {
            return swSwitch == (int)SwitchType.ROCKER_SWITCH;
        }

        public static bool ReverseSwitch(int swSwitch)
        {
            return swSwitch == (int)SwitchType.UPPER_REVERSE_SWITCH;
        }

        public static bool MarkedSwitch(int swSwitch)
        {
            return swSwitch == (int)SwitchType.BOTTOM_REVERSE_SWITCH;
        }

        // SM3: 1 = no block, 2 = block, 3 = manual mode
        public static bool SM3SlidingSwitch(byte swVer)
        {
            // The sliding switch exists from major version 5; manual mode (next method) from major
            // version 8.
            return GetSwVer(swVer) >= 5;
        }

        public static bool SM3ManualMode(int swVer)
        {
            return GetSwVer((byte)swVer) >= 8;
        }

        public static bool SM3ManualSetting(int swVer, int swSwitch)
        {
            return SM3ManualMode(swVer) && swSwitch == 3;
        }

        public static bool BlockSetting(int swVer, int swSwitch)
        {
            return SM3SlidingSwitch((byte)swVer) && swSwitch == 2;
        }

        public static bool StopSetting(int swVer, int swSwitch)
        {
            // True whenever neither block nor manual applies. Below version 5 every position
            // counts as stop: swVer 0x40 with swSwitch 2 returns true.
            return !BlockSetting(swVer, swSwitch) && !SM3ManualSetting(swVer, swSwitch);
        }

        // AMD with sliding switch (0 = universal, 1 = ohmic) from version 8
        public static bool AMDSlidingSwitch(byte swVer)
        {
            return GetSwVer(swVer) >= 8;
        }

        // SMTMP: 0 = valve closed without power, 1 = open without power, 2 = PWM
        public static bool ThermostatNormalSetting(int swSwitch)
        {
            return swSwitch == 0;
        }

        public static bool ThermostatReverseSetting(int swSwitch)
        {
            return swSwitch == 1;
        }

        public static bool ThermostatPWMSetting(int swSwitch)
        {
            return swSwitch == 2;
        }

        // SM1LT rocker with switch-off warning
        public static bool SwitchOffSignalActive(CSiennaDevice device)
        {
            // Requires major version 9 or later and any sw type except 2.
            return GetSwVer(device.sw_ver) >= 9 && device.sw_type != 0x02;
        }

        // SM1B continuous function (cont_state)
        public static bool ContFnctInactive(int contState)
        {
            return contState == 1;
        }

        public static bool ContFnctOnOff(int contState)
        {
            return contState == 2;
        }

        public static bool ContFnctOn(int contState)
        {
            return contState == 3;
        }

        // AM2: 1 = auto, 2 = manual, 3 = comfort
        public static bool AutoSetting(int swSwitch)
        {
            return swSwitch == 1;
        }

        public static bool ManualSetting(int swSwitch)
        {
            return swSwitch == 2;
        }

        public static bool ComfortSetting(int swSwitch)
        {
            return swSwitch == 3;
        }

        // AMD: 0 = universal, 1 = ohmic; AMDN: 0/1 = ohmic, 2 = universal, 3 = LED
        public static bool DimmerOhmic(int swSwitch)
        {
            return swSwitch == 1;
        }

        public static bool DimmerUniversal(int swSwitch)
        {
            return swSwitch == 0;
        }

        public static bool DimmerUniversalNew(int swSwitch)
        {
            return swSwitch == 2;
        }

        public static bool DimmerLED(int swSwitch)
        {
            return swSwitch == 3;
        }

        // AM1A / AMXA: 0 = definite on, 1 = alternate
        public static bool AM1A_DefiniteMode(int swSwitch)
        {
            return swSwitch == 0;
        }

        public static bool AM1A_AlternateMode(int swSwitch)
        {
            return swSwitch == 1;
        }

        // SMN: relay and marked modules switch between single, dual and single marked channel mode
        public static bool SingleModeSwType(int swType)
        {
            // True only for sw types 2 (230 V) and 3 (1-10 V). These are the SMN types that keep
            // the default table in GetSWSwitchValue.
            return swType == (int)Helpers.sw_type.SW_TYPE_230 || swType == (int)Helpers.sw_type.SW_TYPE_1_10_VOLT;
        }

        public static bool SingleChannelModeSetting(int swSwitch)
        {
            return swSwitch == (int)Helpers.singel_mode.dimming;
        }

        /// <summary>
        /// These three match the SMN values 1, 0 and 2 that GetSWSwitchValue sends for single, dual
        /// and single marked mode.
        /// </summary>
        public static bool DualChannelModeSetting(int swSwitch)
        {
            return swSwitch == (int)Helpers.marked.M_dimming;
        }

        public static bool SingleChannelMarkedModeSetting(int swSwitch)
        {
            return swSwitch == (int)Helpers.singel_mode.rgb_230_marked;
        }

        // AMDRU operating modes 1..3 (dim curves with leading edge only), speed factor 0/1, curve 1..3
        public static bool Auto1Setting(int swSwitch)
        {
            return swSwitch == 1;
        }

        public static bool Auto2Setting(int swSwitch)
        {
            return swSwitch == 2;
        }

        public static bool LEdgeSetting(int swSwitch)
        {
            return swSwitch == 3;
        }

        public static bool DimCurveEnabled(int swSwitch)
        {
            // Only mode 3 (leading edge) allows choosing a dim curve.
            return LEdgeSetting(swSwitch);
        }

        public static bool Speed1Setting(int speedFactor)
        {
            // Speed factor 0 is speed 1 and factor 1 is speed 2; any other value matches neither.
            return speedFactor == 0;
        }

        public static bool Speed2Setting(int speedFactor)
        {
            return speedFactor == 1;
        }

        public static bool Curve1Setting(int curve)
        {
            return curve == 1;
        }

        public static bool Curve2Setting(int curve)
        {
            return curve == 2;
        }

        public static bool Curve3Setting(int curve)
        {
            return curve == 3;
        }
        #endregion
    }
}
