// Stand-in for the host program: loads the add-in, opens one document, clicks command slots.
using System;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

static class Program
{
  static void Main(string[] args)
  {
    var addIn = (IExternalApplication)Activator.CreateInstance(Assembly.LoadFrom(args[0]).GetTypes().First(typeof(IExternalApplication).IsAssignableFrom));
    var application = new UIControlledApplication();
    addIn.OnStartup(application);
    // A folder argument of "-" opens a document with no fabrication folder.
    var uiApp = new UIApplication { ActiveUIDocument = new UIDocument { Document = new Document { FabricationFolder = args[1] == "-" ? null : args[1] } } };
    foreach (var id in args.Skip(2))
      Console.WriteLine(id + ": " + (!application.Bindings.TryGetValue(id, out var binding) ? "not bound" : binding.Click(uiApp) ? "enabled" : "disabled"));
    addIn.OnShutdown(application);
  }
}
