using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Prisarix.Data;
using Prisarix.Data.DataBaseMager;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.Studio.Utils;
using Xunit;

namespace Prisarix.Tests.Data
{
    /// <summary>
    /// The Electrica database editor (ElectricaDataBaseEditor's Program.Main), run as its program in a domain of its own (the editor's
    /// assembly is the entry one, so its own components stand in the container) over an installation folder that the
    /// editor's registry key names. Its start builds the container, runs the modules (the Evos caches among them), builds
    /// the data model over the catalogue and opens the data folder, up to the database manager's window, a WPF window
    /// that Mono cannot show. Then a new database is made in the data folder as the program makes one, a copy of the
    /// installation's new database (the one the editor names), a record is added through the editor's data model and
    /// saved, and the editor's record of that database opens it with the record in it; a record whose object is loaded
    /// holds the record named by the Id its reference field is given.
    /// </summary>
    // It sets process-wide environment variables and runs a second domain: it runs after the others, alone.
    [Collection(nameof(ElectricaDatabaseEditorTests))]
    public sealed class ElectricaDatabaseEditorTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "prisarix-editor-" + Guid.NewGuid().ToString("N"));

        [Fact]
        public void The_editor_starts_up_to_its_window_and_a_new_database_keeps_a_record_added_to_it()
        {
            string editor = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "../../../../../build/ElectricaDataBaseEditor/bin/Debug/net48/Prisarix.ElectricaDataBaseEditor.exe"));
            Assert.True(File.Exists(editor), "the editor is not built: " + editor);
            // an installation: its data folder, and the databases that the setup ships beside the new database's folder
            // (empty database files of the SQL Compact stand-in, which keeps its databases in SQLite files): the new
            // database, and the default graphics database, which a database's graphics converter opens
            Directory.CreateDirectory(Path.Combine(_folder, "install", "data"));
            Directory.CreateDirectory(Path.Combine(_folder, "install", "NewDataBase"));
            SQLiteConnection.CreateFile(Path.Combine(_folder, "install", "NewDataBase", "el_dbnew.sdf"));
            SQLiteConnection.CreateFile(Path.Combine(_folder, "install", "NewDataBase", "DefaultGraphic.sdf"));

            // the machine hive of Mono's registry is a folder that MONO_REGISTRY_PATH names, read once in each domain; the
            // bug service that a logged error goes to is a closed port on loopback
            string registry = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
            string bugs = Environment.GetEnvironmentVariable("PRISARIX_BUGS_SERVICE_URL");
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(_folder, "registry"));
            Environment.SetEnvironmentVariable("PRISARIX_BUGS_SERVICE_URL", "http://127.0.0.1:9/bugz/BugzService.asmx");
            var domain = AppDomain.CreateDomain("editor", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                var job = (EditorDomain)domain.CreateInstanceAndUnwrap(typeof(EditorDomain).Assembly.FullName, typeof(EditorDomain).FullName);
                job.Install(editor, Path.Combine(_folder, "install"));
                domain.ExecuteAssembly(editor);

                // the one error of the start is the window's (the database manager's WPF window, which the run-time
                // stand-ins do not carry, once the data model is built): nothing before it failed
                string[] logged = job.Logged();
                Assert.True(logged.Length == 1 && logged[0].Contains("System.Windows.Window") &&
                            logged[0].Contains("DataBaseEditor.RunDbEditor"), string.Join("\n----\n", logged));

                string file = Path.Combine(_folder, "install", "data", "counters.sdf");
                Assert.Equal(new[] { "CE-101" }, job.AddCounterAndReadBack(file, "CE-101"));
                Assert.Equal("Cable counters", job.NameWhileClosed(file, "Cable counters"));
                Assert.Equal("IP54", job.DegreeSetByIdOnALoadedCounter(Path.Combine(_folder, "install", "data", "degrees.sdf")));
                Assert.Empty(job.Logged().Skip(1));
            }
            finally
            {
                AppDomain.Unload(domain);
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
                Environment.SetEnvironmentVariable("PRISARIX_BUGS_SERVICE_URL", bugs);
            }
        }

        [Fact]
        public void A_database_copied_again_over_its_copy_replaces_the_pictures_beside_it()
        {
            // a catalogue database of the active kind with its picture folder, copied into a project twice, as a product
            // copies it on each new project of that name: the second copy takes the catalogue's new picture
            string ext = Prisarix.Data.DbSourceFile.DbFileExtension.ActiveDbExtension;
            string source = Path.Combine(_folder, "catalogue", "parts" + ext);
            string picture = Path.Combine(_folder, "catalogue", "parts", "lamp.png");
            string destination = Path.Combine(_folder, "project", "building" + ext);
            Directory.CreateDirectory(Path.GetDirectoryName(picture));
            File.WriteAllText(source, "first");
            File.WriteAllText(picture, "old picture");
            DataBaseDocument.CopyDataBase(source, destination, false);

            File.WriteAllText(source, "second");
            File.WriteAllText(picture, "new picture");
            DataBaseDocument.CopyDataBase(source, destination, false);

            Assert.Equal("second", File.ReadAllText(destination));
            Assert.Equal("new picture", File.ReadAllText(Path.Combine(_folder, "project", "building", "lamp.png")));
        }

        public void Dispose()
        {
            try
            {
                Directory.Delete(_folder, true);
            }
            catch (IOException)
            {
            }
        }

        /// <summary>The editor's side: its settings before the start, its logged errors, and the data job after it.</summary>
        public sealed class EditorDomain : MarshalByRefObject
        {
            private readonly List<string> _logged = new List<string>();

            public void Install(string editor, string folder)
            {
                // the registry key that the editor's application information reads (its RunnerInfo)
                var runnerInfo = System.Reflection.Assembly.LoadFrom(editor).GetType("Prisarix.Els.DbEditor.RunnerInfo", true);
                var key = (string)runnerInfo.GetProperty("PsScsInstallRegPath").GetValue(null);
                using (var values = Registry.LocalMachine.CreateSubKey(key))
                {
                    values.SetValue("CommonUserData", folder);
                    values.SetValue("ProductName", "Electrica database editor");
                    values.SetValue("CurVer", "26.1.0");
                }

                // the platform's silent mode: an error is reported to the bug service without a dialog, after
                // ExceptionOccured tells the listeners
                CwPlatform.Silent = true;
                ExceptionLogger.ExceptionOccured += (sender, e) => _logged.Add(e.ErrorInfo.Description);
            }

            public string[] Logged() => _logged.ToArray();

            public string[] AddCounterAndReadBack(string file, string name)
            {
                try
                {
                    return AddAndReadBack(file, name);
                }
                catch (Exception e)
                {
                    // the data layer's exceptions (the SQL Compact stand-in's among them) do not cross domains: their text does
                    throw new InvalidOperationException(e.ToString());
                }
            }

            /// <summary>The protection degree a counter already loaded holds after its field is given the degree record's Id.</summary>
            public string DegreeSetByIdOnALoadedCounter(string file)
            {
                try
                {
                    DataBaseDocument.CopyDataBase(CwPlatform.ResolveNotNull<IDataBaseManager>().DefaultDbFileName, file, true);
                    var loader = CwPlatform.ResolveNotNull<IGlbDbLoader>();
                    var source = loader.DataBase.DataModel.CreateDataSource(loader.DbAssembly);
                    source.Open(file);
                    var degree = source.GetDataTypedSource(typeof(SafeDegree)).AddNewDataObject();
                    ((SafeDegree)degree.Object).Degree = "IP54";
                    degree.SaveObject(degree.Object, false);
                    var row = source.GetDataTypedSource(typeof(DbElCounter)).AddNewDataObject();
                    var counter = (DbElCounter)row.Object;
                    row.DataType.DataFieldsParent.OfType<ReflectionDataFieldParent>().Single(f => f.Object.Name == nameof(DbElCounter.SafeDegree))
                        .SetValue(row, degree.Id);
                    source.Close();
                    return counter.SafeDegree?.Degree;
                }
                catch (Exception e)
                {
                    throw new InvalidOperationException(e.ToString());
                }
            }

            /// <summary>The name given to a record whose database is closed (as after its idle unload), which opens it.</summary>
            public string NameWhileClosed(string file, string name)
            {
                var record = new DataBaseInfoRecord(isReadOnly: true) { DbFile = file };
                record.DbName = name;
                record.CloseDataSource();
                return record.DbName;
            }

            private static string[] AddAndReadBack(string file, string name)
            {
                // a new database in the data folder, copied from the installation's new database as a product's new
                // project copies it; the editor's data model makes its tables as the database opens
                DataBaseDocument.CopyDataBase(CwPlatform.ResolveNotNull<IDataBaseManager>().DefaultDbFileName, file, true);
                var loader = CwPlatform.ResolveNotNull<IGlbDbLoader>();
                var source = loader.DataBase.DataModel.CreateDataSource(loader.DbAssembly);
                source.Open(file);
                var row = source.GetDataTypedSource(typeof(DbElCounter)).AddNewDataObject();
                var counter = (DbElCounter)row.Object;
                counter.DbName = name;
                row.SaveObject(counter, false);
                source.Close();

                // the editor's record of a database of its data folder opens it again (the folder's scan, which makes these
                // records, lists no file under Mono: it asks each file's Windows access rules, which Mono does not keep)
                var record = new DataBaseInfoRecord(isReadOnly: true) { DbFile = file };
                var names = record.DataSource.LoadTypedSource<DbElCounter>().Select(c => c.DbName).ToArray();
                record.CloseDataSource();
                return names;
            }
        }
    }

    [CollectionDefinition(nameof(ElectricaDatabaseEditorTests), DisableParallelization = true)]
    public sealed class ElectricaDatabaseEditorCollection
    {
    }
}
