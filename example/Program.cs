using System;
using Rhino.Runtime;
using RhinoWindows.Runtime;

/// <summary>
/// The host's part and no more: asks the runtime for the OS information and the user's e-mail, then
/// starts it with the command-line type from the first argument.
/// </summary>
static class Program
{
  static void Main(string[] args)
  {
    var os = new ServiceLocator().GetService<IOperatingSystemInformation>();
    Console.WriteLine($"OS: {os.ProductName}, {os.Edition}, {os.InstallationType}, version {os.Version}, build {os.BuildNumber}");
    Console.WriteLine($"User e-mail: {Initialization.UserEmail}");
    Console.WriteLine($"Start: {Initialization.Start(args.Length > 0 ? args[0] : "")}");
  }
}
