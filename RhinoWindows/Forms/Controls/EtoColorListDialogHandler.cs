/*
 * Declares an empty Windows class that implements the color list dialog's handler interface.
 */
namespace RhinoWindows.Forms.Controls
{
  public class EtoColorListDialogHandler : Rhino.UI.Forms.ColorListDialog.IHandler { }
}
