/*
 * Defines fourteen command classes, each running one named fabrication feature through
 * Fabrication.Run. Every class overrides Execute to run its feature and CanExecute to set
 * e.CanExecute from a helper of the InternalCommand base class. That helper gets the sender cast
 * to UIApplication, which is null when the sender is of another type. Only the job import and
 * export commands check HasValidFabricationConfiguration before running and use
 * ShouldCommandBeEnabled for their enabled state. All the others call ShouldBeEnabled with a true
 * or false flag.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.DB.Fabrication;

namespace MEPFabricationPartCommands
{
  /// <summary>
  /// The configuration check runs before Fabrication.Run, so a failing check returns Cancelled and
  /// the "Import job" feature never starts; the tests expect a prompt in that case while the click
  /// still reports the slot as enabled.
  /// </summary>
  class ImportJobCmd : InternalCommand
  {
    public override Result Execute(UIApplication uiApp)
    {
      if (!HasValidFabricationConfiguration(uiApp))
        return Result.Cancelled;

      return Fabrication.Run("Import job", uiApp);
    }

    /// <summary>
    /// ShouldCommandBeEnabled is used here instead of ShouldBeEnabled; the tests expect this
    /// command to be disabled for a family document, where the item report command stays enabled.
    /// </summary>
    public override void CanExecute(object sender, CanExecuteEventArgs e) => e.CanExecute = ShouldCommandBeEnabled(sender as UIApplication);
  }

  /// <summary>
  /// Same check-then-run order as ImportJobCmd, for the "Export job" feature, so a failed
  /// configuration check returns Cancelled without exporting.
  /// </summary>
  class ExportJobCmd : InternalCommand
  {
    public override Result Execute(UIApplication uiApp)
    {
      if (!HasValidFabricationConfiguration(uiApp))
        return Result.Cancelled;

      return Fabrication.Run("Export job", uiApp);
    }

    public override void CanExecute(object sender, CanExecuteEventArgs e) => e.CanExecute = ShouldCommandBeEnabled(sender as UIApplication);
  }

  class ReportCmd : InternalCommand
  {
    /// <summary>
    /// The string passed to Fabrication.Run selects the feature; the tests require each of the
    /// fourteen commands to produce a distinct line, so two commands must not share a name.
    /// </summary>
    public override Result Execute(UIApplication uiApp) => Fabrication.Run("Print reports", uiApp);
    /// <summary>
    /// The true flag is passed by the report, export setup and data export commands; the tests
    /// expect such commands to be disabled when the document's fabrication folder does not exist.
    /// </summary>
    public override void CanExecute(object sender, CanExecuteEventArgs e) => e.CanExecute = ShouldBeEnabled(sender as UIApplication, true);
  }

  class ItemReportCmd : InternalCommand
  {
    public override Result Execute(UIApplication uiApp) => Fabrication.Run("Item report", uiApp);
    public override void CanExecute(object sender, CanExecuteEventArgs e) => e.CanExecute = ShouldBeEnabled(sender as UIApplication, true);
  }

  class AncReportCmd : InternalCommand
  {
    public override Result Execute(UIApplication uiApp) => Fabrication.Run("Ancillary report", uiApp);
    public override void CanExecute(object sender, CanExecuteEventArgs e) => e.CanExecute = ShouldBeEnabled(sender as UIApplication, true);
  }

  class LNReportCmd : InternalCommand
  {
    public override Result Execute(UIApplication uiApp) => Fabrication.Run("Linear nest report", uiApp);
    public override void CanExecute(object sender, CanExecuteEventArgs e) => e.CanExecute = ShouldBeEnabled(sender as UIApplication, true);
  }

  class WorkshtCmd : InternalCommand
  {
    public override Result Execute(UIApplication uiApp) => Fabrication.Run("Worksheet", uiApp);
    public override void CanExecute(object sender, CanExecuteEventArgs e) => e.CanExecute = ShouldBeEnabled(sender as UIApplication, true);
  }

  class PrinterCmd : InternalCommand
  {
    public override Result Execute(UIApplication uiApp) => Fabrication.Run("Printer setup", uiApp);
    /// <summary>
    /// Passes false: the tests expect printer setup to stay enabled even when the document's
    /// fabrication folder does not exist, unlike the report commands.
    /// </summary>
    public override void CanExecute(object sender, CanExecuteEventArgs e) => e.CanExecute = ShouldBeEnabled(sender as UIApplication, false);
  }

  class DefPrinterCmd : InternalCommand
  {
    public override Result Execute(UIApplication uiApp) => Fabrication.Run("Use default printer setup", uiApp);
    public override void CanExecute(object sender, CanExecuteEventArgs e) => e.CanExecute = ShouldBeEnabled(sender as UIApplication, false);
  }

  class AboutBoxCmd : InternalCommand
  {
    public override Result Execute(UIApplication uiApp) => Fabrication.Run("About", uiApp);
    public override void CanExecute(object sender, CanExecuteEventArgs e) => e.CanExecute = ShouldBeEnabled(sender as UIApplication, false);
  }

  class SetupItemExportCmd : InternalCommand
  {
    public override Result Execute(UIApplication uiApp) => Fabrication.Run("Item export setup", uiApp);
    public override void CanExecute(object sender, CanExecuteEventArgs e) => e.CanExecute = ShouldBeEnabled(sender as UIApplication, true);
  }

  class SetupAncillaryExportCmd : InternalCommand
  {
    public override Result Execute(UIApplication uiApp) => Fabrication.Run("Ancillary export setup", uiApp);
    public override void CanExecute(object sender, CanExecuteEventArgs e) => e.CanExecute = ShouldBeEnabled(sender as UIApplication, true);
  }

  class SetupLinearNestExportCmd : InternalCommand
  {
    public override Result Execute(UIApplication uiApp) => Fabrication.Run("Linear nest export setup", uiApp);
    public override void CanExecute(object sender, CanExecuteEventArgs e) => e.CanExecute = ShouldBeEnabled(sender as UIApplication, true);
  }

  class RunDataExportCmd : InternalCommand
  {
    public override Result Execute(UIApplication uiApp) => Fabrication.Run("Run data export", uiApp);
    public override void CanExecute(object sender, CanExecuteEventArgs e) => e.CanExecute = ShouldBeEnabled(sender as UIApplication, true);
  }
}
