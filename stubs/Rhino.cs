// Stand-in for the CAD host's SDK (not rebuilt here): the plain members that RhinoWindows calls, with
// the few calls by which the host itself drives them (named callbacks, log messages, open documents).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Rhino
{
  public static class RhinoApp
  {
    public static Version Version { get; } = new Version(RhinoBuildConstants.VERSION_STRING);
  }

  public class RhinoDoc
  {
    static readonly List<RhinoDoc> g_open_documents = new List<RhinoDoc>();

    public string Name { get; private set; }

    /// <summary>
    /// The host opens a document by name (null for an untitled one); it is listed from then on.
    /// </summary>
    public static RhinoDoc Open(string name)
    {
      var doc = new RhinoDoc { Name = name };
      g_open_documents.Add(doc);
      return doc;
    }

    public static RhinoDoc[] OpenDocuments() => g_open_documents.ToArray();
  }
}

namespace Rhino.Runtime
{
  public delegate void ExceptionReportDelegate(string source, Exception ex);

  public static class HostUtils
  {
    public enum LogMessageType { Unknown, Information, Warning, Error, Assert }

    public delegate void SendLogMessageToCloudDelegate(LogMessageType type, string className, string description, string message);

    public static event SendLogMessageToCloudDelegate OnSendLogMessageToCloud;

    public static event ExceptionReportDelegate OnExceptionReport;

    static readonly Dictionary<string, EventHandler> g_named_callbacks = new Dictionary<string, EventHandler>();

    public static void InitializeRhinoCommon() { }

    /// <summary>
    /// The host sends a log message to the cloud through the handlers of OnSendLogMessageToCloud.
    /// </summary>
    public static void SendLogMessageToCloud(LogMessageType type, string className, string description, string message)
    {
      OnSendLogMessageToCloud?.Invoke(type, className, description, message);
    }

    public static void RhinoCommonExceptionHandler(string source, object sender, Exception ex)
    {
      OnExceptionReport?.Invoke(source, ex);
    }

    public static void UnhandledThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
    {
      RhinoCommonExceptionHandler("System.Windows.Forms.Application.ThreadException", sender, e.Exception);
    }

    public static void RegisterNamedCallback(string name, EventHandler callback)
    {
      g_named_callbacks[name] = callback;
    }

    /// <summary>
    /// The host's native side calls a callback by the name it was registered under; false when there
    /// is none.
    /// </summary>
    public static bool ExecuteNamedCallback(string name, object sender, EventArgs args)
    {
      if (!g_named_callbacks.TryGetValue(name, out EventHandler callback))
        return false;
      callback(sender, args);
      return true;
    }
  }

  /// <summary>
  /// Usage statistics, set by the host; off until it turns them on.
  /// </summary>
  public static class Analytics
  {
    public static bool UsageStatisticsEnabled { get; set; }
    public static Guid UserId { get; set; }
  }

  public interface IPlatformServiceLocator
  {
    T GetService<T>() where T : class;
  }

  public interface IZooClientUtilities { }

  public interface ISettingsWriteErrorService
  {
    void GeErrorInfo(string fileName, out int successCount, out int failureCount);
    void LogSuccess(string fileName);
    void LogFailure(string fileName, Exception exception);
  }

  public interface IOperatingSystemInformation
  {
    string InstallationType { get; }
    string Edition { get; }
    string ProductName { get; }
    string Version { get; }
    string BuildNumber { get; }
  }
}

namespace Rhino.Runtime.InteropWrappers
{
  /// <summary>
  /// Owns a native buffer of Capacity UTF-16 characters, empty at first, that the host's native side
  /// fills through ConstPointer.
  /// </summary>
  public class StringWrapper : IDisposable
  {
    public const int Capacity = 1024;

    IntPtr m_ptr = Marshal.AllocHGlobal(Capacity * sizeof(char));

    public StringWrapper()
    {
      Marshal.WriteInt16(m_ptr, 0);
    }

    public IntPtr ConstPointer => m_ptr;

    public override string ToString() => Marshal.PtrToStringUni(m_ptr);

    public void Dispose()
    {
      Marshal.FreeHGlobal(m_ptr);
      m_ptr = IntPtr.Zero;
    }
  }
}

namespace Rhino.UI
{
  public interface IPanelsService { }

  public static class Fonts
  {
    /// <summary>
    /// The application's normal font; null until the host has set it.
    /// </summary>
    public static System.Drawing.Font NormalFont { get; set; }
  }
}

namespace Rhino.UI.Controls
{
  public class ViewportControl
  {
    public interface IViewportControlHandler { }
  }

  public class EtoCollapsibleSectionHolder : Eto.Forms.Panel
  {
    public class SectionContainer
    {
      public interface IHandler { }
    }
  }

  public class EtoCollapsibleSection : Eto.Forms.Panel { }

  public class CollapsibleSectionContainerHandler : EtoCollapsibleSectionHolder.SectionContainer.IHandler { }

  public class EtoExpanderHandler : Eto.Forms.ThemedControls.ThemedExpanderHandler { }
}

namespace Rhino.UI.Forms
{
  public class ColorListDialog
  {
    public interface IHandler { }
  }
}

namespace Rhino.UI.Runtime
{
  public static class Initialization
  {
    public static void Initialize() { }
  }

  public static class EtoStyles
  {
    public static void Apply(Eto.Platform platform) { }
  }

  public interface IPlatformService { }

  public interface IPlatformServiceExtension { }

  public static class PlatformServiceProvider
  {
    public static IPlatformService Service { get; set; }
  }

  public static class PlatformServiceProviderExtension
  {
    public static IPlatformServiceExtension Service { get; set; }
  }
}
