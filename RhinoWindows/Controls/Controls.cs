using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Eto.Forms.ThemedControls;

namespace RhinoWindows.Controls
{
  public class EtoColorPickerHandler : ThemedColorPickerHandler { }

  public class EtoFontPickerHandler : ThemedFontPickerHandler { }

  public class EtoRichTextAreaHandler : Eto.Wpf.Forms.Controls.RichTextAreaHandler { }

  public class ViewportControlHandler : Rhino.UI.Controls.ViewportControl.IViewportControlHandler { }

  /// <summary>
  /// Hosts a WPF element in a Windows Forms control; the view model, if any, goes with the host.
  /// </summary>
  public class WpfElementHost : ElementHost
  {
    public object ViewModel { get; set; }
  }

  /// <summary>
  /// Hosts a new Eto control of type TEto; the host's native side has one created, by the name of the
  /// hosting class, in the Windows Forms control it passes as sender.
  /// </summary>
  public abstract class HostedEtoControl<TEto> : WpfElementHost where TEto : Eto.Forms.Control, new()
  {
    protected HostedEtoControl()
    {
      Child = (System.Windows.UIElement)new TEto().ControlObject;
    }

    protected static void RegisterCreator<THost>() where THost : HostedEtoControl<TEto>, new()
    {
      Rhino.Runtime.HostUtils.RegisterNamedCallback(typeof(THost).Name, (sender, e) =>
        ((Control)sender).Controls.Add(new THost { Dock = DockStyle.Fill }));
    }
  }

  public class HostedEtoCollapsibleSectionHolder : HostedEtoControl<Rhino.UI.Controls.EtoCollapsibleSectionHolder>
  {
    public static void SetCppHooks() => RegisterCreator<HostedEtoCollapsibleSectionHolder>();
  }

  public class HostedEtoCollapsibleSection : HostedEtoControl<Rhino.UI.Controls.EtoCollapsibleSection>
  {
    public static void SetCppHooks() => RegisterCreator<HostedEtoCollapsibleSection>();
  }
}
