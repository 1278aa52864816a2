using System;
using Rhino.Runtime.InteropWrappers;
using UnsafeNativeMethods = RhinoWindows.Interop.UnsafeNativeMethods;

namespace RhinoWindows.Runtime
{
  /// <summary>
  /// HostUtils are functions that are Windows specific
  /// </summary>
  public static class HostUtils
  {
    /// <summary>
    /// Runs a script in the command line
    /// </summary>
    /// <param name="script"></param>
    /// <returns></returns>
    public static bool RunRhinoScript(string script)
    {
      return UnsafeNativeMethods.RHC_RhRunRhinoScript(script);
    }

    public static string GetRhinoPlugInsRegistryPath(bool fullPath)
    {
      // The native call fills the wrapper's buffer, which is read back before the using block
      // disposes it.
      using (var sh = new StringWrapper())
      {
        UnsafeNativeMethods.CRhinoApp_GetRhinoPlugInsRegistryPath(fullPath, sh.ConstPointer);
        return sh.ToString();
      }
    }

    public static string RoamingProfileCurrentLanguageFolder
    {
      get
      {
        // The native side writes the folder path into the wrapper's buffer.
        using (var sh = new StringWrapper())
        {
          UnsafeNativeMethods.CRhinoFileUtilities_GetRhinoRoamingProfileCurrentLanguageFolder(sh.ConstPointer);
          return sh.ToString();
        }
      }
    }
  }
}
