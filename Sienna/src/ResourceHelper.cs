using System;
using System.Text;
using System.Resources;
using System.Reflection;
using System.Threading;
using System.Globalization;
using System.Drawing;

/// <summary>
/// Every public accessor calls GetInstance first, so the static managers are filled before their
/// first use.
/// </summary>
internal class ResourceHelper
{
	/// <summary>
	/// RessourceManager für Ressource-Datein öffnen und freigeben nach Gebrauch der Ressource
	/// Konstruktor: eine Instanz des ResourceManagers in dieser Klasse wird erzeugt
	/// die Resourcen-Datei wird den ResourceManagers übergeben
	/// </summary>

	// static flag of instance
	private static ResourceHelper m_instance = null;

	// ResourceManagers static
	private static ResourceManager m_rmStr;
	private static ResourceManager m_rmIcon;
	private static ResourceManager m_rmIcon24;
	private static ResourceManager m_rmIcon32;
	private static ResourceManager m_rmIcon96;

	/// <summary>
	/// The constructor writes static fields. Base names must match the embedded resource names, and
	/// a mismatch only surfaces as MissingManifestResourceException at the first lookup, not here.
	/// </summary>
	ResourceHelper()
	{
		// Initialz. des RessourceManager
		// lade Resource-Datei in RessourcenManager
		m_rmStr = new System.Resources.ResourceManager("Sienna.StringConstants", Assembly.GetExecutingAssembly());
		m_rmIcon = new System.Resources.ResourceManager("Sienna.AppIcons", Assembly.GetExecutingAssembly());
		m_rmIcon24 = new System.Resources.ResourceManager("Sienna.AppIcons24", Assembly.GetExecutingAssembly());
		m_rmIcon32 = new System.Resources.ResourceManager("Sienna.AppIcons32", Assembly.GetExecutingAssembly());
		m_rmIcon96 = new System.Resources.ResourceManager("Sienna.AppIcons96", Assembly.GetExecutingAssembly());
	}

//*** get Singleton instance of ressource manager ***************
	private static ResourceHelper GetInstance()
	{
		// The instance is created on the first call and reused on every later call.
		if (m_instance == null)
		{
			m_instance = new ResourceHelper();
		}
		return m_instance;
	}

//*** get string value ****************************************
	public static string GetString(string name)
	{
		string ret = null;
		Exception ex = null;

		if (GetInstance() == null) return null;
		// fixed, always CultureInfo ("de", false)
		Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("de", false);
		CultureInfo ci = Thread.CurrentThread.CurrentUICulture;
		try
		{
			// If there are no German satellite resources, lookup falls back to the neutral
			// resources. An unknown name returns null rather than throwing.
			ret = m_rmStr.GetString(name, ci);
		}
		catch (Exception e)
		{
			ex = e;
			string str = ex.TargetSite.Name;
			// After any exception, callers receive "XX" instead of the exception.
			ret = "XX";
		}
		return ret;
	}

	// Common Info *******************************************************
	//*** get Application-Titel ******************************************
	public static string GetCaption()
	{
		if (GetInstance() == null) return null;
		// No explicit culture is passed, so the current UI culture of the calling thread decides
		// which resource is used.
		return m_rmStr.GetString("Sienna_caption");
	}

//*** get ProcessName ******************************************
	public static string GetProcessName()
	{
		if (GetInstance() == null) return null;
		return m_rmStr.GetString("Sienna_process_name");
	}

	//*** get Ortsangabe *************************************************
	public static string GetLocationTxt()
	{
		if (GetInstance() == null) return null;
		return m_rmStr.GetString("Sienna_location");
	}

	//*** get Wurzelkonten-Titel *****************************************
	public static string GetRootNodeTxt()
	{
		if (GetInstance() == null) return null;
		return m_rmStr.GetString("Sienna_root_node");
	}

	//*** get ProgrammName **********************************************
	public static string GetProgramName()
	{
		if (GetInstance() == null) return null;
		return m_rmStr.GetString("Sienna_program_name");
	}

	//*** get Programmversion *******************************************
	public static string GetProgramVersion()
	{
		if (GetInstance() == null) return null;
		return m_rmStr.GetString("Sienna_program_ver");
	}

	//*** get Copyright **************************************************
	public static string GetCopyright()
	{
		if (GetInstance() == null) return null;
		return m_rmStr.GetString("Sienna_copyright");
	}

	//*** get Common-Image icon object *******************
	public static object GetImage(string name)
	{
		if (GetInstance() == null) return null;
		// Returns null for an unknown name. Callers must cast the result to the stored type, such
		// as Icon or Image.
		return m_rmIcon.GetObject(name);
	}


	//*** get AppIcon ****************************************
	public static object GetAppIcon()
	{
		if (GetInstance() == null) return null;
		return m_rmIcon.GetObject("Sienna_app");
	}

	//*** get Common 24*24 icon object *******************
	public static object GetIcon24(string name)
	{
		// The 24, 32 and 96 managers read separate resource files, so one name must exist in each
		// file where that size is requested.
		if (GetInstance() == null) return null;
		return m_rmIcon24.GetObject(name);
	}

	//*** get Common 32*32 icon object *******************
	public static object GetIcon32(string name)
	{
		if (GetInstance() == null) return null;
		return m_rmIcon32.GetObject(name);
	}

	//*** get Common 96*96 icon object *******************
	public static object GetIcon96(string name)
	{
		if (GetInstance() == null) return null;
		return m_rmIcon96.GetObject(name);
	}

	//*** get Blueprint-image object *****************
	public static object GetBlueprintImage()
	{
		if (GetInstance() == null) return null;
		return m_rmIcon.GetObject("Sienna_bckg");
	}

	//*** get Device Set Label
	public static string GetDeviceSetLabel()
	{
		if (GetInstance() == null) return null;
		return m_rmStr.GetString("txt_eLabel");
	}

	//*** get Group Label
	public static string GetGroupLabel()
	{
		if (GetInstance() == null) return null;
		return m_rmStr.GetString("txt_gLabel");
	}

	//*** get Group Error
	public static string GetGroupError()
	{
		if (GetInstance() == null) return null;
		return m_rmStr.GetString("error_invalid_group");
	}
}
