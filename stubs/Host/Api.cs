// Stand-in for the host CAD application's API: only the members the add-in calls, doing plain work.
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;

namespace Autodesk.Revit.Attributes
{
  public enum RegenerationOption { Manual }

  public class RegenerationAttribute : Attribute
  {
    public RegenerationAttribute(RegenerationOption option) { }
  }
}

namespace Autodesk.Revit.UI
{
  /// <summary>
  /// Revit's Result enum also has Failed; this stub offers only Succeeded and Cancelled.
  /// </summary>
  public enum Result { Succeeded, Cancelled }

  public interface IExternalApplication
  {
    Result OnStartup(UIControlledApplication application);
    Result OnShutdown(UIControlledApplication application);
  }

  public class RevitCommandId
  {
    public string Name;
    public static RevitCommandId LookupCommandId(string name) => new RevitCommandId { Name = name };
  }

  public class AddInCommandBinding
  {
    public event EventHandler<ExecutedEventArgs> Executed;
    public event EventHandler<CanExecuteEventArgs> CanExecute;

    public bool Click(UIApplication uiApp)
    {
      var e = new CanExecuteEventArgs();
      CanExecute?.Invoke(uiApp, e);
      if (e.CanExecute)
        Executed?.Invoke(uiApp, new ExecutedEventArgs());
      return e.CanExecute;
    }
  }

  public class UIControlledApplication
  {
    public Dictionary<string, AddInCommandBinding> Bindings = new Dictionary<string, AddInCommandBinding>();
    public AddInCommandBinding CreateAddInCommandBinding(RevitCommandId id) => Bindings[id.Name] = new AddInCommandBinding();
  }

  public class UIApplication { public UIDocument ActiveUIDocument; }

  public class UIDocument { public DB.Document Document; }
}

namespace Autodesk.Revit.UI.Events
{
  public class ExecutedEventArgs : EventArgs { }

  public class CanExecuteEventArgs : EventArgs { public bool CanExecute; }
}

namespace Autodesk.Revit.DB
{
  public class Document
  {
    public bool IsModifiable, IsFamilyDocument;
    public string FabricationFolder;
  }

  public class FabricationConfiguration : IDisposable
  {
    string m_folder;
    public static FabricationConfiguration GetFabricationConfiguration(Document doc) =>
      doc.FabricationFolder == null ? null : new FabricationConfiguration { m_folder = doc.FabricationFolder };
    public FabricationConfigurationInfo GetFabricationConfigurationInfo() => new FabricationConfigurationInfo { Folder = m_folder };
    /// <summary>
    /// Dispose does nothing in this stub, whereas Revit's API objects release their native
    /// resources.
    /// </summary>
    public void Dispose() { }
  }

  public class FabricationConfigurationInfo : IDisposable
  {
    public string Folder;
    public static FabricationConfigurationInfo FindSourceFabricationConfiguration(FabricationConfigurationInfo info) =>
      Directory.Exists(info.Folder) ? new FabricationConfigurationInfo { Folder = info.Folder } : null;
    public void Dispose() { }
  }
}

namespace Autodesk.Revit.DB.Fabrication
{
  public static class Fabrication
  {
    public static Result Run(string feature, UIApplication uiApp)
    {
      Console.WriteLine(feature + ": " + uiApp.ActiveUIDocument.Document.FabricationFolder);
      return Result.Succeeded;
    }
  }
}
