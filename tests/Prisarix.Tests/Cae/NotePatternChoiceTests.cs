using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.CAE.Module;
using Prisarix.CAE.NoteSettings;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.SCS;
using Prisarix.Studio.DocCore;
using Prisarix.Reflection;
using Prisarix.Studio.NoteCore;
using Prisarix.Studio.Reflection;
using Prisarix.Tests.Platform;
using Prisarix.Tests.Scs;
using Xunit;

namespace Prisarix.Tests.Cae
{
    /// <summary>
    /// A note command asks the note service for the pattern of an object (NoteService.UserSelect): with more than one
    /// pattern of the active note template fitting the object's type, the user chooses in the pattern choice window that
    /// the platform's container makes (INoteSelectFormFactory); OK gives the chosen pattern and is remembered, so the
    /// window opens on it the next time, and Cancel gives none. The test plays the user in the window.
    /// </summary>
    [Collection(nameof(AdmissibilityCheckTests))]
    public sealed class NotePatternChoiceTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "note-choice-" + Guid.NewGuid().ToString("N"));

        [Fact]
        public void Of_two_fitting_patterns_the_user_picks_one_which_the_window_then_opens_on_and_cancel_picks_none()
        {
            using (new PlatformJoin(typeof(NoteSettingsManager), typeof(NoteSelectFormFactory), typeof(DialogStack)))
            {
                var notes = new NoteService(Mock.Of<ICadDocumentScale>(), CwPlatform.ResolveNotNull<INoteSettingsManager>(),
                    Mock.Of<IWoBankCollection>(), Mock.Of<IScaledSelectionService>(), Mock.Of<IWoHLGraphIterator>(), Mock.Of<IAcadDBSetter>(),
                    Mock.Of<IWoAttributeManager>(), Mock.Of<IMessageBox>(), Mock.Of<IAcadNetFactory>(), Mock.Of<ICwCadDocService>(),
                    Mock.Of<INoteLayerService>());
                // the Studio's start: the item serializer learns the serializable types, the products' install makes the
                // note schema
                var reflector = new Reflector();
                ItemReflectorBuilder.Build(reflector);
                reflector.StartReflection();
                reflector.Reflect(typeof(NotePattern).Assembly);
                reflector.EndReflection();
                if (DocSchema.GetSchema("Notes") == null)
                {
                    notes.InstallNotes(new[] { typeof(ScsBaseCross).Assembly }, null);
                }

                notes.ConfigPath = Template("Кросс", "Кросс с номером");

                string shown = null;
                var chosen = RunAsUser(() => notes.UserSelect(typeof(ScsPhoneCross)), form =>
                {
                    var list = form.Controls.OfType<ListBox>().Single();
                    list.SelectedIndex = list.Items.Count - 1;
                    return form.AcceptButton;
                });
                Assert.Equal("Кросс с номером", chosen?.Name);

                var none = RunAsUser(() => notes.UserSelect(typeof(ScsPhoneCross)), form =>
                {
                    shown = form.SelectedPatternItem?.Name;
                    return form.CancelButton;
                });
                Assert.Equal("Кросс с номером", shown);
                Assert.Null(none);
            }
        }

        // A note template of the cross's table with the given patterns, active in a settings file of its folder.
        private string Template(params string[] names)
        {
            Directory.CreateDirectory(_folder);
            var patternPath = Path.Combine(_folder, "notes.xml");
            var pattern = NotePattern.CreateNew(patternPath, "Notes")!;
            foreach (var name in names)
            {
                var item = (NotePatternItem)Activator.CreateInstance(DocSchema.GetSchema("Notes").DocumentItemType);
                item.CreateDefault();
                item.TypeName = nameof(ScsBaseCross);
                item.Name = name;
                pattern.Children.Add(item);
            }

            pattern.SaveAs(patternPath);
            var settingsPath = Path.Combine(_folder, "settings.xml");
            var settings = new NotePatternsSettingsItem { SchemaName = "Notes", FileName = settingsPath };
            var file = new NotePatternSettingFileItem { FileName = "notes.xml" };
            settings.Children.Add(file);
            settings.SetCurrent(file);
            return settingsPath;
        }

        // Runs the job on a thread of its own; when the choice window shows, the user acts on it and presses the button
        // given. A window that never shows fails the test instead of waiting.
        private static INotePatternItem RunAsUser(Func<INotePatternItem> job, Func<NoteSelectForm, IButtonControl> user)
        {
            INotePatternItem result = null;
            Exception error = null;
            var thread = new Thread(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (_, _) =>
                {
                    var form = Application.OpenForms.OfType<NoteSelectForm>().FirstOrDefault(f => f.Visible);
                    if (form == null)
                        return;
                    timer.Stop();
                    user(form).PerformClick();
                };
                timer.Start();
                try
                {
                    result = job();
                }
                catch (Exception e)
                {
                    error = e;
                }
                finally
                {
                    timer.Dispose();
                }
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromSeconds(60)), "the choice window was not answered");
            Assert.Null(error);
            return result;
        }

        public void Dispose()
        {
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }
    }
}
