/*
 * Loads the settings of a new, empty project, saves changed settings inside a transaction and
 * loads them again with a new service instance. The first load gives a default export folder named
 * after the document title under the user profile's local temp path, and creates that folder. The
 * second load gives back the saved families path and both extract options. The export folder is
 * removed in finally whether or not the assertions pass.
 */
using System;
using System.IO;
using Autodesk.Revit.DB;
using Prisarix.RBim.ProjectSettings;
using Prisarix.RBim.ProjectSettings.ExtractModelSetting;
using Prisarix.RPlatform.Realization.General;
using Xunit;

namespace Prisarix.Tests.Revit
{
    /// <summary>
    /// The project settings that the dropship add-in's settings command edits, kept in the extensible storage of the
    /// project information element of a project document of the Revit API stand-in.
    /// </summary>
    public sealed class ProjectSettingsTests
    {
        [Fact]
        public void Saved_settings_are_read_back_from_the_project_and_a_project_without_a_folder_gets_its_export_folder()
        {
            var document = new Autodesk.Revit.ApplicationServices.Application().NewProjectDocument(UnitSystem.Metric);
            var project = new RevitDocument(document);
            var service = new ProjectSettingsService();
            // The expected path is built from the user profile, not from GetTempPath, and is
            // compared exactly with what Load returns.
            string exportFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "AppData", "Local", "Temp", "Bim Exchanger", document.Title);

            try
            {
                // never saved: the default settings, with the export folder made under the user's temp folder
                var unsaved = service.Load(project);
                Assert.Equal(exportFolder, unsaved.PathToFamiliesFolder);
                Assert.True(Directory.Exists(exportFolder));

                var settings = new ProjectSettings { PathToFamiliesFolder = "families" };
                // ExtractModelSettings is exposed through its interface, so it is cast to the
                // concrete type to set its options.
                var extract = (ExtractModelSettings)settings.ExtractModelSettings;
                extract.SpatialElementType = SpatialElementType.Space;
                extract.IncludeGraphicElements = false;
                // Save writes into the document, so it runs inside a started transaction that is
                // committed before reading back.
                using (var transaction = new Transaction(document, "settings"))
                {
                    transaction.Start();
                    ((IProjectSettingsService)service).Save(project, settings);
                    transaction.Commit();
                }

                // A new service instance, so the values read back cannot come from state held by
                // the first one.
                var read = new ProjectSettingsService().Load(project);
                Assert.Equal("families", read.PathToFamiliesFolder);
                Assert.Equal(SpatialElementType.Space, ((ExtractModelSettings)read.ExtractModelSettings).SpatialElementType);
                Assert.False(((ExtractModelSettings)read.ExtractModelSettings).IncludeGraphicElements);
            }
            finally
            {
                // The folder exists only if the first Load got that far, and Directory.Delete
                // would throw on a missing folder.
                if (Directory.Exists(exportFolder))
                {
                    Directory.Delete(exportFolder, true);
                }
            }
        }
    }
}
