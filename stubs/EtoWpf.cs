// Stand-in for Eto's WPF platform (Eto.Wpf), which no registry here serves: the platform and the
// handler types RhinoWindows styles, each on the WPF control type it uses, with no drawing of its own.
using System;
using System.Collections.Generic;
using System.Globalization;
using Eto.Drawing;
using Eto.Forms;

namespace Eto.Wpf
{
  public class Platform : Eto.Platform
  {
    public override string ID => "Wpf";
    public override bool IsDesktop => true;
    public override bool IsWpf => true;
  }
}

namespace Eto.Wpf.Drawing
{
  public class FontHandler
  {
    public static bool ShowSimulatedFonts { get; set; }
  }
}

namespace Eto.Wpf.Forms
{
  public interface IWpfFrameworkElement
  {
    System.Windows.FrameworkElement ContainerControl { get; }
  }

  public class FormHandler : WidgetHandler<System.Windows.Window, Form, Eto.Forms.Window.ICallback> { }

  public class DialogHandler : WidgetHandler<System.Windows.Window, Dialog, Eto.Forms.Window.ICallback> { }
}

namespace Eto.Wpf.Forms.Cells
{
  public class TextBoxCellHandler : WidgetHandler<System.Windows.Controls.DataGridTextColumn, TextBoxCell, Widget.ICallback>
  {
    public bool UseMouseSelectionOnly { get; set; }
  }

  public class ImageTextCellHandler : WidgetHandler<System.Windows.Controls.DataGridTemplateColumn, ImageTextCell, Widget.ICallback>
  {
    public bool UseMouseSelectionOnly { get; set; }
  }
}

namespace Eto.Wpf.Forms.Controls
{
  /// <summary>
  /// The WPF spin box of a numeric stepper; its template holds the TextBox that takes the typing.
  /// </summary>
  public class NumericUpDown : System.Windows.Controls.Control
  {
    public System.Windows.Controls.TextBox TextBox => GetTemplateChild("PART_TextBox") as System.Windows.Controls.TextBox;
  }

  public class NumericStepperHandler : WidgetHandler<NumericUpDown, NumericStepper, NumericStepper.ICallback>
  {
    public CultureInfo CultureInfo { get; set; } = CultureInfo.CurrentCulture;
    public int MaximumDecimalPlaces { get; set; }
  }

  public class ToggleButtonHandler : WidgetHandler<System.Windows.Controls.Primitives.ToggleButton, Eto.Forms.ToggleButton, Eto.Forms.ToggleButton.ICallback> { }

  public class LabelHandler : WidgetHandler<System.Windows.Controls.Label, Eto.Forms.Label, TextControl.ICallback>
  {
    public Eto.Forms.VerticalAlignment VerticalAlignment { get; set; }
    public Eto.Forms.TextAlignment TextAlignment { get; set; }
  }

  public class RichTextAreaHandler : WidgetHandler<System.Windows.Controls.RichTextBox, RichTextArea, TextArea.ICallback>, RichTextArea.IHandler
  {
    /// <summary>
    /// This stub gives null, whereas Eto's WPF handler returns a text buffer for formatting ranges
    /// of text.
    /// </summary>
    public ITextBuffer Buffer => null;
    public Color SelectionBackground { get; set; }
    public bool SelectionBold { get; set; }
    public FontFamily SelectionFamily { get; set; }
    public Font SelectionFont { get; set; }
    public Color SelectionForeground { get; set; }
    public bool SelectionItalic { get; set; }
    public bool SelectionStrikethrough { get; set; }
    public FontTypeface SelectionTypeface { get; set; }
    public bool SelectionUnderline { get; set; }
    public bool AcceptsReturn { get; set; }
    public bool AcceptsTab { get; set; }
    public BorderType Border { get; set; }
    public int CaretIndex { get; set; }
    public bool ReadOnly { get; set; }
    public string SelectedText { get; set; }
    public Range<int> Selection { get; set; }
    public bool SpellCheck { get; set; }
    public bool SpellCheckIsSupported => false;
    public TextReplacements SupportedTextReplacements => TextReplacements.None;
    public Eto.Forms.TextAlignment TextAlignment { get; set; }
    public int TextLength => Text?.Length ?? 0;
    public TextReplacements TextReplacements { get; set; }
    public bool Wrap { get; set; }
    public string Text { get; set; }
    public Color TextColor { get; set; }
    public Font Font { get; set; }
    public ContextMenu ContextMenu { get; set; }
    public bool AllowDrop { get; set; }
    public Color BackgroundColor { get; set; }
    public Cursor Cursor { get; set; }
    public bool Enabled { get; set; }
    public bool HasFocus => false;
    public int Height { get; set; }
    public bool IsMouseCaptured => false;
    public Eto.Drawing.Point Location => Eto.Drawing.Point.Empty;
    public Eto.Drawing.Size Size { get; set; }
    public IEnumerable<string> SupportedPlatformCommands => new string[0];
    public int TabIndex { get; set; }
    public bool TabStop { get; set; }
    public string ToolTip { get; set; }
    public bool Visible { get; set; }
    public IEnumerable<Eto.Forms.Control> VisualControls => new Eto.Forms.Control[0];
    public int Width { get; set; }
    /// <summary>
    /// Only adds the text to Text and ignores scrollToCursor; Eto's WPF handler also scrolls to the
    /// caret when asked.
    /// </summary>
    public void Append(string text, bool scrollToCursor) => Text += text;
    public void ScrollTo(Range<int> range) { }
    public void ScrollToEnd() { }
    public void ScrollToStart() { }
    /// <summary>
    /// Does nothing in this stub, whereas Eto's WPF handler selects all the text.
    /// </summary>
    public void SelectAll() { }
    public void AddGesture(Gesture item) { }
    public bool CaptureMouse() => false;
    public void ClearGestures() { }
    public void DoDragDrop(DataObject data, DragEffects allowedEffects, Image image, PointF cursorOffset) { }
    public void Focus() { }
    public Eto.Forms.Window GetNativeParentWindow() => null;
    /// <summary>
    /// Always gives an empty size in this stub, whereas Eto's WPF handler measures the control.
    /// </summary>
    public SizeF GetPreferredSize(SizeF availableSize) => SizeF.Empty;
    public void Invalidate(bool invalidateChildren) { }
    public void Invalidate(Rectangle rect, bool invalidateChildren) { }
    public void MapPlatformCommand(string systemCommand, Command command) { }
    public void OnLoad(EventArgs e) { }
    public void OnLoadComplete(EventArgs e) { }
    public void OnPreLoad(EventArgs e) { }
    public void OnUnLoad(EventArgs e) { }
    /// <summary>
    /// Both methods return the point unchanged in this stub, whereas Eto's WPF handler converts
    /// between control and screen coordinates.
    /// </summary>
    public PointF PointFromScreen(PointF point) => point;
    public PointF PointToScreen(PointF point) => point;
    public void ReleaseMouseCapture() { }
    public void RemoveGesture(Gesture item) { }
    public void ResumeLayout() { }
    public void SetParent(Container oldParent, Container newParent) { }
    public void SuspendLayout() { }
    public void UpdateLayout() { }
  }
}
