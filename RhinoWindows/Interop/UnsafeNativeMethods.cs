/*
 * Declares P/Invoke entry points: two Win32 window calls from user32.dll and three calls into the
 * host's native library, which take their strings as UTF-16.
 */
using System;
using System.Runtime.InteropServices;

namespace RhinoWindows.Interop
{
  static class UnsafeNativeMethods
  {
    /// <summary>
    /// The host's native library.
    /// </summary>
    const string Host = "rhinohost";

    [DllImport("user32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool IsWindow(IntPtr hWnd);

    [DllImport("user32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool DestroyWindow(IntPtr hWnd);

    /// <summary>
    /// This return has no MarshalAs attribute, so it uses the default marshalling for bool, which
    /// is the four-byte Win32 BOOL.
    /// </summary>
    [DllImport(Host, CharSet = CharSet.Unicode)]
    internal static extern bool RHC_RhRunRhinoScript(string script);

    [DllImport(Host, CharSet = CharSet.Unicode)]
    internal static extern void CRhinoApp_GetRhinoPlugInsRegistryPath(bool fullPath, IntPtr pString);

    [DllImport(Host, CharSet = CharSet.Unicode)]
    internal static extern void CRhinoFileUtilities_GetRhinoRoamingProfileCurrentLanguageFolder(IntPtr pString);
  }
}
