/*
 * Resolves platform services by type and returns a new instance on every request. The Zoo client
 * comes from an assembly loaded beside this one.
 */
using System;
using System.IO;
using System.Reflection;
using Rhino.Runtime;
using RhinoWindows.Forms;
using RhinoWindows.WindowsLocalization;

namespace RhinoWindows.Runtime
{
  public class ServiceLocator : IPlatformServiceLocator
  {
    public T GetService<T>() where T : class
    {
      Type serviceType = typeof(T);
      // IsAssignableFrom lets T be the class itself or any base or interface it implements. The
      // checks run in order, so a broad T such as object matches LocalizationUtils first.
      // Unmatched types return null.
      if (serviceType.IsAssignableFrom(typeof(LocalizationUtils))) return new LocalizationUtils() as T;
      if (serviceType.IsAssignableFrom(typeof(DialogServices))) return new DialogServices() as T;
      if (serviceType.IsAssignableFrom(typeof(PanelsServices))) return new PanelsServices() as T;
      if (serviceType.IsAssignableFrom(typeof(StackedDialogPageService))) return new StackedDialogPageService() as T;
      if (serviceType.IsAssignableFrom(typeof(IZooClientUtilities))) return GetZooClientInterface() as T;
      if (serviceType.IsAssignableFrom(typeof(WinSettingsWriteErrorService))) return new WinSettingsWriteErrorService() as T;
      if (serviceType.IsAssignableFrom(typeof(WindowsOperatingSystemInformation))) return new WindowsOperatingSystemInformation() as T;
      return null;
    }
    /// <summary>
    /// Loads ZooClient.dll from this assembly's folder. It instantiates the first exported concrete
    /// type implementing the interface with a parameterless constructor, or returns null if none
    /// does.
    /// </summary>
    static IZooClientUtilities GetZooClientInterface()
    {
      Type interface_type = typeof(IZooClientUtilities);
      Assembly assembly = Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(typeof(ServiceLocator).Assembly.Location), "ZooClient.dll"));
      Type[] classes = assembly.GetExportedTypes();
      foreach (Type element in classes)
      {
        if (element.IsAbstract == false && interface_type.IsAssignableFrom(element))
          return Activator.CreateInstance(element) as IZooClientUtilities;
      }
      return null;
    }
  }
}
