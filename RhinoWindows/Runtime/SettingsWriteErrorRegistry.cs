using System.IO;
using Microsoft.Win32;

namespace RhinoWindows.Runtime
{
  /// <summary>
  /// The per-file counters of settings writes, kept under
  /// HKEY_CURRENT_USER\{RegistryRoot}\SettingsWriteErrors in one subkey per file, named from the
  /// file's name.
  /// </summary>
  static class SettingsWriteErrorRegistry
  {
    const string SuccessCountName = "SuccessCount";
    const string FailureCountName = "FailureCount";

    static string KeyPath(string fileName)
    {
      return $@"{RhinoBuildConstants.RegistryRoot}\SettingsWriteErrors\{Path.GetFileName(fileName)}";
    }

    /// <summary>
    /// The file's key, read only; null when the file has none.
    /// </summary>
    public static RegistryKey GetRegistryKey(string fileName)
    {
      return Registry.CurrentUser.OpenSubKey(KeyPath(fileName));
    }

    /// <summary>
    /// The file's key; a writable one is created when missing.
    /// </summary>
    public static RegistryKey GetRegistryKey(string fileName, bool writable)
    {
      return writable ? Registry.CurrentUser.CreateSubKey(KeyPath(fileName)) : GetRegistryKey(fileName);
    }

    /// <summary>
    /// A counter not yet written, or a missing key, reads 0.
    /// </summary>
    public static void CountersFromRegistryKey(RegistryKey key, out int successCount, out int failureCount)
    {
      successCount = key?.GetValue(SuccessCountName) as int? ?? 0;
      failureCount = key?.GetValue(FailureCountName) as int? ?? 0;
    }

    public static void SetCounter(RegistryKey key, bool successful, int value)
    {
      key.SetValue(successful ? SuccessCountName : FailureCountName, value, RegistryValueKind.DWord);
    }
  }
}
