/// <summary>
/// Holds compile-time identity for one product build: version numbers and strings, build time
/// parts, release flags and license GUIDs. The registry path and the current and previous license
/// GUIDs derive from these constants, so editing MAJOR_VERSION or the commercial GUIDs changes them
/// too.
/// </summary>
internal static class RhinoBuildConstants
{
  public const string VERSION_STRING = "7.0.20168.13075";
  public const string MAJOR_MINOR_VERSION_STRING = "7.0";
  public const string MAJOR_VERSION_STRING = "7";
  public const int MAJOR_VERSION = 7;
  public const int MINOR_VERSION = 0;
  public const int YEAR = 2020;
  public const int MONTH = 6;
  public const int DAY_OF_MONTH = 16;
  public const int HOUR = 13;
  public const int MINUTE = 7;
  public const bool PRE_RELEASE = true;
  public const bool USE_COMMERCIAL_LICENSE = false;
  public const string GoogleAnalyticsRhinoTrackingID = "UA-00000000-0";

  /// <summary>
  /// Combines MAJOR_VERSION with a fixed ".0", so it gives the 7.0 key whatever MINOR_VERSION
  /// holds.
  /// </summary>
  public static string RegistryRoot => $@"Software\TelteRa\Rhinoceros\{MAJOR_VERSION}.0";

  public static readonly System.Guid LICENSE_GUID_V6_COMMERCIAL = new System.Guid("55500D41-3A41-4474-99B3-684032A4F4DF");
  public static readonly System.Guid LICENSE_GUID_V7_COMMERCIAL = new System.Guid("59FF75C9-9C71-4EF8-A290-6B590F3FC63A");
  public static readonly System.Guid LICENSE_GUID_V6_WIP = new System.Guid("06BB1079-5A56-47A1-AD6D-0B45183D894B");

  /// <summary>
  /// Static readonly initializers run in textual order, so these two must stay below the GUIDs they
  /// copy.
  /// </summary>
  public static readonly System.Guid LICENSE_GUID_THIS_VERSION = LICENSE_GUID_V7_COMMERCIAL;
  public static readonly System.Guid LICENSE_GUID_PREV_VERSION = LICENSE_GUID_V6_COMMERCIAL;

}
