// Stand-in for the host maker's licence client: the one class the service locator finds in
// ZooClient.dll. It grants no licence and holds no key.
namespace ZooClient
{
  public class ZooClientUtilities : Rhino.Runtime.IZooClientUtilities { }
}
