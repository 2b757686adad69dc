/*
 * xUnit tests that start the add-in against the stub host, capture console output, and click bound
 * command slots with documents built by Open. xUnit constructs the class once per test, so each
 * test gets a fresh host and output writer and no bindings or lines carry over. The tests check
 * how many slots are bound and which slots are enabled for a missing, modifiable or family
 * document or a nonexistent folder. They also check that import prompts and runs nothing when no
 * source configuration is found.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

public class CommandTests
{
  /// <summary>
  /// A fresh GUID under the temp path names a folder that is not expected to exist, so the stub
  /// finds no source configuration for it.
  /// </summary>
  static readonly string Missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
  StringWriter m_output = new StringWriter();
  UIControlledApplication m_host = new UIControlledApplication();

  public CommandTests()
  {
    Console.SetOut(m_output);
    new MEPFabricationPartCommands.Application().OnStartup(m_host);
  }

  static UIApplication Open(string folder, bool modifiable = false, bool family = false) =>
    new UIApplication { ActiveUIDocument = new UIDocument { Document = new Document { FabricationFolder = folder, IsModifiable = modifiable, IsFamilyDocument = family } } };

  bool Click(string id, UIApplication uiApp) => m_host.Bindings[id].Click(uiApp);

  [Fact]
  public void EverySlotIsBoundEnabledAndRunsItsOwnFeature()
  {
    var uiApp = Open(Path.GetTempPath());
    Assert.Equal(14, m_host.Bindings.Count);
    Assert.All(m_host.Bindings.Values, binding => Assert.True(binding.Click(uiApp)));
    // Each click prints one "feature: folder" line, so 14 distinct lines show that no two slots
    // run the same feature.
    var lines = m_output.ToString().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
    Assert.Equal(14, lines.Distinct().Count());
    // TrimEnd drops the carriage return that WriteLine leaves on Windows, since the split was only
    // on '\n'.
    Assert.All(lines, line => Assert.EndsWith(Path.GetTempPath(), line.TrimEnd()));
  }

  [Fact]
  public void SlotsAreEnabledOnlyFromASuitableDocument()
  {
    Assert.All(m_host.Bindings.Values, binding => Assert.False(binding.Click(new UIApplication())));
    Assert.All(m_host.Bindings.Values, binding => Assert.False(binding.Click(Open(Path.GetTempPath(), modifiable: true))));
    Assert.False(Click("ID_FABRICATION_PRINT_REPORTS", Open(Missing)));
    Assert.False(Click("ID_FABRICATION_RUN_EXPORT_DATA", Open(Missing)));
    Assert.True(Click("ID_FABRICATION_PRINTER_SETUP", Open(Missing)));
    Assert.False(Click("ID_IMPORT_FAB_MAJ", Open(Path.GetTempPath(), family: true)));
    Assert.True(Click("ID_FABRICATION_ITEM_REPORT", Open(Path.GetTempPath(), family: true)));
  }

  [Fact]
  public void ImportWithoutASourceConfigurationPromptsAndImportsNothing()
  {
    bool prompted = false;
    // Click blocks while a prompt is shown, so this WinForms timer closes open forms every 500 ms
    // and records that one appeared; it ticks only while a message loop runs on this thread.
    var timer = new Timer { Interval = 500 };
    timer.Tick += (sender, e) =>
    {
      foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
      {
        prompted = true;
        form.Close();
      }
    };
    timer.Start();
    Assert.True(Click("ID_IMPORT_FAB_MAJ", Open(Missing)));
    timer.Stop();
    Assert.True(prompted);
    // The feature name never reached the output, so Fabrication.Run was not called.
    Assert.DoesNotContain("Import job", m_output.ToString());
  }
}
