using System;
using System.Windows;
using RhinoWindows.Forms;
using Mindscape.Raygun4Net;
using Mindscape.Raygun4Net.Messages;
using Rhino.Runtime;
using Rhino.UI.Controls;
using RhinoWindows.Controls;
using Point = Eto.Drawing.Point;
using Size = Eto.Drawing.Size;
using Rhino.UI.Forms;
using Rhino.UI.Runtime;
using RhinoWindows.Runtime;
using RhinoWindows.WindowsLocalization;
using Font = System.Drawing.Font;
using UnsafeNativeMethods = RhinoWindows.Interop.UnsafeNativeMethods;

namespace RhinoWindows.Runtime
{
  public static class Initialization
  {
    /// <summary>
    /// Initialize RhinoCommon.  This function should be called before ANY use 
    /// of RhinoCommon in an external process. For Rhino plug-ins, this function
    /// is called when a plug-in is first loaded.
    /// </summary>
    /// <param name="s">The command line type</param>
    /// <returns>A value greater than zero if successful, 0 for failure.</returns>
    public static int Start(string s)
    {
      int rc = 1;
      // The flag is set before any work, so if setup fails part way the next call doesn't retry.
      if (!g_runtime_initialized)
      {
        g_runtime_initialized = true;
        // Headless mode skips the UI exception hooks and cloud log reporting.
        if (!"headless".Equals(s, StringComparison.Ordinal))
        {
          try
          {
            try
            {
              // SetUnhandledExceptionMode needs to be called before any Windows
              // Forms controls are created
              // http://msdn.microsoft.com/en-us/library/system.windows.forms.application.setunhandledexceptionmode.aspx
              System.Windows.Forms.Application.SetUnhandledExceptionMode(System.Windows.Forms.UnhandledExceptionMode.CatchException);
            }
            catch (InvalidOperationException)
            {
              // this call will throw an exception if called twice in the same process,
              // so just eat the exception because there is a valid case for calling Rhino.Runtime.Initialization.Initialize
              // when loading Rhino plug-ins that are also legacy RhinoScript enabled
            }
            System.Windows.Forms.Application.ThreadException += Rhino.Runtime.HostUtils.UnhandledThreadException;
            System.Windows.Threading.Dispatcher.CurrentDispatcher.UnhandledException += (sender, args) =>
            {
              Rhino.Runtime.HostUtils.RhinoCommonExceptionHandler("System.Windows.Threading.Dispatcher.CurrentDispatcher.UnhandledException", sender, args.Exception);
            };
          }
          catch (Exception)
          {
            // A failure hooking the UI exception handlers is reported as 0, but the rest of the
            // start-up still runs.
            rc = 0;
          }
          Rhino.Runtime.HostUtils.OnSendLogMessageToCloud += RaygunMessageReporter;
          Rhino.Runtime.HostUtils.OnExceptionReport += ExceptionReporter;
        }

        Rhino.Runtime.HostUtils.InitializeRhinoCommon();
        Rhino.UI.Runtime.Initialization.Initialize();

        // Style application needs to be registered before instantiating the platform
        Eto.Style.Add<Eto.Wpf.Forms.Controls.LabelHandler>(null, SetLabelStyle);

        // Label style is registered before this platform is created, as the comment above
        // requires.
        Eto.Wpf.Platform platform = new Eto.Wpf.Platform();

        // The WPF-specific handlers are added first, then the common ones.
        EtoStyles.Apply(platform); // Wpf-specific
        Rhino.UI.Runtime.EtoStyles.Apply(platform); // common

        RhinoWindows.Controls.HostedEtoCollapsibleSectionHolder.SetCppHooks();
        RhinoWindows.Controls.HostedEtoCollapsibleSection.SetCppHooks();

        // Attach connects Eto to the existing WPF application instead of starting a new message
        // loop.
        Eto.Forms.Application etoApplication = new Eto.Forms.Application(platform);
        etoApplication.Attach();
        EtoStyles.SetDefaultFont();

        // Requires Application.Current to exist after Attach.
        Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri("pack://application:,,,/RhinoWindows;component/themes/WpfStyles.xaml", UriKind.RelativeOrAbsolute) });
        
        // One instance serves both provider slots.
        var winsvc = new WinPlatformService();
        PlatformServiceProvider.Service = winsvc;
        PlatformServiceProviderExtension.Service = winsvc;

      }
      Rhino.Runtime.HostUtils.RegisterNamedCallback("RhinoInitializationComplete", CallsFromCpp.RhinoInitializationComplete);
      return rc;
    }

    static void SetLabelStyle(Eto.Wpf.Forms.Controls.LabelHandler handler)
    {
      handler.VerticalAlignment = Eto.Forms.VerticalAlignment.Center;
      handler.TextAlignment = Eto.Forms.TextAlignment.Left;
    }

    static bool g_runtime_initialized;
    static string _user_email;
    /// <summary>
    /// If the user email address is known, it is returned. Otherwise, null or an empty string is returned
    /// </summary>
    public static string UserEmail
    {
      get
      {
        // Cached after the first read; a missing key is cached as an empty string so the registry
        // is not queried again.
        if (_user_email == null)
        {
          using (Microsoft.Win32.RegistryKey telteraKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\TelteRa"))
          {
            if (null != telteraKey)
            {
              _user_email = telteraKey.GetValue("email") as string;
            }
            else
            {
              _user_email = "";
            }
          }
        }

        return _user_email;
      }
    }

    static int g_exceptions_reported = 0;

    static Mindscape.Raygun4Net.RaygunClient g_raygun_client;

    /// <summary>
    /// Called by RhinoCommon to send log messages using Raygun4NET
    /// </summary>
    /// <param name="type">The type of error message</param>
    /// <param name="className"></param>
    /// <param name="desc"></param>
    /// <param name="message"></param>
    static void RaygunMessageReporter(Rhino.Runtime.HostUtils.LogMessageType type, string className, string desc, string message)
    {
      if (!Analytics.UsageStatisticsEnabled)
        return;

      try
      {
        // The client is shared with ExceptionReporter; whichever runs first picks the API key.
        if (null == g_raygun_client)
        {
          g_raygun_client = new RaygunClient("RAYGUN_MESSAGE_API_KEY");
          g_raygun_client.ApplicationVersion = Rhino.RhinoApp.Version.ToString();
          string user_id = Analytics.UserId.ToString();
          if (!string.IsNullOrWhiteSpace(user_id))
            g_raygun_client.User = user_id;
        }
      }
      catch (Exception) { }
      if (g_raygun_client is null)
        return;
      try
      {
        RaygunMessageBuilder message_builder = RaygunMessageBuilder.New;
        message_builder.SetClientDetails();
        message_builder.SetEnvironmentDetails();
        message_builder.SetUser(new RaygunIdentifierMessage(Analytics.UserId.ToString()));
        message_builder.SetVersion(Rhino.RhinoApp.Version.ToString());
        message_builder.SetMachineName(Environment.MachineName);
        RaygunMessage raygun_message = message_builder.Build();
        
        raygun_message.Details.Error = new RaygunErrorMessage();
        raygun_message.Details.Error.Message = desc + " " + message;
        raygun_message.Details.Error.ClassName = className;
        raygun_message.Details.MachineName = Environment.MachineName;
        raygun_message.Details.Tags = new System.Collections.Generic.List<string> { className, desc };

        // add open document information
        var user_data = new System.Collections.Generic.Dictionary<string, string>();
        try
        {
          var doc_list = Rhino.RhinoDoc.OpenDocuments();
          int doc_index = 0;
          foreach (var doc in doc_list)
          {
            // Keys are numbered in enumeration order, e.g. document0, document1.
            user_data.Add("document" + doc_index, doc.Name is null ? "Untitled" : doc.Name);
            doc_index++;
          }
        }
        catch (Exception) { }
        raygun_message.Details.UserCustomData = user_data;
        
        g_raygun_client.Send(raygun_message);
      }
      catch (Exception) { }
    }
    
    /// <summary>
    /// The counter goes up before the check, so at most 100 exceptions are sent in each process
    /// run.
    /// </summary>
    static void ExceptionReporter(string source, Exception ex)
    {
      // Only report exceptions when not debugging and user statistics are enabled
      if (System.Diagnostics.Debugger.IsAttached || !Analytics.UsageStatisticsEnabled)
        return;
      if (!Analytics.UsageStatisticsEnabled)
        return;
      
      g_exceptions_reported++;
      if (g_exceptions_reported > 100) // only report 100 exceptions to raygun during run
        return;
      
      try
      {
        if (null == g_raygun_client)
        {
          g_raygun_client = new RaygunClient("RAYGUN_EXCEPTION_API_KEY");
          g_raygun_client.ApplicationVersion = Rhino.RhinoApp.Version.ToString();
          string user_id = Analytics.UserId.ToString();
          if (!string.IsNullOrWhiteSpace(user_id))
            g_raygun_client.User = user_id;
        }
        g_raygun_client.Send(ex);
      }
      catch (Exception) { }
    }
  }
}
