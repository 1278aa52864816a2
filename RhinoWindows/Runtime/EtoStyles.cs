/*
 * Registers the WPF handlers for several Eto and Rhino widgets on the given platform, then adds
 * style callbacks that Eto runs on each new handler or control of a matching type. A null style
 * name applies the callback to every instance of that type. A named style applies only to controls
 * whose Style includes that name. The startup code calls Apply before it builds the Eto
 * application from the platform, and calls SetDefaultFont after attaching that application.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using RhinoWindows.Controls;
using RhinoWindows.Forms.Controls;

namespace RhinoWindows.Runtime
{
  static class EtoStyles
  {
    public static void Apply(Eto.Platform platform)
    {
      // Each factory lambda builds a fresh handler for every widget instance the platform creates.
      platform.Add<Eto.Forms.ColorPicker.IHandler>(() => new EtoColorPickerHandler());
      platform.Add<Rhino.UI.Controls.ViewportControl.IViewportControlHandler>(() => new ViewportControlHandler());
      platform.Add<Rhino.UI.Controls.EtoCollapsibleSectionHolder.SectionContainer.IHandler>(() => new Rhino.UI.Controls.CollapsibleSectionContainerHandler());
      platform.Add<Eto.Forms.RichTextArea.IHandler>(() => new EtoRichTextAreaHandler());
      platform.Add<Rhino.UI.Forms.ColorListDialog.IHandler>(() => new EtoColorListDialogHandler());
      platform.Add<Eto.Forms.Expander.IHandler>(() => new Rhino.UI.Controls.EtoExpanderHandler());
      platform.Add<Eto.Forms.FontPicker.IHandler>(() => new EtoFontPickerHandler());
      
      platform.Add<Eto.CodeEditor.CodeEditor.IHandler>(() => new Eto.CodeEditor.CodeEditorHandler());

      // Display mode makes WPF lay out text with GDI-compatible metrics for every Eto form and
      // dialog, instead of ideal layout.
      Eto.Style.Add<Eto.Wpf.Forms.FormHandler>(null, handler => TextOptions.SetTextFormattingMode(handler.Control, TextFormattingMode.Display));
      Eto.Style.Add<Eto.Wpf.Forms.DialogHandler>(null, handler => TextOptions.SetTextFormattingMode(handler.Control, TextFormattingMode.Display));

      Eto.Style.Add<Eto.Forms.Grid>(null, SetGridStyle);
      Eto.Style.Add<Eto.Wpf.Forms.Controls.NumericStepperHandler>(null, SetNumericStepperStyle);

      Eto.Style.Add<Eto.Wpf.Forms.Cells.TextBoxCellHandler>("no-mouse-drag", h => h.UseMouseSelectionOnly = true);
      Eto.Style.Add<Eto.Wpf.Forms.Cells.ImageTextCellHandler>("no-mouse-drag", h => h.UseMouseSelectionOnly = true);
  
      // A flag captured per grid tracks whether a cell editor is open. KeyDown is swallowed only
      // while no edit is open, so typing cannot start an edit but still reaches an open editor. A
      // cancelled BeginningEdit leaves the flag false. A cancelled CellEditEnding keeps the edit
      // open, so the flag stays true.
      Eto.Style.Add<Eto.Forms.Grid>("no-keypress-editing", h =>
      {
        var control = h.ControlObject as System.Windows.Controls.DataGrid;
        bool isEditing = false;
        control.BeginningEdit += (sender, e) =>
        {
          isEditing = !e.Cancel;
        };
        control.CellEditEnding += (sender, e) =>
        {
          isEditing = e.Cancel;
        };
        control.KeyDown += (sender, e) =>
        {
          if (!isEditing)
          {
            e.Handled = true;
          }
        };
      });

      // Assigning a new Style replaces any implicit or theme style on the button. Its single
      // trigger sets opacity to 0.5 whenever IsEnabled is false.
      Eto.Style.Add<Eto.Wpf.Forms.Controls.ToggleButtonHandler>("noborder", h =>
      {
        h.Control.BorderThickness = new Thickness(0);
        h.Control.Background = Brushes.Transparent;
        var enabledTrigger = new Trigger()
        {
          Property = Button.IsEnabledProperty, 
          Value =false 
        };
        enabledTrigger.Setters.Add(new Setter(Button.OpacityProperty, 0.5));
        var buttonStyle = new Style();
        buttonStyle.Triggers.Add(enabledTrigger);
        h.Control.Style = buttonStyle;
      });

      // The inner style is added to the segmented button's own Styles collection, so it reaches
      // only the toggle buttons inside that control. They get the same look as "noborder" and also
      // cannot take keyboard focus.
      Eto.Style.Add<Eto.Forms.ThemedControls.ThemedSegmentedButtonHandler>("nofocusnoborder", (h2) =>
      {
        h2.Control.Styles.Add<Eto.Wpf.Forms.Controls.ToggleButtonHandler>(null, (hdlr)=>
        {
          hdlr.Control.Focusable = false;
          hdlr.Control.BorderThickness = new Thickness(0);
          hdlr.Control.Background = Brushes.Transparent;
          var enabledTrigger = new Trigger()
          {
            Property = Button.IsEnabledProperty, 
            Value =false 
          };
          enabledTrigger.Setters.Add(new Setter(Button.OpacityProperty, 0.5));
          var buttonStyle = new Style();
          buttonStyle.Triggers.Add(enabledTrigger);
          hdlr.Control.Style =buttonStyle;
        });
        
      });
 
      Eto.Wpf.Drawing.FontHandler.ShowSimulatedFonts = true;
      Eto.Style.Add<Eto.Wpf.Forms.Controls.RichTextAreaHandler>("wpf-no-auto-word-selection", h=>
        h.Control.AutoWordSelection = false);
      
      Eto.Style.Add<Eto.Forms.Control>("wpf-tooltip-keepopen", KeepTooltipOpen);
    }

    /// <summary>
    /// Int32.MaxValue milliseconds is about 24.8 days, so the tooltip stays up while the pointer
    /// remains. Controls whose handler is not a WPF framework element are left unchanged.
    /// </summary>
    private static void KeepTooltipOpen(Eto.Forms.Control control)
    {
      if (control.Handler is Eto.Wpf.Forms.IWpfFrameworkElement handler)
      {
        ToolTipService.SetShowDuration(handler.ContainerControl, Int32.MaxValue);
      }
    }

    /// <summary>
    /// Compares Eto's default system font with Rhino's normal font by family name and point size.
    /// Only when they differ does it register a global style that gives every CommonControl the
    /// same shared Font instance. Controls created before this call keep their font. A missing
    /// normal font or any exception leaves fonts unchanged.
    /// </summary>
    internal static void SetDefaultFont()
    {
      try
      {
        var stdfont = Rhino.UI.Fonts.NormalFont;
        if (stdfont is null)
          return;
        var current_font = Eto.Drawing.SystemFonts.Default();
        if (current_font.Family.Name.Equals(stdfont.FontFamily.Name) && current_font.Size == stdfont.SizeInPoints)
        {
          return; // do not change
        }
        var font = new Eto.Drawing.Font(stdfont.FontFamily.Name, stdfont.SizeInPoints);
        Eto.Style.Add<Eto.Forms.CommonControl>(null, ctl => ctl.Font = font);
      }
      catch (Exception ex)
      {
        var e = ex;
        while (e != null)
        {
          e = e.InnerException;
        }
      }
    }

    static void SetGridStyle(Eto.Forms.Grid widget)
    {
      // A click that reports row -1 lies outside any data row, such as a header, and it commits
      // any pending cell edit.
      widget.CellClick += (sender, e) =>
      {
        if (e.Row == -1)
          widget.CommitEdit();
      };
    }

    /// <summary>
    /// Invariant culture makes "." the separator. For example, with "12" and the caret at 2, numpad
    /// Decimal turns the text into "12." and places the caret at 3. The key is swallowed. Grids
    /// allowing zero decimal places ignore it.
    /// </summary>
    static void SetNumericStepperStyle(Eto.Wpf.Forms.Controls.NumericStepperHandler handler)
    {
      handler.CultureInfo = CultureInfo.InvariantCulture;
      // get access to the internal textbox when control is initialized
      handler.Control.Loaded += (sender, e) =>
      {
        // ApplyTemplate forces the template to build, so the inner TextBox exists before it is
        // read.
        handler.Control.ApplyTemplate();
        var textBox = handler.Control.TextBox;
        if (textBox != null)
        {
          textBox.PreviewKeyDown += (s2, e2) =>
              {
                if (e2.Key == Key.Decimal && handler.MaximumDecimalPlaces > 0)
                {
                  var selectionStart = textBox.SelectionStart;
                  textBox.SelectedText = handler.CultureInfo.NumberFormat.NumberDecimalSeparator;
                  textBox.SelectionStart = selectionStart + 1;
                  textBox.SelectionLength = 0;
                  e2.Handled = true;
                }
              };
        }
      };
    }
  }
}
