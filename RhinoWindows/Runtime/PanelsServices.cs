/*
 * Lets the panel system embed and tear down Windows Forms, WPF and Eto panels. It checks whether a
 * panel type can be hosted, destroys hosted windows on the UI thread, and routes F1 presses to a
 * help callback.
 */
using System;
using System.Windows.Input;
using Eto.Forms;
using Point = Eto.Drawing.Point;

namespace RhinoWindows.Runtime
{
  class PanelsServices : Rhino.UI.IPanelsService
  {
    public bool SupportedType(Type type, out string exceptionMessage)
    {
      // The message is assigned even when the method returns true, so callers should read it only
      // after a false result.
      exceptionMessage = "panelType must implement IWin32Window or be derived from System.Windows.FrameworkElement or Eto.Forms.Controls";
      if (null != type.GetInterface("IWin32Window"))
        return true;
      // IsSubclassOf excludes the type itself, so FrameworkElement and Eto Control as exact types
      // are rejected.
      if (type.IsSubclassOf(typeof(System.Windows.FrameworkElement)))
        return true;
      if (type.IsSubclassOf(typeof(Control)))
        return true;
      return false;
    }

    public void DestroyNativeWindow(object host, object nativeObject, bool disposeOfNativeObject)
    {
      if ((null == host) && (null == nativeObject))
        return;
      // Invoke runs the teardown synchronously on the Eto UI thread.
      Eto.Forms.Application.Instance.Invoke(() =>
      {
        try
        {
          // The host takes precedence over the native object when both are Windows Forms controls.
          var control = host as System.Windows.Forms.Control ?? nativeObject as System.Windows.Forms.Control;
          if (null != control)
          {
            var elementHost = control as RhinoWindows.Controls.WpfElementHost;
            if (elementHost != null)
            {
              if (elementHost.ViewModel is IDisposable viewModel)
                viewModel.Dispose();
            }
            control.Visible = false;
            control.Parent = null;
            if (!control.IsDisposed)
              control.Dispose();
            // The control was already disposed above, so disposing it again through nativeObject
            // is skipped.
            if (ReferenceEquals(control, nativeObject))
              disposeOfNativeObject = false;
          }
          else
          {
            // Raw Win32 windows are destroyed only while their handle is still a live window.
            if (nativeObject is System.Windows.Forms.IWin32Window win32Window &&
                Interop.UnsafeNativeMethods.IsWindow(win32Window.Handle))
              Interop.UnsafeNativeMethods.DestroyWindow(win32Window.Handle);
          }
          if (disposeOfNativeObject)
          {
            if (nativeObject is IDisposable dispNativeObj)
              dispNativeObj.Dispose();
          }
        }
        catch (Exception e)
        {
          var ex = e;
          while (ex != null)
            ex = ex.InnerException;
        }
      });
    }

    /// <summary>
    /// Only the first matching kind is hooked: Windows Forms, then WPF, then Eto. Null arguments
    /// and other types attach nothing. The hook always receives nativeObject as its sender.
    /// </summary>
    public void SetF1Hook(object nativeObject, EventHandler hook)
    {
      if ((null == nativeObject) || (null == hook))
        return;

      var control = nativeObject as System.Windows.Forms.Control;
      if (control != null)
      {
        control.KeyDown += (sender, args) =>
        {
          if (args.KeyCode == System.Windows.Forms.Keys.F1)
            hook.Invoke(nativeObject, EventArgs.Empty);
        };
        return;
      }

      var element = nativeObject as System.Windows.FrameworkElement;
      if (element != null)
      {
        element.KeyDown += (sender, args) =>
        {
          if (args.Key == Key.F1)
            hook.Invoke(nativeObject, EventArgs.Empty);
        };
        return;
      }

      var etoControl = nativeObject as Eto.Forms.Control;
      if (etoControl != null)
      {
        etoControl.KeyDown += (sender, args) =>
        {
          if (args.Key == Eto.Forms.Keys.F1)
            hook.Invoke(nativeObject, EventArgs.Empty);
        };
        return;
      }
    }
  }
}
