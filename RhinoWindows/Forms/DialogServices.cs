/*
 * Declares an empty internal class in the Windows forms namespace.
 */
namespace RhinoWindows.Forms
{
  class DialogServices { }
}
