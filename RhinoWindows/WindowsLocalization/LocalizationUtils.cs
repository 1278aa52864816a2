/*
 * Declares an empty internal class in the Windows localization namespace.
 */
namespace RhinoWindows.WindowsLocalization
{
  class LocalizationUtils { }
}
