/*
 * Keeps per-file success and failure counts for settings writes in the registry. Once failures
 * become frequent enough, it shows an error dialog for that file once per process.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using Rhino.Runtime;
using RhinoWindows.Runtime;

namespace RhinoWindows.Runtime
{
  class WinSettingsWriteErrorService : ISettingsWriteErrorService
  {
    /// <summary>
    /// Static so the once-per-file rule holds even though each service request makes a new
    /// instance.
    /// </summary>
    static readonly List<string> g_displayed = new List<string>();
    public void GeErrorInfo(string fileName, out int successCount, out int failureCount)
    {
      var registryKey = SettingsWriteErrorRegistry.GetRegistryKey(fileName);
      SettingsWriteErrorRegistry.CountersFromRegistryKey(registryKey, out successCount, out failureCount);
    }

    public void LogSuccess(string fileName)
    {
      int successCount, failureCount;
      WriteErrorInfo(fileName, true, out successCount, out failureCount);
    }

    public void LogFailure(string fileName, Exception exception)
    {
      int successCount, failureCount;
      if (!WriteErrorInfo(fileName, false, out successCount, out failureCount))
        return;
      bool displayError = false;
      // At least 10 failures are required before anything is shown. For example, 10 failures
      // against 40 successes gives 0.25 and is shown, while 10 against 60 gives about 0.17 and is
      // not.
      if (failureCount < 10)
        return;
      if (successCount < 1)
        displayError = true;
      else
        displayError = ((float)failureCount / successCount >= .2f);

      if (displayError && !g_displayed.Contains(fileName))
      {
        g_displayed.Add(fileName);
        SettingsWriteErrorPanel.ShowErrorDialog(fileName, successCount, failureCount, exception);
      }
    }

    /// <summary>
    /// Returns counts after the increment. Success is not recorded for a file that has no key yet,
    /// so files that never failed get no entry. Any exception yields -1 for both counts and false.
    /// </summary>
    bool WriteErrorInfo(string fileName, bool successful, out int successCount, out int failureCount)
    {
      try
      {
        if (successful && null == SettingsWriteErrorRegistry.GetRegistryKey(fileName))
        {
          failureCount = successCount = 0;
          return false;
        }
        var registryKey = SettingsWriteErrorRegistry.GetRegistryKey(fileName, true);
        if (null == registryKey)
        {
          failureCount = successCount = 0;
          return false;
        }
          
        SettingsWriteErrorRegistry.CountersFromRegistryKey(registryKey, out successCount, out failureCount);
        // The pre-increment updates the out value, so callers see the new count.
        SettingsWriteErrorRegistry.SetCounter(registryKey, successful, successful ? ++successCount : ++failureCount);
        return true;
      }
      catch
      {
        failureCount = successCount = -1;
        return false;
      }
    }
  }
}
