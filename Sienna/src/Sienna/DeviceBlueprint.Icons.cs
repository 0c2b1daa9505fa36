/*
 * Builds part of the DeviceBlueprint form, fills its imageList32 image list with icons from
 * resources, and handles disposal. LoadIconsLarge asks ResourceHelper.GetIcon32 for 82 named
 * icons, one after another, and adds each to imageList32 under a string key. Disposal runs
 * DisposeComponents before the base Form disposal and makes sure the base call still runs if
 * DisposeComponents throws. Two static fields hold a program mode and a caption text read from
 * resources, and these are shared by every instance of the form.
 */
namespace Sienna {
    using System.Data;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.ExceptionServices;
    using System.Text;
    using System.Windows.Forms;
    
    public partial class DeviceBlueprint : Form {

        // Methods
        private void LoadIconsLarge() {
            // Each step has the same two parts: fetch the icon by its resource name, then add it
            // to imageList32. The cast to Icon throws InvalidCastException if GetIcon32 returns
            // some other object type, and that stops the method before any later icons are added.
            Icon image1 = (Icon) ResourceHelper.GetIcon32("Sienna_system_white");
            // The key is the resource name with ".ico" appended, so "Sienna_system_white" is
            // stored as "Sienna_system_white.ico". Any code that looks up an image by key must use
            // that suffixed form.
            this.imageList32.Images.Add("Sienna_system_white.ico", image1);
            Icon image2 = (Icon) ResourceHelper.GetIcon32("Domain_cfg_white");
            this.imageList32.Images.Add("Domain_cfg_white.ico", image2);
            Icon image3 = (Icon) ResourceHelper.GetIcon32("Domain_cfg_selected");
            this.imageList32.Images.Add("Domain_cfg_selected.ico", image3);
            Icon image4 = (Icon) ResourceHelper.GetIcon32("Group_white");
            this.imageList32.Images.Add("Group_white.ico", image4);
            Icon image5 = (Icon) ResourceHelper.GetIcon32("Deviceset_white");
            this.imageList32.Images.Add("Deviceset_white.ico", image5);
            // From this point the names come in groups that share a base name and differ in
            // suffix. For example, "AM1_on", "AM1_off" and "AM1_offline" are three separate
            // entries, and each one is fetched and added on its own.
            Icon image6 = (Icon) ResourceHelper.GetIcon32("AM1_on");
            this.imageList32.Images.Add("AM1_on.ico", image6);
            Icon image7 = (Icon) ResourceHelper.GetIcon32("AM1_off");
            this.imageList32.Images.Add("AM1_off.ico", image7);
            Icon image8 = (Icon) ResourceHelper.GetIcon32("AM1_offline");
            this.imageList32.Images.Add("AM1_offline.ico", image8);
            Icon image9 = (Icon) ResourceHelper.GetIcon32("AM1A_on");
            this.imageList32.Images.Add("AM1A_on.ico", image9);
            Icon image10 = (Icon) ResourceHelper.GetIcon32("AM1A_off");
            this.imageList32.Images.Add("AM1A_off.ico", image10);
            Icon image11 = (Icon) ResourceHelper.GetIcon32("AM1A_offline");
            this.imageList32.Images.Add("AM1A_offline.ico", image11);
            // Images.Add appends to the end of the collection, so the position of each icon
            // follows this call order. Inserting, removing or reordering a pair shifts the index
            // of every later icon, which affects code that picks images by index instead of by
            // key.
            Icon image12 = (Icon) ResourceHelper.GetIcon32("AM2_up");
            this.imageList32.Images.Add("AM2_up.ico", image12);
            Icon image13 = (Icon) ResourceHelper.GetIcon32("AM2_down");
            this.imageList32.Images.Add("AM2_down.ico", image13);
            Icon image14 = (Icon) ResourceHelper.GetIcon32("AM2_stop");
            this.imageList32.Images.Add("AM2_stop.ico", image14);
            Icon image15 = (Icon) ResourceHelper.GetIcon32("AM2_offline");
            this.imageList32.Images.Add("AM2_offline.ico", image15);
            Icon image16 = (Icon) ResourceHelper.GetIcon32("AM2_down_block");
            this.imageList32.Images.Add("AM2_down_block.ico", image16);
            Icon image17 = (Icon) ResourceHelper.GetIcon32("AM2L_on");
            this.imageList32.Images.Add("AM2L_on.ico", image17);
            Icon image18 = (Icon) ResourceHelper.GetIcon32("AM2L_off");
            this.imageList32.Images.Add("AM2L_off.ico", image18);
            Icon image19 = (Icon) ResourceHelper.GetIcon32("AM2L_offline");
            this.imageList32.Images.Add("AM2L_offline.ico", image19);
            Icon image20 = (Icon) ResourceHelper.GetIcon32("AM2LC_on");
            this.imageList32.Images.Add("AM2LC_on.ico", image20);
            Icon image21 = (Icon) ResourceHelper.GetIcon32("AM2LC_off");
            this.imageList32.Images.Add("AM2LC_off.ico", image21);
            Icon image22 = (Icon) ResourceHelper.GetIcon32("AM2LC_offline");
            this.imageList32.Images.Add("AM2LC_offline.ico", image22);
            Icon image23 = (Icon) ResourceHelper.GetIcon32("AM2LC_alarm");
            this.imageList32.Images.Add("AM2LC_alarm.ico", image23);
            Icon image24 = (Icon) ResourceHelper.GetIcon32("AMD_on");
            this.imageList32.Images.Add("AMD_on.ico", image24);
            Icon image25 = (Icon) ResourceHelper.GetIcon32("AMD_off");
            this.imageList32.Images.Add("AMD_off.ico", image25);
            Icon image26 = (Icon) ResourceHelper.GetIcon32("AMD_offline");
            this.imageList32.Images.Add("AMD_offline.ico", image26);
            // The switch entries come in pairs: a base name and the same name with "_offline"
            // appended. If a new base icon is added, its offline counterpart has to be added as
            // well wherever lookups build the key by appending that suffix.
            Icon image27 = (Icon) ResourceHelper.GetIcon32("Switch_marked");
            this.imageList32.Images.Add("Switch_marked.ico", image27);
            Icon image28 = (Icon) ResourceHelper.GetIcon32("Switch_marked_offline");
            this.imageList32.Images.Add("Switch_marked_offline.ico", image28);
            Icon image29 = (Icon) ResourceHelper.GetIcon32("Switch_unmarked");
            this.imageList32.Images.Add("Switch_unmarked.ico", image29);
            Icon image30 = (Icon) ResourceHelper.GetIcon32("Switch_unmarked_offline");
            this.imageList32.Images.Add("Switch_unmarked_offline.ico", image30);
            Icon image31 = (Icon) ResourceHelper.GetIcon32("Switch_rocker");
            this.imageList32.Images.Add("Switch_rocker.ico", image31);
            Icon image32 = (Icon) ResourceHelper.GetIcon32("Switch_rocker_offline");
            this.imageList32.Images.Add("Switch_rocker_offline.ico", image32);
            Icon image33 = (Icon) ResourceHelper.GetIcon32("Switch_reverse");
            this.imageList32.Images.Add("Switch_reverse.ico", image33);
            Icon image34 = (Icon) ResourceHelper.GetIcon32("Switch_reverse_offline");
            this.imageList32.Images.Add("Switch_reverse_offline.ico", image34);
            Icon image35 = (Icon) ResourceHelper.GetIcon32("SM1LT_unmarked");
            this.imageList32.Images.Add("SM1LT_unmarked.ico", image35);
            Icon image36 = (Icon) ResourceHelper.GetIcon32("SM1LT_unmarked_offline");
            this.imageList32.Images.Add("SM1LT_unmarked_offline.ico", image36);
            Icon image37 = (Icon) ResourceHelper.GetIcon32("SM1LT_rocker");
            this.imageList32.Images.Add("SM1LT_rocker.ico", image37);
            Icon image38 = (Icon) ResourceHelper.GetIcon32("SM1LT_rocker_offline");
            this.imageList32.Images.Add("SM1LT_rocker_offline.ico", image38);
            Icon image39 = (Icon) ResourceHelper.GetIcon32("SM1LT_reverse");
            this.imageList32.Images.Add("SM1LT_reverse.ico", image39);
            Icon image40 = (Icon) ResourceHelper.GetIcon32("SM1LT_reverse_offline");
            this.imageList32.Images.Add("SM1LT_reverse_offline.ico", image40);
            Icon image41 = (Icon) ResourceHelper.GetIcon32("SM1LT_marked");
            this.imageList32.Images.Add("SM1LT_marked.ico", image41);
            Icon image42 = (Icon) ResourceHelper.GetIcon32("SM1LT_marked_offline");
            this.imageList32.Images.Add("SM1LT_marked_offline.ico", image42);
            // The four state names below, each with an "_offline" variant, give eight separate
            // keys for the same base name.
            Icon image43 = (Icon) ResourceHelper.GetIcon32("SM1X_on");
            this.imageList32.Images.Add("SM1X_on.ico", image43);
            Icon image44 = (Icon) ResourceHelper.GetIcon32("SM1X_on_offline");
            this.imageList32.Images.Add("SM1X_on_offline.ico", image44);
            Icon image45 = (Icon) ResourceHelper.GetIcon32("SM1X_off");
            this.imageList32.Images.Add("SM1X_off.ico", image45);
            Icon image46 = (Icon) ResourceHelper.GetIcon32("SM1X_off_offline");
            this.imageList32.Images.Add("SM1X_off_offline.ico", image46);
            Icon image47 = (Icon) ResourceHelper.GetIcon32("SM1X_reverse_on");
            this.imageList32.Images.Add("SM1X_reverse_on.ico", image47);
            Icon image48 = (Icon) ResourceHelper.GetIcon32("SM1X_reverse_on_offline");
            this.imageList32.Images.Add("SM1X_reverse_on_offline.ico", image48);
            Icon image49 = (Icon) ResourceHelper.GetIcon32("SM1X_reverse_off");
            this.imageList32.Images.Add("SM1X_reverse_off.ico", image49);
            Icon image50 = (Icon) ResourceHelper.GetIcon32("SM1X_reverse_off_offline");
            this.imageList32.Images.Add("SM1X_reverse_off_offline.ico", image50);
            Icon image51 = (Icon) ResourceHelper.GetIcon32("Switch_multi_rocker");
            this.imageList32.Images.Add("Switch_multi_rocker.ico", image51);
            Icon image52 = (Icon) ResourceHelper.GetIcon32("Switch_multi_rocker_offline");
            this.imageList32.Images.Add("Switch_multi_rocker_offline.ico", image52);
            Icon image53 = (Icon) ResourceHelper.GetIcon32("Switch_multi_reverse");
            this.imageList32.Images.Add("Switch_multi_reverse.ico", image53);
            Icon image54 = (Icon) ResourceHelper.GetIcon32("Switch_multi_reverse_offline");
            this.imageList32.Images.Add("Switch_multi_reverse_offline.ico", image54);
            Icon image55 = (Icon) ResourceHelper.GetIcon32("Switch_multi_marked");
            this.imageList32.Images.Add("Switch_multi_marked.ico", image55);
            Icon image56 = (Icon) ResourceHelper.GetIcon32("Switch_multi_marked_offline");
            this.imageList32.Images.Add("Switch_multi_marked_offline.ico", image56);
            Icon image57 = (Icon) ResourceHelper.GetIcon32("Switch_multi_unmarked");
            this.imageList32.Images.Add("Switch_multi_unmarked.ico", image57);
            Icon image58 = (Icon) ResourceHelper.GetIcon32("Switch_multi_unmarked_offline");
            this.imageList32.Images.Add("Switch_multi_unmarked_offline.ico", image58);
            Icon image59 = (Icon) ResourceHelper.GetIcon32("Sm3");
            this.imageList32.Images.Add("Sm3.ico", image59);
            Icon image60 = (Icon) ResourceHelper.GetIcon32("Sm3_offline");
            this.imageList32.Images.Add("Sm3_offline.ico", image60);
            Icon image61 = (Icon) ResourceHelper.GetIcon32("SMTMP");
            this.imageList32.Images.Add("SMTMP.ico", image61);
            Icon image62 = (Icon) ResourceHelper.GetIcon32("SMTMP_offline");
            this.imageList32.Images.Add("SMTMP_offline.ico", image62);
            // In this group the resource names keep their own capitalisation, for example
            // "Rf_gateway" next to "RF_channel". The keys copy that spelling exactly, so a lookup
            // needs the same capitalisation.
            Icon image63 = (Icon) ResourceHelper.GetIcon32("Rf_gateway");
            this.imageList32.Images.Add("Rf_gateway.ico", image63);
            Icon image64 = (Icon) ResourceHelper.GetIcon32("Rf_gateway_offline");
            this.imageList32.Images.Add("Rf_gateway_offline.ico", image64);
            Icon image65 = (Icon) ResourceHelper.GetIcon32("RF_channel");
            this.imageList32.Images.Add("RF_channel.ico", image65);
            Icon image66 = (Icon) ResourceHelper.GetIcon32("RF_channel_offline");
            this.imageList32.Images.Add("RF_channel_offline.ico", image66);
            Icon image67 = (Icon) ResourceHelper.GetIcon32("Serial_gateway");
            this.imageList32.Images.Add("Serial_gateway.ico", image67);
            Icon image68 = (Icon) ResourceHelper.GetIcon32("Serial_gateway_offline");
            this.imageList32.Images.Add("Serial_gateway_offline.ico", image68);
            Icon image69 = (Icon) ResourceHelper.GetIcon32("Serial_channel");
            this.imageList32.Images.Add("Serial_channel.ico", image69);
            Icon image70 = (Icon) ResourceHelper.GetIcon32("Serial_channel_offline");
            this.imageList32.Images.Add("Serial_channel_offline.ico", image70);
            Icon image71 = (Icon) ResourceHelper.GetIcon32("Lon_device");
            this.imageList32.Images.Add("Lon_device.ico", image71);
            Icon image72 = (Icon) ResourceHelper.GetIcon32("Foreign_domain");
            this.imageList32.Images.Add("Foreign_domain.ico", image72);
            Icon image73 = (Icon) ResourceHelper.GetIcon32("Domain_uncfg");
            this.imageList32.Images.Add("Domain_uncfg.ico", image73);
            // "Sienna_generic" and "Domain_uncfg" are loaded like every other entry. Nothing in
            // this method picks between icons; it only makes them available under their keys.
            Icon image74 = (Icon) ResourceHelper.GetIcon32("Sienna_generic");
            this.imageList32.Images.Add("Sienna_generic.ico", image74);
            Icon image75 = (Icon) ResourceHelper.GetIcon32("AM2D_dimmed");
            this.imageList32.Images.Add("AM2D_dimmed.ico", image75);
            Icon image76 = (Icon) ResourceHelper.GetIcon32("AM2D_alarm");
            this.imageList32.Images.Add("AM2D_alarm.ico", image76);
            Icon image77 = (Icon) ResourceHelper.GetIcon32("RPT_cfg");
            this.imageList32.Images.Add("RPT_cfg.ico", image77);
            Icon image78 = (Icon) ResourceHelper.GetIcon32("RPT_offline");
            this.imageList32.Images.Add("RPT_offline.ico", image78);
            Icon image79 = (Icon) ResourceHelper.GetIcon32("Sm3_multi");
            this.imageList32.Images.Add("Sm3_multi.ico", image79);
            Icon image80 = (Icon) ResourceHelper.GetIcon32("Sm3_multi_offline");
            this.imageList32.Images.Add("Sm3_multi_offline.ico", image80);
            Icon image81 = (Icon) ResourceHelper.GetIcon32("Enocean_gateway");
            this.imageList32.Images.Add("Enocean_gateway.ico", image81);
            // This is the last pair, which makes 82 icons in total. The method has no guard
            // against running twice, so a second call would add every key again on top of the
            // first set.
            Icon image82 = (Icon) ResourceHelper.GetIcon32("Enocean_gateway_offline");
            this.imageList32.Images.Add("Enocean_gateway_offline.ico", image82);
        }
        
        /// <summary>
        /// The attribute lets exception handlers in this method see corrupted-state exceptions. The
        /// method itself has only try/finally and no catch.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            // For disposing true, the return inside the try means the base.Dispose(false) call
            // further down is never reached. The base class is therefore disposed exactly once,
            // with true.
            if (disposing) {
                try {
                    // DisposeComponents runs first, while the base Form has not yet been disposed.
                    this.DisposeComponents();
                    return;
                }
                finally {
                    // Because this is in finally, base.Dispose(true) runs even when
                    // DisposeComponents throws. The exception then continues to the caller after
                    // the base disposal.
                    base.Dispose(true);
                }
            }
            // This is reached only when disposing is false, and then DisposeComponents is skipped.
            base.Dispose(false);
        }

        // Fields
        public static ProgramMode m_programMode = ProgramMode.NORMAL;
        /// <summary>
        /// The caption text is read once, when the type is initialised, and is not refreshed
        /// afterwards. If ResourceHelper.GetString throws here, the error appears as a
        /// TypeInitializationException on first use of the type.
        /// </summary>
        public static string m_name = ResourceHelper.GetString("txt_blueprint_caption");
    }
}
