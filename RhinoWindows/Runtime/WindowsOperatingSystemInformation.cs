/*
 * Reads Windows version details from the CurrentVersion key in the 64-bit registry view. Each
 * property reopens the registry on every read.
 */
using System;
using Microsoft.Win32;
using Rhino.Runtime;

namespace RhinoWindows.Runtime
{
  class WindowsOperatingSystemInformation : IOperatingSystemInformation
  {
    /// <summary>
    /// Returns "Unknown" when a key cannot be opened or an exception occurs. A missing or
    /// non-string value returns null through the "as string" cast.
    /// </summary>
    string GetOperatingSystemInfo(string key)
    {
      try
      {
        using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
        {
          if (baseKey == null) return "Unknown";
          using (RegistryKey currentVersionKey = baseKey.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion"))
          {
            if (currentVersionKey == null) return "Unknown";
            return currentVersionKey.GetValue(key) as string;
          }
        }
      }
      catch (Exception)
      {
        return "Unknown";
      }
    }

    public string InstallationType 
    { 
      get { return GetOperatingSystemInfo("InstallationType"); }
    }
    
    public string Edition
    {
      get { return GetOperatingSystemInfo("EditionID"); }
    }
    public string ProductName
    {
      get { return GetOperatingSystemInfo("ProductName"); }
    }
    public string Version
    {
      get { return GetOperatingSystemInfo("CurrentVersion"); }
    }
    public string BuildNumber
    {
      get { return GetOperatingSystemInfo("CurrentBuildNumber"); }
    }
  }
}
