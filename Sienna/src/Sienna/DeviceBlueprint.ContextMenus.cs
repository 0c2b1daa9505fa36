/*
 * Fills the context menus and the 24-pixel image list for the DeviceBlueprint form. Each of the
 * three Update methods takes one device object and copies its permission flags onto the Visible or
 * Enabled state of that menu's items. It also copies the device's caption for the
 * domain-generation entry, then attaches the configured strip to listView1. Because each method
 * replaces listView1.ContextMenuStrip, the most recent call decides which menu a right-click on
 * the list shows. LoadIconsSmall fills imageList24 with string-keyed icons in a fixed order.
 */
using System.Drawing;
using System.Windows.Forms;
using SIClassLibrary;
using WelsaTro;




namespace Sienna
{
    public partial class DeviceBlueprint : Form
    {
        #region private methods

        //aktualisieren der Aktuatorentexte
        private void UpdateActuatorContextMenu(CSiennaActuator device)
        {
            // Uses Enabled rather than Visible, so the control submenu stays in the menu but is
            // greyed out when control_allowed is false. Its child commands below are still shown
            // or hidden one by one from their own flags.
            steuernToolStripMenuItem.Enabled = device.control_allowed;
                //poplulate: layer 1
                einToolStripMenuItem.Visible = device.on_allowed;
                // Each of these child items is shown exactly when its flag is true. For example, a
                // device with on_allowed and off_allowed true but up_allowed, down_allowed and
                // stop_allowed false offers only on and off.
                ausToolStripMenuItem.Visible = device.off_allowed;
                aufToolStripMenuItem.Visible = device.up_allowed;
                abToolStripMenuItem.Visible = device.down_allowed;
                stopToolStripMenuItem.Visible = device.stop_allowed; 
                // Brighter and darker are both driven by the single dimValueSet_allowed flag, so
                // they always appear or disappear as a pair.
                hellerToolStripMenuItem.Visible = device.dimValueSet_allowed;
                dunklerToolStripMenuItem.Visible = device.dimValueSet_allowed;
            // The maintenance items (reset, address, switch position, timer, runtime, pulse,
            // position, threshold) each follow one flag of their own, so a new permission needs
            // one more line here.
            resetToolStripMenuItem2.Visible = device.reset_allowed;
            addrToolStripMenuItem2.Visible = device.addrChange_allowed;
            swPosToolStripMenuItem2.Visible = device.swPosChange_allowed;
            timerValToolStripMenuItem1.Visible = device.timerControl_allowed;
            setRuntimeToolStripMenuItem.Visible = device.set_runtime_allowed;
            pulseToolStripMenuItem.Visible = device.pulse_allowed;
            setPositionToolStripMenuItem.Visible = device.set_pos_allowed;
            setThresholdToolStripMenuItem.Visible = device.set_threshold_allowed;
            // Configuration is forced visible on every call and only its Enabled state follows
            // config_allowed. A device that disallows configuration therefore shows the entry
            // greyed instead of removing it. Refresh below uses the same pattern.
            cfgToolStripMenuItem2.Visible = true;
            cfgToolStripMenuItem2.Enabled = device.config_allowed;
            refreshToolStripMenuItem.Visible = true;
            refreshToolStripMenuItem.Enabled = device.refresh_allowed;
            // Delete, rename and both separators are set visible on every call whatever the
            // device's flags, so any actuator always offers them.
            löschenToolStripMenuItem3.Visible = true;
            umbenennenToolStripMenuItem4.Visible = true;
            toolStripSeparator7.Visible = true;
            toolStripSeparator8.Visible = true;
            // Both visibility and caption come from the device, so this entry's wording can differ
            // from device to device. The text is assigned even when the entry ends up hidden.
            wohnungAnlegenToolStripMenuItem1.Visible = device.domain_generate_allowed;
            wohnungAnlegenToolStripMenuItem1.Text = device.domain_generate_text;

            //add final context menu
            listView1.ContextMenuStrip = ActorcontextMenuStrip;

        }

        //aktualisieren der Sensorentexte
        private void UpdateSensorContextMenu(CSiennaSensor device)
        {
            //reset, adresse, schalterposition, timerreset
            resetToolStripMenuItem1.Visible = device.reset_allowed;
            // Same kind of flags as the actuator menu, but applied to the sensor strip's own item
            // instances. A ToolStripItem belongs to only one owner, so each strip needs separate
            // objects.
            addrToolStripMenuItem1.Visible = device.addrChange_allowed;
            swPosToolStripMenuItem1.Visible = device.swPosChange_allowed;
            timerValToolStripMenuItem.Visible = device.timerControl_allowed;
            // Temperature value and offset share tempSet_allowed, so a sensor offers either both
            // or neither.
            tempValToolStripMenuItem.Visible = device.tempSet_allowed;
            offsetToolStripMenuItem.Visible = device.tempSet_allowed;
            // Calibration depends only on calibrate_allowed and is independent of the temperature
            // items above.
            CalibrateToolStripMenuItem.Visible = device.calibrate_allowed;
            // Configuration and refresh are kept visible and only enabled or greyed out, matching
            // the actuator menu's behaviour.
            cfgToolStripMenuItem1.Visible = true;
            cfgToolStripMenuItem1.Enabled = device.config_allowed;
            refreshToolStripMenuItem1.Visible = true;
            refreshToolStripMenuItem1.Enabled = device.refresh_allowed;
            // Caption and visibility of the domain-generation entry come from the sensor, as in
            // the actuator menu.
            wohnungAnlegenToolStripMenuItem.Visible = device.domain_generate_allowed;
            wohnungAnlegenToolStripMenuItem.Text = device.domain_generate_text;

            // Delete, rename and the separators are shown on every call regardless of the sensor's
            // flags.
            löschenToolStripMenuItem2.Visible = true;
            umbenennenToolStripMenuItem3.Visible = true;
            toolStripSeparator4.Visible = true;
            toolStripSeparator5.Visible = true;
            // Reset channel is hidden on every sensor update, whatever flags the sensor carries.
            resetChannelToolStripMenuItem1.Visible = false;

            //add final context menu
            listView1.ContextMenuStrip = SensorcontextMenuStrip;

        }

        //aktualisieren der Gateway-Texte
        private void UpdateGatewayContextMenu(CSiennaGateway device)
        {
            // Only Enabled is set for configuration here. Its Visible state is not touched, unlike
            // the actuator and sensor menus, which force it to true.
            cfgToolStripMenuItem3.Enabled = device.config_allowed;
            // Reset is the only gateway maintenance item whose visibility depends on a device
            // flag.
            resetToolStripMenuItem.Visible = device.reset_allowed;
            // Reset channel, switch position and both learn-mode entries are hidden on every
            // gateway update, independent of any device flag.
            resetChannelToolStripMenuItem.Visible = false;
            swPosToolStripMenuItem3.Visible = false;
            activateLearnModeToolStripMenuItem.Visible = false;
            deactivateLearnModeToolStripMenuItem.Visible = false;
            // Refresh follows the same greyed-out pattern as configuration: its Enabled state
            // changes, its Visible state is left as it was.
            refreshToolStripMenuItem2.Enabled = device.refresh_allowed;
            // Caption and visibility of domain generation come from the gateway object, as in the
            // other two menus.
            generateDomainToolStripMenuItem.Visible = device.domain_generate_allowed;
            generateDomainToolStripMenuItem.Text = device.domain_generate_text;


            //add final context menu
            listView1.ContextMenuStrip = GatewayContextMenuStrip;

        }

        /// <summary>
        /// Adds each icon to imageList24 under its resource name with ".ico" appended, so lookups
        /// must use the suffixed key (for example "AM1_on.ico", not "AM1_on"). Images are appended,
        /// so their indices follow this call order: "Sienna_system.ico" gets index 0. Inserting a
        /// line in the middle shifts the index of every later icon. Nothing here checks for
        /// existing keys before adding.
        /// </summary>
        private void LoadIconsSmall()
        {
            // The result of GetIcon24 is cast to Icon. If it returns anything of another type, the
            // cast throws InvalidCastException and the remaining icons are not added.
            Icon iContollerSoftware = (Icon)ResourceHelper.GetIcon24("Sienna_system");
            imageList24.Images.Add("Sienna_system.ico", iContollerSoftware);

            // The configured domain icon has a selected variant added directly after it; the uncfg
            // variant is added much further down.
            Icon iDomainCfg = (Icon)ResourceHelper.GetIcon24("Domain_cfg");
            imageList24.Images.Add("Domain_cfg.ico", iDomainCfg);

            Icon iDomainCfgSelected = (Icon)ResourceHelper.GetIcon24("Domain_cfg_selected");
            imageList24.Images.Add("Domain_cfg_selected.ico", iDomainCfgSelected);

            Icon iDomainVirtual = (Icon)ResourceHelper.GetIcon24("Group");
            imageList24.Images.Add("Group.ico", iDomainVirtual);

            Icon iDevicesetWhite = (Icon)ResourceHelper.GetIcon24("Deviceset_white");
            imageList24.Images.Add("Deviceset_white.ico", iDevicesetWhite);

            // The AM1 actuator icons come as a trio: on, off and offline.
            Icon iActorOn = (Icon)ResourceHelper.GetIcon24("AM1_on");
            imageList24.Images.Add("AM1_on.ico", iActorOn);

            Icon iActorOff = (Icon)ResourceHelper.GetIcon24("AM1_off");
            imageList24.Images.Add("AM1_off.ico", iActorOff);

            Icon iActorOffline = (Icon)ResourceHelper.GetIcon24("AM1_offline");
            imageList24.Images.Add("AM1_offline.ico", iActorOffline);

            // AM1A has the same on, off and offline trio as AM1.
            Icon iActor2On = (Icon)ResourceHelper.GetIcon24("AM1A_on");
            imageList24.Images.Add("AM1A_on.ico", iActor2On);

            Icon iActor2Off = (Icon)ResourceHelper.GetIcon24("AM1A_off");
            imageList24.Images.Add("AM1A_off.ico", iActor2Off);

            Icon iActor2Offline = (Icon)ResourceHelper.GetIcon24("AM1A_offline");
            imageList24.Images.Add("AM1A_offline.ico", iActor2Offline);

            // The AM2 set has five states: up, down, stop, offline and down_block. Unlike the AM1
            // trio, it has no on or off icon.
            Icon iAkt2up = (Icon)ResourceHelper.GetIcon24("AM2_up");
            imageList24.Images.Add("AM2_up.ico", iAkt2up);

            Icon iAkt2down = (Icon)ResourceHelper.GetIcon24("AM2_down");
            imageList24.Images.Add("AM2_down.ico", iAkt2down);

            Icon iAkt2stop = (Icon)ResourceHelper.GetIcon24("AM2_stop");
            imageList24.Images.Add("AM2_stop.ico", iAkt2stop);

            Icon iAkt2Offline = (Icon)ResourceHelper.GetIcon24("AM2_offline");
            imageList24.Images.Add("AM2_offline.ico", iAkt2Offline);

            Icon iAkt2DownBlock = (Icon)ResourceHelper.GetIcon24("AM2_down_block");
            imageList24.Images.Add("AM2_down_block.ico", iAkt2DownBlock);

            // AM2L repeats the on, off and offline trio.
            Icon iActor2LEDOn = (Icon)ResourceHelper.GetIcon24("AM2L_on");
            imageList24.Images.Add("AM2L_on.ico", iActor2LEDOn);

            Icon iActor2LEDOff = (Icon)ResourceHelper.GetIcon24("AM2L_off");
            imageList24.Images.Add("AM2L_off.ico", iActor2LEDOff);

            Icon iActor2LEDOffline = (Icon)ResourceHelper.GetIcon24("AM2L_offline");
            imageList24.Images.Add("AM2L_offline.ico", iActor2LEDOffline);

            // AM2LC adds a fourth, alarm state after its on, off and offline icons.
            Icon iActor2LEDCOn = (Icon)ResourceHelper.GetIcon24("AM2LC_on");
            imageList24.Images.Add("AM2LC_on.ico", iActor2LEDCOn);

            Icon iActor2LEDCOff = (Icon)ResourceHelper.GetIcon24("AM2LC_off");
            imageList24.Images.Add("AM2LC_off.ico", iActor2LEDCOff);

            Icon iActor2LEDCOffline = (Icon)ResourceHelper.GetIcon24("AM2LC_offline");
            imageList24.Images.Add("AM2LC_offline.ico", iActor2LEDCOffline);

            Icon iActor2LEDCAlarm = (Icon)ResourceHelper.GetIcon24("AM2LC_alarm");
            imageList24.Images.Add("AM2LC_alarm.ico", iActor2LEDCAlarm);

            // The AMD icons are another on, off and offline trio.
            Icon iActor2DOn = (Icon)ResourceHelper.GetIcon24("AMD_on");
            imageList24.Images.Add("AMD_on.ico", iActor2DOn);

            Icon iActor2DOff = (Icon)ResourceHelper.GetIcon24("AMD_off");
            imageList24.Images.Add("AMD_off.ico", iActor2DOff);

            Icon iActor2DOffline = (Icon)ResourceHelper.GetIcon24("AMD_offline");
            imageList24.Images.Add("AMD_offline.ico", iActor2DOffline);

            // From here on, most switch icons are added in pairs: each normal icon is followed
            // directly by its "_offline" variant.
            Icon iSwitchMarked = (Icon)ResourceHelper.GetIcon24("Switch_marked");
            imageList24.Images.Add("Switch_marked.ico", iSwitchMarked);

            Icon iSwitchMarkedOffline = (Icon)ResourceHelper.GetIcon24("Switch_marked_offline");
            imageList24.Images.Add("Switch_marked_offline.ico", iSwitchMarkedOffline);

            Icon iSwitchMarked2 = (Icon)ResourceHelper.GetIcon24("Switch_unmarked");
            imageList24.Images.Add("Switch_unmarked.ico", iSwitchMarked2);

            Icon iSwitchMarked2Offline = (Icon)ResourceHelper.GetIcon24("Switch_unmarked_offline");
            imageList24.Images.Add("Switch_unmarked_offline.ico", iSwitchMarked2Offline);

            Icon iSwitchRocker = (Icon)ResourceHelper.GetIcon24("Switch_rocker");
            imageList24.Images.Add("Switch_rocker.ico", iSwitchRocker);

            Icon iSwitchRockerOffline = (Icon)ResourceHelper.GetIcon24("Switch_rocker_offline");
            imageList24.Images.Add("Switch_rocker_offline.ico", iSwitchRockerOffline);

            Icon iSwitchReverse = (Icon)ResourceHelper.GetIcon24("Switch_reverse");
            imageList24.Images.Add("Switch_reverse.ico", iSwitchReverse);

            Icon iSwitchReverseOffline = (Icon)ResourceHelper.GetIcon24("Switch_reverse_offline");
            imageList24.Images.Add("Switch_reverse_offline.ico", iSwitchReverseOffline);

            // SM1LT has four pairs: unmarked, rocker, reverse and marked, each followed by its
            // offline variant.
            Icon iSwitch2Mode = (Icon)ResourceHelper.GetIcon24("SM1LT_unmarked");
            imageList24.Images.Add("SM1LT_unmarked.ico", iSwitch2Mode);

            Icon iSwitch2ModeOffline = (Icon)ResourceHelper.GetIcon24("SM1LT_unmarked_offline");
            imageList24.Images.Add("SM1LT_unmarked_offline.ico", iSwitch2ModeOffline);

            Icon iSwitch2Rocker = (Icon)ResourceHelper.GetIcon24("SM1LT_rocker");
            imageList24.Images.Add("SM1LT_rocker.ico", iSwitch2Rocker);

            Icon iSwitch2RockerOffline = (Icon)ResourceHelper.GetIcon24("SM1LT_rocker_offline");
            imageList24.Images.Add("SM1LT_rocker_offline.ico", iSwitch2RockerOffline);

            Icon iSwitch2Reverse = (Icon)ResourceHelper.GetIcon24("SM1LT_reverse");
            imageList24.Images.Add("SM1LT_reverse.ico", iSwitch2Reverse);

            Icon iSwitch2ReverseOffline = (Icon)ResourceHelper.GetIcon24("SM1LT_reverse_offline");
            imageList24.Images.Add("SM1LT_reverse_offline.ico", iSwitch2ReverseOffline);

            Icon iSwitch2Marked = (Icon)ResourceHelper.GetIcon24("SM1LT_marked");
            imageList24.Images.Add("SM1LT_marked.ico", iSwitch2Marked);

            Icon iSwitch2MarkedOffline = (Icon)ResourceHelper.GetIcon24("SM1LT_marked_offline");
            imageList24.Images.Add("SM1LT_marked_offline.ico", iSwitch2MarkedOffline);

            // SM1X has on and off pairs, plus separate reverse on and reverse off pairs, each with
            // an offline variant.
            Icon iSwitch2on = (Icon)ResourceHelper.GetIcon24("SM1X_on");
            imageList24.Images.Add("SM1X_on.ico", iSwitch2on);

            Icon iSwitch2onOffline = (Icon)ResourceHelper.GetIcon24("SM1X_on_offline");
            imageList24.Images.Add("SM1X_on_offline.ico", iSwitch2onOffline);

            Icon iSwitch2off = (Icon)ResourceHelper.GetIcon24("SM1X_off");
            imageList24.Images.Add("SM1X_off.ico", iSwitch2off);

            Icon iSwitch2offOffline = (Icon)ResourceHelper.GetIcon24("SM1X_off_offline");
            imageList24.Images.Add("SM1X_off_offline.ico", iSwitch2offOffline);

            Icon iSwitch2RevOn = (Icon)ResourceHelper.GetIcon24("SM1X_reverse_on");
            imageList24.Images.Add("SM1X_reverse_on.ico", iSwitch2RevOn);

            Icon iSwitch2RevOnOffline = (Icon)ResourceHelper.GetIcon24("SM1X_reverse_on_offline");
            imageList24.Images.Add("SM1X_reverse_on_offline.ico", iSwitch2RevOnOffline);

            Icon iSwitch2RevOff = (Icon)ResourceHelper.GetIcon24("SM1X_reverse_off");
            imageList24.Images.Add("SM1X_reverse_off.ico", iSwitch2RevOff);

            Icon iSwitch2RevOffOffline = (Icon)ResourceHelper.GetIcon24("SM1X_reverse_off_offline");
            imageList24.Images.Add("SM1X_reverse_off_offline.ico", iSwitch2RevOffOffline);

            // The multi-switch icons come in rocker, reverse, marked and unmarked pairs, each with
            // an offline variant.
            Icon iSwitch2tMRocker = (Icon)ResourceHelper.GetIcon24("Switch_multi_rocker");
            imageList24.Images.Add("Switch_multi_rocker.ico", iSwitch2tMRocker);

            Icon iSwitch2tMRockerOffline = (Icon)ResourceHelper.GetIcon24("Switch_multi_rocker_offline");
            imageList24.Images.Add("Switch_multi_rocker_offline.ico", iSwitch2tMRockerOffline);

            Icon iSwitch2tMReverse = (Icon)ResourceHelper.GetIcon24("Switch_multi_reverse");
            imageList24.Images.Add("Switch_multi_reverse.ico", iSwitch2tMReverse);

            Icon iSwitch2tMReverseOffline = (Icon)ResourceHelper.GetIcon24("Switch_multi_reverse_offline");
            imageList24.Images.Add("Switch_multi_reverse_offline.ico", iSwitch2tMReverseOffline);

            Icon iSwitch2tMMarked = (Icon)ResourceHelper.GetIcon24("Switch_multi_marked");
            imageList24.Images.Add("Switch_multi_marked.ico", iSwitch2tMMarked);

            Icon iSwitch2tMMarkedOffline = (Icon)ResourceHelper.GetIcon24("Switch_multi_marked_offline");
            imageList24.Images.Add("Switch_multi_marked_offline.ico", iSwitch2tMMarkedOffline);

            Icon iSwitch2tMunMarked = (Icon)ResourceHelper.GetIcon24("Switch_multi_unmarked");
            imageList24.Images.Add("Switch_multi_unmarked.ico", iSwitch2tMunMarked);

            Icon iSwitch2tMunMarkedOffline = (Icon)ResourceHelper.GetIcon24("Switch_multi_unmarked_offline");
            imageList24.Images.Add("Switch_multi_unmarked_offline.ico", iSwitch2tMunMarkedOffline);

            // Sm3 and SMTMP each come as a single pair: a normal icon and its offline variant.
            Icon iSwitch3e = (Icon)ResourceHelper.GetIcon24("Sm3");
            imageList24.Images.Add("Sm3.ico", iSwitch3e);

            Icon iSwitch3eOffline = (Icon)ResourceHelper.GetIcon24("Sm3_offline");
            imageList24.Images.Add("Sm3_offline.ico", iSwitch3eOffline);

            Icon iTaster = (Icon)ResourceHelper.GetIcon24("SMTMP");
            imageList24.Images.Add("SMTMP.ico", iTaster);

            Icon iTasterOffline = (Icon)ResourceHelper.GetIcon24("SMTMP_offline");
            imageList24.Images.Add("SMTMP_offline.ico", iTasterOffline);

            // The gateway and channel icons are added as normal/offline pairs: RF gateway, RF
            // channel, serial gateway and serial channel.
            Icon iRfGateway = (Icon)ResourceHelper.GetIcon24("Rf_gateway");
            imageList24.Images.Add("Rf_gateway.ico", iRfGateway);

            Icon iRfGatewayOffline = (Icon)ResourceHelper.GetIcon24("Rf_gateway_offline");
            imageList24.Images.Add("Rf_gateway_offline.ico", iRfGatewayOffline);

            Icon iRfChannel = (Icon)ResourceHelper.GetIcon24("RF_channel");
            imageList24.Images.Add("RF_channel.ico", iRfChannel);

            Icon iRfChannelOffline = (Icon)ResourceHelper.GetIcon24("RF_channel_offline");
            imageList24.Images.Add("RF_channel_offline.ico", iRfChannelOffline);

            Icon iSerialGateway = (Icon)ResourceHelper.GetIcon24("Serial_gateway");
            imageList24.Images.Add("Serial_gateway.ico", iSerialGateway);

            Icon iSerialGatewayOffline = (Icon)ResourceHelper.GetIcon24("Serial_gateway_offline");
            imageList24.Images.Add("Serial_gateway_offline.ico", iSerialGatewayOffline);

            Icon iSerialChannel = (Icon)ResourceHelper.GetIcon24("Serial_channel");
            imageList24.Images.Add("Serial_channel.ico", iSerialChannel);

            Icon iSerialChannelOffline = (Icon)ResourceHelper.GetIcon24("Serial_channel_offline");
            imageList24.Images.Add("Serial_channel_offline.ico", iSerialChannelOffline);

            // Lon_device, Foreign_domain, Domain_uncfg and Sienna_generic are single icons with no
            // offline variant.
            Icon iExternalDevice = (Icon)ResourceHelper.GetIcon24("Lon_device");
            imageList24.Images.Add("Lon_device.ico", iExternalDevice);

            Icon iForeignSienna = (Icon)ResourceHelper.GetIcon24("Foreign_domain");
            imageList24.Images.Add("Foreign_domain.ico", iForeignSienna);

            Icon iDomainUncfg = (Icon)ResourceHelper.GetIcon24("Domain_uncfg");
            imageList24.Images.Add("Domain_uncfg.ico", iDomainUncfg);

            Icon iUnknownSiennaDevice = (Icon)ResourceHelper.GetIcon24("Sienna_generic");
            imageList24.Images.Add("Sienna_generic.ico", iUnknownSiennaDevice);

            // The key stored here is "AM2D_dimmed", whatever the variable's name suggests. Lookups
            // must use that key.
            Icon iActor2DO_Offline = (Icon)ResourceHelper.GetIcon24("AM2D_dimmed");
            imageList24.Images.Add("AM2D_dimmed.ico", iActor2DO_Offline);

            // AM2D_alarm goes with the AM2D_dimmed icon just above it.
            Icon iActor2DO_Alarm = (Icon)ResourceHelper.GetIcon24("AM2D_alarm");
            imageList24.Images.Add("AM2D_alarm.ico", iActor2DO_Alarm);

            // RPT has a configured icon and an offline icon, but no unconfigured one.
            Icon iRPT_cfg = (Icon)ResourceHelper.GetIcon24("RPT_cfg");
            imageList24.Images.Add("RPT_cfg.ico", iRPT_cfg);

            Icon iRPT_offline = (Icon)ResourceHelper.GetIcon24("RPT_offline");
            imageList24.Images.Add("RPT_offline.ico", iRPT_offline);

            // The multi Sm3 icons form one more normal/offline pair.
            Icon iMultiSw3E = (Icon)ResourceHelper.GetIcon24("Sm3_multi");
            imageList24.Images.Add("Sm3_multi.ico", iMultiSw3E);

            Icon iMultiSw3E_offline = (Icon)ResourceHelper.GetIcon24("Sm3_multi_offline");
            imageList24.Images.Add("Sm3_multi_offline.ico", iMultiSw3E_offline);

            // The Enocean gateway pair is added last, so its two icons hold the highest indices in
            // imageList24.
            Icon iEnoceanGateway = (Icon)ResourceHelper.GetIcon24("Enocean_gateway");
            imageList24.Images.Add("Enocean_gateway.ico", iEnoceanGateway);

            Icon iEnoceanGateway_offline = (Icon)ResourceHelper.GetIcon24("Enocean_gateway_offline");
            imageList24.Images.Add("Enocean_gateway_offline.ico", iEnoceanGateway_offline);



        }

        #endregion
    }
}
