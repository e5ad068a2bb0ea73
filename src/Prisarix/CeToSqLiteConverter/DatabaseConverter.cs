/*
 * Converts .sdf databases, opened through the SqlCe layer, into SQLite .db files placed beside
 * each source. The path list comes from a file dialog, a recursive folder search or the caller's
 * arguments. For each path, Run opens both connections and reads the source catalog. It then marks
 * columns named "id" as primary keys, creates the tables in the destination and copies rows one
 * table at a time, showing progress for each phase. A failure in one file is logged and recorded,
 * and the loop moves on to the next file. A final message box lists converted and failed files.
 * The progress factory built in the constructor serves both phases.
 */
#region --- Using directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Guard;

using Prisarix.Database.SqlBase;
using Prisarix.Database.SqlCe;
using Prisarix.Database.SqLite;
using Prisarix.Platform.UI.ProgressBar;
using Prisarix.Studio.Utils;
#endregion

namespace Prisarix.CeToSqLiteConverter
{
    /// <summary>
    /// Chooses how Run gets its paths: SelectFile and SelectFolder replace the arguments with what
    /// the user picks in a dialog, and Files uses the arguments as given.
    /// </summary>
    public enum DatabaseConverterMode
    {
        SelectFile,
        SelectFolder,
        Files
    }

    public sealed class DatabaseConverter
    {
        private readonly DatabaseConverterMode _mode;
        private readonly Studio.Forms.IProgressShowerFactory _progressShowerFactory;


        /// <summary>
        /// The progress factory is handed a new DialogStack, so each converter has its own stack of
        /// handles.
        /// </summary>
        public DatabaseConverter(DatabaseConverterMode mode)
        {
            _mode = mode;
            
            var dialogStack = new DialogStack();
 
            _progressShowerFactory = new ProgressShowerFactory(dialogStack);
        }

        /// <summary>
        /// Returns an empty array on cancel, which makes Run return quietly. Otherwise it returns
        /// exactly one path. With CheckFileExists off, a typed name of a file that does not exist
        /// is still returned.
        /// </summary>
        private string[] SelectSdfFile()
        {
            var dialog = new OpenFileDialog();
            dialog.Filter = @"Database sdf file (*.sdf)|*.sdf";
            dialog.CheckFileExists = false;
            if (dialog.ShowDialog() != DialogResult.OK)
                return [];
            var fileName = dialog.FileName;
            ThrowIf.Argument.IsNull(fileName, "path");
            return [fileName];
        }

        /// <summary>
        /// SearchOption.AllDirectories includes nested subfolders. A cancelled dialog or a folder
        /// with no .sdf files gives an empty array.
        /// </summary>
        private string[] SelectSdfFilesFromFolder()
        {
            using var dialog = new FolderBrowserDialog();
            dialog.ShowNewFolderButton = false;
            dialog.Description = @"Database folder";
            if (dialog.ShowDialog() != DialogResult.OK)
                return [];
            var folder = dialog.SelectedPath;
            if (folder == null)
                return [];
            return Directory.EnumerateFiles(folder, "*.sdf", SearchOption.AllDirectories).ToArray();
        }


        public void Run(string[] args)
        {
            // A null argument array becomes empty so that the Length check below works in Files
            // mode.
            args ??= [];
            switch (_mode)
            {
                case DatabaseConverterMode.SelectFile:
                    args = SelectSdfFile();
                    break;
                case DatabaseConverterMode.SelectFolder:
                    args = SelectSdfFilesFromFolder();
                    break;
            }

            // With no paths, nothing is printed and no summary box appears.
            if (args.Length == 0)
                return;
            Console.WriteLine(@"Process: " + (Environment.Is64BitProcess ? "x64" : "x86"));
            Console.WriteLine($@"OS Version: {Environment.OSVersion} {(Environment.Is64BitOperatingSystem ? "x64" : "x86")}");

            // i is incremented before printing, so the progress line counts from 1, e.g. "(1/3)",
            // "(2/3)", "(3/3)".
            int i = 0;
            var count = args.Length;
            var stopWatch = new Stopwatch();
            stopWatch.Start();
            var converted = new List<string>();
            var notConverted = new List<string>();
            foreach (var @file in args)
            {
                // This outer handler covers failures before the inner try, such as opening the
                // source or creating the destination file. Such a file lands in notConverted and
                // the loop goes on.
                try
                {
                    i++;
                    Console.WriteLine($@"Converting: {file} ({i}/{count})");
                    var sourceFileName = file;

                    ThrowIf.Variable.IsNull(sourceFileName, "source");
                    // The destination keeps the folder and base name, e.g. C:\data\a.sdf becomes
                    // C:\data\a.db.
                    var destFileName = Path.ChangeExtension(sourceFileName, "db");

                    ThrowIf.Variable.IsNull(destFileName, "dest");

                    // если файл с целевой БД существует пропускаем сконвертирования файла
                    if (File.Exists(destFileName))
                    {
                        // A skipped file still counts as not converted, so the summary below uses
                        // the error icon.
                        notConverted.Add($"{file}: файл (.db) уже существует в локации. Необходимо убрать файл для повторной конвертации.");
                        continue;
                    }

                    var sourceConnection = SqlCeConnectionFactory.CreateConnection();
                    sourceConnection.OpenConnection(sourceFileName);

                    SqlLiteConnectionFactory.CreateFile(destFileName);
                    var destConnection = SqlLiteConnectionFactory.CreateConnection();
                    destConnection.OpenConnection(destFileName);

                    // Order matters here. The catalog must be read before SetPrimaryKeyInfo edits
                    // its columns. The tables must exist in the destination before ConvertData
                    // selects from them.
                    try
                    {
                        var catalog = new CeCatalog();
                        catalog.Create(sourceConnection);
                        SetPrimaryKeyInfo(catalog);
                        ConvertSchema(destConnection, sourceConnection, catalog);
                        // This second progress display covers the data phase. Its maximum equals
                        // the table count because ConvertData advances one step per table.
                        var progressShower = _progressShowerFactory.CreateInstance(
                            new Studio.Forms.ProgressBarOptions
                            {
                                HeaderText = "БД: " + sourceConnection.DatabaseName,
                                ProgressMaximum = catalog.Tables.Count
                            });
                        ConvertData(destConnection, sourceConnection, catalog, progressShower);
                        converted.Add(file);
                    }
                    catch (Exception exception)
                    {
                        ExceptionLogger.Log(exception);
                        notConverted.Add(file);
                    }
                    finally
                    {
                        // Both connections are closed whether the conversion succeeded or threw.
                        sourceConnection.CloseConnection();
                        destConnection.CloseConnection();
                    }

                }
                catch (Exception exception)
                {
                    ExceptionLogger.Log(exception);
                    notConverted.Add(file);
                }
            }

            stopWatch.Stop();
            // The elapsed time spans every path, including skipped and failed ones.
            Trace.WriteLine($"Convert all time:{stopWatch.Elapsed}");
            var message = new StringBuilder();
            if (converted.Count > 0)
            {

                message.AppendLine("Конвертация базы прошла успешно:");
                converted.ForEach(delegate (string @file)
                {
                    message.AppendLine(@file);
                });
            }

            if (notConverted.Count > 0)
            {
                message.AppendLine("Не удалось сконвертировать базу:");

                notConverted.ForEach(delegate (string @file)
                {
                    message.AppendLine(@file);
                });
            }

            // The icon is Error when any file failed or was skipped, and Information otherwise.
            MessageBox.Show(message.ToString(), @"Результат конвертирования", MessageBoxButtons.OK, notConverted.Count > 0 ? MessageBoxIcon.Error : MessageBoxIcon.Information);
        }

        /// <summary>
        /// Copies rows table by table. Each source table is filled without accepting changes, so
        /// its rows stay Added. Those rows are merged into a DataSet filled from the destination
        /// table. Update then writes them through the commands generated by the command builder.
        /// </summary>
        private void ConvertData(IDataSourceConnection destConnection, IDataSourceConnection sourceConnection,
            CeCatalog sourceCatalog, Studio.Forms.IProgressShower progressShower)
        {
            progressShower.Start(delegate (Studio.Forms.IProgressState state)
            {
                ThrowIf.Variable.IsNull(state, nameof(state));
                int progressValue = 0;
                var tablesCount = sourceCatalog.Tables.Count;

                foreach (var table in sourceCatalog.Tables)
                {
                    progressValue++;
                    state.ProgressText = $@"БД: {sourceConnection.DatabaseName} Таблица [{progressValue}/{tablesCount}] {table.Name}";
                    state.ProgressValue = progressValue;

                    var sourceTable = new DataSet();
                    var destTable = new DataSet();
                    // Closing brackets are doubled so that the name stays one identifier, e.g. a]b
                    // becomes [a]]b].
                    var quotedName = table.Name?.Replace("]", "]]");
                    var adapterSource = sourceConnection.CreateDbDataAdapter("Select * from [" + quotedName + "]");
                    var adapterDest = destConnection.CreateDbDataAdapter("Select * from [" + quotedName + "]");
                    var commandBuilder = destConnection.CreateDbCommandBuilder(adapterDest);
                    // The generated INSERT, UPDATE and DELETE commands quote column names with the
                    // same brackets as the SELECT.
                    commandBuilder.QuotePrefix = "[";
                    commandBuilder.QuoteSuffix = "]";
                    adapterDest.UpdateCommand = commandBuilder.GetUpdateCommand();
                    adapterDest.InsertCommand = commandBuilder.GetInsertCommand();
                    adapterDest.DeleteCommand = commandBuilder.GetDeleteCommand();

                    // With AcceptChangesDuringFill off, every filled row keeps RowState Added.
                    // That is what lets GetChanges return them and Update insert them.
                    adapterSource.AcceptChangesDuringFill = false;
                    adapterSource.Fill(sourceTable, table.Name);
                    adapterDest.Fill(destTable, table.Name);

                    // GetChanges returns null when no row is changed, e.g. an empty source table.
                    // Then the merge is skipped and Update writes nothing.
                    DataSet? changes = sourceTable.GetChanges();
                    if (changes != null)
                    {
                        destTable.Merge(changes);
                    }
                    // The merged rows live under table.Name, the same name used for both Fill
                    // calls. A missing table throws instead of passing null to Update.
                    adapterDest.Update(destTable.Tables[table.Name] ?? throw new NullReferenceException());
                }
            });
        }

       
        /// <summary>
        /// Builds a catalog over the destination connection, then appends every source table to it
        /// through AppendTable. This runs inside its own progress display with one step per table.
        /// </summary>
        private void ConvertSchema(
            IDataSourceConnection destConnection,
            IDataSourceConnection sourceConnection,
            CeCatalog sourceCatalog)
        {
            var destCatalog = new CeCatalog();
            destCatalog.Create(destConnection);

            // progressValue is captured by the delegate and counts 1..tablesCount for the text and
            // the bar.
            var progressValue = 0;
            var tablesCount = sourceCatalog.Tables.Count;

            var progressShower = _progressShowerFactory.CreateInstance(
                new Studio.Forms.ProgressBarOptions
                {
                    HeaderText = "БД: " + sourceConnection.DatabaseName,
                    ProgressMaximum = sourceCatalog.Tables.Count
                });
            progressShower.Start(delegate (Studio.Forms.IProgressState state)
            {
                ThrowIf.Variable.IsNull(state, nameof(state));

                foreach (var table in sourceCatalog.Tables)
                {
                    progressValue++;
                    state.ProgressText = $@"БД: [{sourceConnection.DatabaseName}] | Создание таблицы: [{progressValue}/{tablesCount}] {table.Name}";
                    state.ProgressValue = progressValue;

                    destCatalog.AppendTable(table, destConnection);
                }
            });
        }

        /// <summary>
        /// Edits the source catalog in place before ConvertSchema uses it. In every table, a column
        /// named exactly "id" (case-sensitive) becomes a primary key with autoincrement off. Tables
        /// without such a column are left unchanged.
        /// </summary>
        private void SetPrimaryKeyInfo(CeCatalog sourceCatalog)
        {
            foreach (var table in sourceCatalog.Tables)
            {
                foreach (var c in table.Columns)
                {
                    if (c.Name != "id")
                        continue;
                    c.PrimaryKey = true;
                    c.Autoincrement = false;
                }
            }
        }
    }
}
