/*
 * Takes over a set of Revit's built-in fabrication commands with this add-in's own handlers. At
 * startup, OnStartup walks m_commandList. For each pair it looks up the Revit command by its id
 * string. It then creates an add-in binding whose Executed and CanExecute events call the paired
 * InternalCommand instance. Shutdown only reports success.
 */
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;

namespace MEPFabricationPartCommands
{
  [Regeneration(RegenerationOption.Manual)]
  public class Application : IExternalApplication
  {
    public Result OnStartup(UIControlledApplication application)
    {
      foreach (var commandItem in m_commandList)
        BindCommand(application, commandItem.CommandId, commandItem.Command);
      return Result.Succeeded;
    }

    public Result OnShutdown(UIControlledApplication application)
    {
      return Result.Succeeded;
    }

    void BindCommand(UIControlledApplication application, string commandId, InternalCommand command)
    {
      RevitCommandId revitCommandId = RevitCommandId.LookupCommandId(commandId);

      AddInCommandBinding commandBinding = application.CreateAddInCommandBinding(revitCommandId);
      // Revit then runs command.Executed for this command. It passes on only when the sender is a
      // UIApplication, and then calls Execute.
      commandBinding.Executed += command.Executed;
      // Lets the command's own CanExecute decide whether Revit enables the command.
      commandBinding.CanExecute += command.CanExecute;
    }

    /// <summary>
    /// Each id string is paired with one handler instance, built once with the application object
    /// and kept for as long as it lives.
    /// </summary>
    List<(string CommandId, InternalCommand Command)> m_commandList = new List<(string CommandId, InternalCommand Command)>()
    {
      ("ID_IMPORT_FAB_MAJ", new ImportJobCmd()),
      ("ID_EXPORT_FAB_MAJ", new ExportJobCmd()),
      ("ID_FABRICATION_PRINT_REPORTS", new ReportCmd()),
      ("ID_FABRICATION_ITEM_REPORT", new ItemReportCmd()),
      ("ID_FABRICATION_ANCILLARY_REPORT", new AncReportCmd()),
      ("ID_FABRICATION_LINEAR_NEST_REPORT", new LNReportCmd()),
      ("ID_FABRICATION_WORKSHEET", new WorkshtCmd()),
      ("ID_FABRICATION_PRINTER_SETUP", new PrinterCmd()),
      ("ID_FABRICATION_USE_DEFAULT_PRINTER_SETUP", new DefPrinterCmd()),
      ("ID_FABRICATION_ABOUT", new AboutBoxCmd()),
      ("ID_FABRICATION_ITEM_EXPORT", new SetupItemExportCmd()),
      ("ID_FABRICATION_ANCILLARY_EXPORT", new SetupAncillaryExportCmd()),
      ("ID_FABRICATION_LINEAR_NEST_EXPORT", new SetupLinearNestExportCmd()),
      ("ID_FABRICATION_RUN_EXPORT_DATA", new RunDataExportCmd())
    };
  }
}
