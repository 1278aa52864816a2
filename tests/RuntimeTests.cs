/*
 * Checks the RhinoWindows runtime services against the machine's real registry. The tests cover
 * the user e-mail read from a current-user key, the implementation the service locator picks for
 * each interface, the operating system details read from the CurrentVersion key, the per-file
 * settings-write counters, and two host calls that go through the native library. Each test that
 * writes to the registry removes its values in a finally block.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Rhino.Runtime;
using RhinoWindows.Runtime;
using Xunit;

namespace RhinoWindows.Tests
{
  /// <summary>
  /// The jobs that run without WPF; one class, so the tests that write the registry run one at a time.
  /// </summary>
  public class RuntimeTests
  {
    [Fact]
    public void UserEmailIsReadFromTheUsersKey()
    {
      // Initialization.UserEmail is expected to read the email value under this key.
      using (var key = Registry.CurrentUser.CreateSubKey(@"Software\TelteRa"))
      {
        key.SetValue("email", "user@example.com");
        try
        {
          Assert.Equal("user@example.com", Initialization.UserEmail);
        }
        finally
        {
          key.DeleteValue("email");
        }
      }
    }

    [Fact]
    public void ServiceLocatorCreatesTheServiceThatFitsTheType()
    {
      var locator = new ServiceLocator();
      Assert.IsType<WinSettingsWriteErrorService>(locator.GetService<ISettingsWriteErrorService>());
      Assert.IsType<WindowsOperatingSystemInformation>(locator.GetService<IOperatingSystemInformation>());
      // The licence client is loaded from the ZooClient assembly, so the test checks only the name
      // of the assembly it comes from.
      Assert.Equal("ZooClient", locator.GetService<IZooClientUtilities>().GetType().Assembly.GetName().Name);
      // An interface the locator has no service for gives null rather than throwing.
      Assert.Null(locator.GetService<IDisposable>());
    }

    [Fact]
    public void OperatingSystemInformationIsReadFromTheCurrentVersionKey()
    {
      const string path = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";
      var info = new ServiceLocator().GetService<IOperatingSystemInformation>();
      using (var machine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
      {
        // The test needs the 64-bit CurrentVersion key to be absent at the start, so that the
        // first read falls back to Unknown.
        Assert.Null(machine.OpenSubKey(path));
        Assert.Equal("Unknown", info.ProductName);
        try
        {
          using (var key = machine.CreateSubKey(path))
          {
            key.SetValue("ProductName", "Test OS");
            key.SetValue("CurrentBuildNumber", "19045");
          }
          // The same info object sees the values written after it was created, so the key must be
          // read on each property access.
          Assert.Equal("Test OS", info.ProductName);
          Assert.Equal("19045", info.BuildNumber);
          // Edition was never written, so a missing value reads null here, unlike ProductName,
          // which falls back to Unknown.
          Assert.Null(info.Edition);
        }
        finally
        {
          machine.DeleteSubKeyTree(path, false);
        }
      }
    }

    [Fact]
    public void SettingsWritesAreCountedOnlyForFilesThatFailed()
    {
      var service = new ServiceLocator().GetService<ISettingsWriteErrorService>();
      string fileName = Path.Combine(Path.GetTempPath(), $"settings-{Guid.NewGuid()}.xml");
      try
      {
        service.LogSuccess(fileName);
        service.GeErrorInfo(fileName, out int successCount, out int failureCount);
        // A success logged before any failure writes nothing, so both counters still read 0.
        Assert.Equal((0, 0), (successCount, failureCount));

        for (int i = 0; i < 3; i++)
          service.LogFailure(fileName, new IOException("Access denied"));
        service.GeErrorInfo(fileName, out successCount, out failureCount);
        Assert.Equal((0, 3), (successCount, failureCount));

        service.LogSuccess(fileName);
        service.GeErrorInfo(fileName, out successCount, out failureCount);
        // Once the file has failed, a later success is counted, giving (1, 3).
        Assert.Equal((1, 3), (successCount, failureCount));
      }
      finally
      {
        // The subkey is named from the file name alone; passing false stops a missing key from
        // throwing.
        Registry.CurrentUser.DeleteSubKeyTree($@"{RhinoBuildConstants.RegistryRoot}\SettingsWriteErrors\{Path.GetFileName(fileName)}", false);
      }
    }

    [Fact]
    public void HostCallsGoThroughTheNativeSide()
    {
      Assert.Equal($@"{RhinoBuildConstants.RegistryRoot}\Plug-Ins", Runtime.HostUtils.GetRhinoPlugInsRegistryPath(false));
      // With fullPath true, the same path gains the HKEY_CURRENT_USER prefix.
      Assert.Equal($@"HKEY_CURRENT_USER\{RhinoBuildConstants.RegistryRoot}\Plug-Ins", Runtime.HostUtils.GetRhinoPlugInsRegistryPath(true));
      Assert.True(Runtime.HostUtils.RunRhinoScript("_Line 0,0,0 10,0,0"));
      // An empty script reports failure.
      Assert.False(Runtime.HostUtils.RunRhinoScript(""));
    }
  }
}
