using System;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Threading;
using WelsaTro;
using System.Diagnostics;

// ********************************************
// Class for utilities purpose
//*********************************************
internal class AppUtils
{
//- public:	static Utils data - point
	public static bool m_domain_secure_off  = false;
	public static bool m_show_message_window = true;
	public static bool m_test_tools_on = false;
	public static bool m_commTest = false;
	public static EventLog m_eventLog = new EventLog();

	public static string[] GrpNameArray = new string[27];

	// fill group name mapping: index 0 is invalid, 1 ... 26 are A ... Z
	static AppUtils()
	{
		GrpNameArray[0] = "not valid";
		for (int i = 1; i < GrpNameArray.Length; i++)
		{
			GrpNameArray[i] = System.Convert.ToString((char)('A' + i - 1));
		}
	}

//- public:	Methodes
	public static void OnUnhandled(Object sender, System.Threading.ThreadExceptionEventArgs e)
	{
		string str, errorMsg;
		str = e.Exception.Source + "::" + ResourceHelper.GetString("error_global_exception");

		errorMsg = e.Exception.ToString();
		// Shows the full exception text, including the stack trace, and then ends the message loop
		// of the current thread.
		MessageBox.Show(errorMsg, ResourceHelper.GetCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
		// - close application
		Application.ExitThread();
	}

	//*** get index image index for image list position "Root node" ***
	public static int GetRootImageIndex()
	{
		return (SiennaDeviceUtils.GetImageId("SYSTEM"));
	}

	//*** get index image index for image list position "device set" ***
	public static int GetDeviceSetImageIndex()
	{
		return (SiennaDeviceUtils.GetImageId("DEVICESET"));
	}

//*** get index image index for image list position "group" ***
	public static int GetGroupImageIndex()
	{
		return (SiennaDeviceUtils.GetImageId("GROUP"));
	}

//*** get String mask format for input text box ***
	public static string GetTextBoxMask()
	{
		// In MaskedTextBox syntax this means three required digits, which is enough for the
		// sub-group upper limit of 127.
		return "000";
	}

//*** get upper limit for group ***
	public static int GetUpperLimitGAddr(bool rfeDevice)
	{
		//A ... Z
		int upLimit;
		if(!rfeDevice)
		{
			// With start value 1, the range 1 to 26 maps onto A to Z in GrpNameArray.
			upLimit = 26;
		}
		else
		{
			// - initial set rFE-Device by registration and configration parameter
			// 16 groups for mulit display rFE-Device
			upLimit = 15;
		}
		return (upLimit);
	}

	//*** get start value for group ***
	public static int GetStartValueGAddr()
	{
		// Starts at 1 because index 0 of GrpNameArray holds no group letter.
		return (1);
	}

	//*** get upper limit for sub-group ***
	public static int GetUpperLimitEAddr()
	{
		// 1 ... 128
		return (127);
	}

	//*** get range limit for group ***
	public static int GetRangeLimitGAddr()
	{
		return (16);
	}

	//*** group name mapping ***
	public static string GetGroupAddr(int groupAddr)
	{
		// groupAddr must be 0 to 26, otherwise an IndexOutOfRangeException is thrown. 0 yields the
		// placeholder text and 3 yields "C".
		return GrpNameArray[groupAddr];
	}
//*** get key base for Registry-Subkey ***
	public static string GetKeyBase()
	{
		// This is a relative path, so it resolves under whichever root hive the caller opens.
		return "SOFTWARE\\Velvedor\\SIENNAV5";
	}

    /// <summary>
    /// - convert nid_struct to nid_structs (for marshaling use
    /// </summary>
    /// <param name="nid"></param>
    /// <returns></returns>
    public static nid_structs ConvertNid(nid_struct nid)
    {
        // This copies the six fields one by one. A field added to either struct must be copied in
        // both overloads, or it silently keeps its default.
        nid_structs nids = new nid_structs();
        nids.nid_bit0 = nid.nid_bit0;
        nids.nid_bit1 = nid.nid_bit1;
        nids.nid_bit2 = nid.nid_bit2;
        nids.nid_bit3 = nid.nid_bit3;
        nids.nid_bit4 = nid.nid_bit4;
        nids.nid_bit5 = nid.nid_bit5;
        return nids;
    }

    /// <summary>
    /// - convert nid_structs to nid_struct
    /// </summary>
    /// <param name="nid"></param>
    /// <returns></returns>
    public static nid_struct ConvertNid(nid_structs nid)
    {
        nid_struct nids = new nid_struct();
        nids.nid_bit0 = nid.nid_bit0;
        nids.nid_bit1 = nid.nid_bit1;
        nids.nid_bit2 = nid.nid_bit2;
        nids.nid_bit3 = nid.nid_bit3;
        nids.nid_bit4 = nid.nid_bit4;
        nids.nid_bit5 = nid.nid_bit5;
        return nids;
    }
}
