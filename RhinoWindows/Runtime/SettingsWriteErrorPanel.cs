using System;
using System.Drawing;
using System.Windows.Forms;

namespace RhinoWindows.Runtime
{
  /// <summary>
  /// Tells the user which settings file could not be written, how many writes of it failed and
  /// succeeded, and the exception's message.
  /// </summary>
  class SettingsWriteErrorPanel : Panel
  {
    SettingsWriteErrorPanel(string fileName, int successCount, int failureCount, Exception exception)
    {
      Dock = DockStyle.Fill;
      Padding = new Padding(12);
      Controls.Add(new Label
      {
        Dock = DockStyle.Fill,
        Text = $"The settings file could not be written:\n{fileName}\n\nWrites that failed: {failureCount}\nWrites that succeeded: {successCount}\n\n{exception?.Message}"
      });
    }

    /// <summary>
    /// Shows the panel in a modal dialog that its OK button closes.
    /// </summary>
    public static void ShowErrorDialog(string fileName, int successCount, int failureCount, Exception exception)
    {
      using (var dialog = new Form
      {
        Text = "Settings not saved",
        ClientSize = new Size(520, 220),
        FormBorderStyle = FormBorderStyle.FixedDialog,
        MaximizeBox = false,
        MinimizeBox = false,
        StartPosition = FormStartPosition.CenterScreen
      })
      {
        var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
        dialog.Controls.Add(new SettingsWriteErrorPanel(fileName, successCount, failureCount, exception));
        dialog.Controls.Add(ok);
        dialog.AcceptButton = ok;
        dialog.ShowDialog();
      }
    }
  }
}
