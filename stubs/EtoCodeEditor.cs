// Stand-in for Eto.CodeEditor, which no registry here serves: the handler type RhinoWindows registers.
namespace Eto.CodeEditor
{
  public class CodeEditor
  {
    public interface IHandler { }
  }

  public class CodeEditorHandler : CodeEditor.IHandler { }
}
