/*
 * Wraps a database data source as a project document and copies database files between locations.
 * CopyDataBase copies the file, and a file with the SDF extension goes through an external
 * converter program when the active format differs. For non-default databases it also copies the
 * image folder beside the file. The instance path sets DataSource through CreateNew or Open.
 * InstallDataSource then hooks table change events, forces a load that lets pending value
 * conversions run and sets display options. Save and Dispose act on that DataSource.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing.Imaging;
using System.Diagnostics;
using System.Reflection;
using System.Resources;
using Prisarix.Data.DbSourceFile;
using Prisarix.Data.Localization;
using static Prisarix.OS;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;

namespace Prisarix.Data;

public abstract class DataBaseDocument : IDisposable, IProjectNamedDocument
{
    /// <summary>
    /// Derived documents name the assembly whose data domain and model they use. CreateNew compares
    /// its FullName with each domain's AssemblyName.
    /// </summary>
    protected abstract Assembly DataBaseAssembly { get; }

    /// <summary>
    /// Static and shared by all documents, so CreateNew opens whatever name is set here at the time
    /// of the call.
    /// </summary>
    public static string NewDbName { get; set; } = string.Empty;
    
    private static readonly string[] ImageExtensions = new[] { "*.jpg", "*.png", "*.bmp", "*.gif" };
    public static void CopyDataBase(string sourcePath, string destinationPath, bool isDefaultDb)
    {
        if (string.IsNullOrEmpty(sourcePath) || string.IsNullOrEmpty(destinationPath))
        {
            return;
        }

        if (!Directory.Exists(destinationPath))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));
        }

        CopyDatabase(sourcePath, destinationPath);
        if (!isDefaultDb)
        {
            CopyImages(sourcePath, destinationPath);
        }
    }

    private static void CopyDatabase(string sourcePath, string destinationPath)
    {
        if (NeedToConvertDb(sourcePath))
        {
            ConvertDb(sourcePath, destinationPath);
        }
        else
        {
            File.Copy(sourcePath, destinationPath, true);
        }
    }

    private static bool NeedToConvertDb(string dbPath)
    {
        // Conversion is needed only when the path ends with the SDF extension and the active
        // extension does not include it. In every other case a plain overwrite copy is enough.
        if (dbPath != null && dbPath.EndsWith(DbFileExtension.SdfExtension)
            && !DbFileExtension.ActiveDbExtension.Contains(DbFileExtension.SdfExtension))
        {
            return true;
        }
        return false;
    }

    private static void ConvertDb(string sourcePath, string destinationPath)
    {
        // Copies the source next to the destination under the destination's base name with the SDF
        // extension. It then runs the converter program on that quoted path without a window,
        // waits for it to exit and deletes the temporary copy.
        string sdfFileName = GetSdfFileName(destinationPath);
        File.Copy(sourcePath, sdfFileName, true);
        var startInfo = new ProcessStartInfo(GetConverterApplicationFileName());
        startInfo.Arguments += "\"" + sdfFileName + "\"";
        startInfo.CreateNoWindow = true;
        var proc = Process.Start(startInfo);
        // Waiting keeps the temporary file from being deleted while the converter still uses it.
        // Process.Start may return null, and then nothing waits.
        proc?.WaitForExit();
        File.Delete(sdfFileName);
    }

    private static string GetConverterApplicationFileName()
    {
        // The converter program must sit in the same directory as this assembly.
        var directory = Path.GetDirectoryName(Assembly.GetAssembly(typeof(DataBaseDocument)).Location);
        return PathCombiner.Combine(directory, "Prisarix.CeToSqLiteConverter.exe");
    }

    private static string GetSdfFileName(string dbPath)
    {
        var directoryName = Path.GetDirectoryName(dbPath);
        var name = Path.GetFileNameWithoutExtension(dbPath);

        Guard.ThrowIf.Argument.IsNull(directoryName, nameof(directoryName));
        Guard.ThrowIf.Argument.IsNull(name, nameof(name));

        return PathCombiner.Combine(directoryName, name + DbFileExtension.SdfExtension);
    }

    private static void CopyImages(string sourcePath, string destinationPath)
    {
        string? sourceFolder = Path.GetDirectoryName(sourcePath);
        Guard.ThrowIf.Variable.IsNull(sourceFolder, nameof(sourceFolder));
        var sourceDbName = Path.GetFileNameWithoutExtension(sourcePath); 
        Guard.ThrowIf.Variable.IsNull(sourceDbName, nameof(sourceDbName));
        // Images live in a folder beside the database, named after its file without extension. If
        // that folder is missing or empty, no destination folder is created.
        var sourceImageFolder = PathCombiner.Combine(sourceFolder, sourceDbName);
        if (!Directory.Exists(sourceImageFolder))
        {
            return;
        }
        var sourceImageInfos = GetFolderImages(sourceImageFolder);
        if (sourceImageInfos.Count == 0)
        {
            return;
        }
        string? destinationFolder = Path.GetDirectoryName(destinationPath);
        var destinationDbName = Path.GetFileNameWithoutExtension(destinationPath);
        Guard.ThrowIf.Variable.IsNull(destinationDbName, "destDbName");
        var destinationImageFolder = PathCombiner.Combine(destinationFolder, destinationDbName);

        Directory.CreateDirectory(destinationImageFolder);

        foreach (var imageInfo in sourceImageInfos)
        {
            // CopyTo with overwrite replaces a destination image that already exists.
            imageInfo.CopyTo(PathCombiner.Combine(destinationImageFolder, imageInfo.Name), true);
        }
    }
    
    private static List<FileInfo> GetFolderImages(string imageDir)
    {
        var d = new DirectoryInfo(imageDir);
        var imageInfos = new List<FileInfo>();
        // Collects files for each pattern in ImageExtensions order, from the top folder only.
        foreach (var imageExtension in ImageExtensions)
        {
            imageInfos.AddRange(d.GetFiles(imageExtension));
        }

        return imageInfos;
    }

    public IDataSource DataSource { get; private set; }

    public virtual void CreateNew()
    {
        foreach (var item in AddIn.DataBase.DataDomains)
        {
            if (item.DataAssembly.AssemblyName == DataBaseAssembly.FullName)
            {
                // Only the first domain whose assembly matches is used. With no match, DataSource
                // stays unset.
                IDataSource source = item.DataAssembly.CreateSource();
                source.Open(NewDbName);

                InstallDataSource(source);
                AddIn.DataBase.AddDataSource(source);
                return;
            }
        }
    }

    public void Open(string url)
    {
        var DataBase = AddIn.DataBase;
        // A source that is already registered for the file is reused. A new source that fails to
        // open is neither registered nor installed, so DataSource keeps its earlier value.
        IDataSource? source = DataBase.FindSourceByFileName(url);

        if (source == null)
        {
            var DataModel = AddIn.DataModel;
            source = DataModel.CreateDataSource(DataBaseAssembly);
            source.Open(url);
            if (source.IsOpened)
            {
                DataBase.AddDataSource(source);
            }
            else
            {
                return;
            }
        }

        InstallDataSource(source);
        source.Name = System.IO.Path.GetFileNameWithoutExtension(url);
    }

    public void Save(string url)
    {
        DataSource.SaveAs(url);
        DataSource.Name = System.IO.Path.GetFileNameWithoutExtension(url);
    }

    public override string ToString()
    {
        return string.Empty;
    }

    protected void OnChanged()
    {
    }

    private void InstallDataSource(IDataSource dataSource)
    {
        DataSource = dataSource;
        InstallDataSet();
        ConvertDataBaseAndLoadObjects();
        DataSource.IsEnableEditMultypleObjects = true;
        DataSource.HideEmptyTable = false;
        DataSource.Text = DataBaseLocalizationDictionary.БДПроекта0.GetLocalizedString();
    }

    private void ConvertDataBaseAndLoadObjects()
    {
        // Guards the index 0 access below against a source with no tables.
        if (DataSource.DataTypedSources.Count == 0)
        {
            return;
        }
        // открытие таблиц бд и конвертирование значений носит фрагментарный характер
        // поэтому лучше загрузить все объекты всех таблиц из базы, 
        // чтобы все таблицы подконвертировались и перенеслисть значени
        DataSource.DataTypedSources[0].GetDataObject(0);
    }

    private void InstallDataSet()
    {
        foreach (IDataTypedSource item in DataSource.DataTypedSources)
        {
            InstallDataTable(item);
        }
        // Tables added later are hooked through this handler. Only additions hook a table; other
        // actions just call OnChanged.
        DataSource.DataTypedSources.CollectionChanged += DataTypedSources_CollectionChanged;
    }

    private void DataTypedSources_CollectionChanged(object? sender, ItemCollectionChangeEventArgs e)
    {
        if (e.Action == ItemCollectionChangeAction.Added)
        {
            InstallDataTable((IDataTypedSource)e.Element);
        }
        OnChanged();
    }

    private void InstallDataTable(IDataTypedSource table)
    {
        table.DataTableChanged += table_DataTableChanged;
    }

    private void table_DataTableChanged(object? sender, EventArgs e)
    {
        OnChanged();
    }

    /// <summary>
    /// Closes the source only when it exists and is open, so disposing an unopened document does
    /// nothing.
    /// </summary>
    public void Dispose()
    {
        var source = DataSource;
        if (source != null && source.IsOpened)
        {
            DataSource.Close();
        }
    }
}
