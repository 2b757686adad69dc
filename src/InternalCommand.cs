using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.DB;
using System.Windows.Forms;

namespace MEPFabricationPartCommands
{
  abstract class InternalCommand
  {
    public abstract Result Execute(UIApplication uiApplication);
    public abstract void CanExecute(object sender, CanExecuteEventArgs e);


    /// <summary>
    /// The host raises this with the UIApplication as sender; any other sender is ignored and
    /// nothing runs.
    /// </summary>
    public void Executed(object sender, ExecutedEventArgs e)
    {
      UIApplication uiApp = sender as UIApplication;
      if (uiApp == null)
        return;

      Execute(uiApp);
    }

    /// <summary>
    /// Checks whether this command should be enabled based on the state of the active document
    ///   Only need to check for a source config when a fabrication config is required
    /// </summary>
    /// <param name="uiApp"></param>
    /// <param name="NeedSourceConfig"></param>
    protected bool ShouldBeEnabled(UIApplication uiApp, bool NeedSourceConfig)
    {
      // IsModifiable is true while a transaction is open, so commands stay disabled until no
      // transaction is running.
      if (uiApp != null && uiApp.ActiveUIDocument != null && !uiApp.ActiveUIDocument.Document.IsModifiable)
      {
        if (NeedSourceConfig)
        {
          Document doc = uiApp.ActiveUIDocument.Document;

          if (doc == null)
            return false;
          // Each configuration object is disposed on leaving its using block, including on the
          // early false returns.
          using (FabricationConfiguration fabricationConfiguration = FabricationConfiguration.GetFabricationConfiguration(doc))
          {
            if (fabricationConfiguration == null)
              return false;

            using (FabricationConfigurationInfo currentConfigInfo = fabricationConfiguration.GetFabricationConfigurationInfo())
            {
              if (currentConfigInfo == null)
                return false;

              // A current configuration alone is not enough; the command is enabled only when its
              // source configuration can also be found.
              using (FabricationConfigurationInfo sourceConfigInfo = FabricationConfigurationInfo.FindSourceFabricationConfiguration(currentConfigInfo))
              {
                if (sourceConfigInfo == null)
                  return false;
              }
            }
          }
        }
        // When no source config is needed, an open document with no running transaction is
        // sufficient.
        return true;
      }
      return false;
    }

    /// <summary>
    /// Returns false if the Revit environment is not suitable for fab commands
    /// </summary>
    /// <param name="uiApp"></param>
    /// <returns></returns>
    protected bool ShouldCommandBeEnabled(UIApplication uiApp)
    {
      // Unlike ShouldBeEnabled, this also rejects family documents and never looks at the
      // fabrication configuration.
      if (uiApp != null && uiApp.ActiveUIDocument != null && !uiApp.ActiveUIDocument.Document.IsModifiable && !uiApp.ActiveUIDocument.Document.IsFamilyDocument)
        return true;

      return false;
    }

    /// <summary>
    /// Executes a check to see if a fabrication configuration is available or not
    /// </summary>
    /// <param name="uiApp"></param>
    /// <returns></returns>
    protected bool HasValidFabricationConfiguration(UIApplication uiApp)
    {
      // The same chain of checks as ShouldBeEnabled, but every failure falls through to the
      // message below rather than returning quietly.
      if (uiApp != null && uiApp.ActiveUIDocument != null && !uiApp.ActiveUIDocument.Document.IsModifiable)
      {
        Document doc = uiApp.ActiveUIDocument.Document;

        if (doc != null)
        {
          using (FabricationConfiguration fabricationConfiguration = FabricationConfiguration.GetFabricationConfiguration(doc))
          {
            if (fabricationConfiguration != null)
            {
              using (FabricationConfigurationInfo currentConfigInfo = fabricationConfiguration.GetFabricationConfigurationInfo())
              {
                if (currentConfigInfo != null)
                {
                  using (FabricationConfigurationInfo sourceConfigInfo = FabricationConfigurationInfo.FindSourceFabricationConfiguration(currentConfigInfo))
                  {
                    if (sourceConfigInfo != null)
                    {
                      return true;
                    }
                  }
                }
              }
            }
          }
        }
      }

      // A command is incoming but there is no source config available
      MessageBox.Show(Properties.Resources.SelectFabricationConfiguration);
      // The prompt is shown on every failed check, including when no document is open, so this
      // suits execute time rather than CanExecute polling.
      return false;
    }
  }
}
