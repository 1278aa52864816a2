namespace RhinoWindows.Runtime
{
  /// <summary>
  /// The one platform service that Start hands the host under both provider slots.
  /// </summary>
  class WinPlatformService : Rhino.UI.Runtime.IPlatformService, Rhino.UI.Runtime.IPlatformServiceExtension { }

  class StackedDialogPageService { }

  static class CallsFromCpp
  {
    /// <summary>
    /// The host calls this once its own start-up is complete, when its normal font is there to apply.
    /// </summary>
    internal static void RhinoInitializationComplete(object sender, System.EventArgs e)
    {
      EtoStyles.SetDefaultFont();
    }
  }
}
