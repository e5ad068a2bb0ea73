/*
 * Starts the database editor. Main routes UI-thread exceptions to the logger, enables visual
 * styles and logs anything that escapes Start, so a startup failure ends the process without
 * rethrowing. Start builds the application container, runs the module storage system and resolves
 * the database manager and directories. StartDbEditor sets up the manager, points it at the "data"
 * folder under the installation directory, and registers converters for legacy field attributes.
 * It then runs the update check and hands the model assemblies to the editor. Everything after
 * RunSystem runs inside the storage's using block, so the storage is disposed only once
 * StartDbEditor returns.
 */
using System.Runtime.CompilerServices;

namespace ElectricaDataBaseEditor;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Prisarix.Data;
using Prisarix.Data.DataBaseMager;
using Prisarix.SelfLoader;
using System.Threading;
using Prisarix.Utils;
using Prisarix.Studio.Utils;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.CAE.Db;
using Prisarix.Studio.Core;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.CAE.Db.DbDevice;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.CAE.GraphEditor;
using Prisarix.Kit.CategoryOrderService;
using Prisarix.CAE.Model.Localization;
using static Prisarix.OS;
using Prisarix.DocumentReport;
using Prisarix.ObjectLib.ESN.Db.DbConverters.DbLightConverter;
using Prisarix.ObjectLib.ESN.Db.DbConverters.DbElAutomatConverter;
using Prisarix.ObjectLib.ESN.Db.DbConverters.DbElRailMountTypeConverter;
using Prisarix.ObjectLib.ESN.Db.Attributes;
using Prisarix.Graphic.Db;

internal static class Program
{
    /// <summary>
    /// Главная точка входа для приложения..
    /// </summary>
    [STAThread]
    private static void Main()
    {
        // Hooked first, before any form exists, so exceptions raised on the UI thread during the
        // whole session go to ApplicationThreadException and are logged.
        Application.ThreadException += new ThreadExceptionEventHandler(ApplicationThreadException);
        Application.EnableVisualStyles();

        try
        {
            Start();
        }
        catch (Exception ex)
        {
            ExceptionLogger.Log(ex);
        }
    }

    private static void Start()
    {
        var container = ApplicationLoader.StartApplication();

        // The storage is disposed only after StartDbEditor returns.
        using (var stor = container.ResolveNotNull<ICwModuleStorage>())
        {
            stor.RunSystem();
            var baseManager = container.ResolveNotNull<IDataBaseManager>();
            var directories = container.ResolveNotNull<IDirectories>();
            // The update checker is resolved with Resolve rather than ResolveNotNull, unlike the
            // two services above.
            StartDbEditor(baseManager, directories, container.Resolve<IUpdateChecker>());
        }
    }

    private static void StartDbEditor(IDataBaseManager baseManager, IDirectories directories, IUpdateChecker updateChecker)
    {
        // Sets the name of the new-database file before the data directory is loaded.
        baseManager.DbNewFile = "el_dbnew";
        AddIn.ExcelGenerator = new CaeTableGenerator();
        baseManager.ShowInTaskBar = true;
        baseManager.Mode = Prisarix.Data.FormModeEnum.Old;
        // Each type is listed only to reach its assembly. These are the assemblies handed to the
        // editor in RunDbEditor.
        List<System.Reflection.Assembly> assemblies = new()
        {
            typeof(CaeModelLocalizationDictionary).Assembly,
            typeof(DbAcadDevice).Assembly,
            typeof(ElWire).Assembly,
            typeof(DbElAutomat).Assembly,
            typeof(GraphItem).Assembly,
            typeof(AddIn).Assembly,
            typeof(CategoryOrderService).Assembly,
            typeof(DbGraphic).Assembly
        };

        // If the installation directory is null or empty, the method returns before loading data,
        // registering converters, checking updates or opening the editor, so the process simply
        // ends.
        string dbDir = directories.ProgramInstallation;
        if (string.IsNullOrEmpty(dbDir))
            return;
        // The database directory is the "data" subfolder of the installation directory.
        string dbDest = PathCombiner.Combine(dbDir, "data");
        baseManager.LoadDbDirDestination(dbDest);

        // Each call pairs a legacy field-name attribute type with the delegate used for fields
        // marked with it. Some delegates are static methods; others are instance methods on newly
        // created converter objects. This registration happens before RunDbEditor opens the
        // editor.
        AddIn.DataModel.AddOldFieldAttributeConverterDelegate(typeof(DataOldKccFieldNameAttribute), DbKccLightConverter.Convert);
        AddIn.DataModel.AddOldFieldAttributeConverterDelegate(typeof(DataOldAutomatFieldNameAttribute), new DbElAutomatEnumReleasesConverter().Convert);
        AddIn.DataModel.AddOldFieldAttributeConverterDelegate(typeof(DataOldAutomatTypeFieldNameAttribute), new DbElAutomatEnumReleaseTypeConverter().Convert);
        AddIn.DataModel.AddOldFieldAttributeConverterDelegate(typeof(DataOldAutomatUnlinkTimeFieldNameAttribute), DbElAutomatUnlinkTimeConverter.Convert);
        AddIn.DataModel.AddOldFieldAttributeConverterDelegate(typeof(DataOldCommutationDataFieldAttribute), DbElAutomatCommutationCharactersConverter.Convert);
        AddIn.DataModel.AddOldFieldAttributeConverterDelegate(typeof(DataOldCommutationDataFakeFieldAttribute), null);
        AddIn.DataModel.AddOldFieldAttributeConverterDelegate(typeof(DataOldMountRailFieldAttribute), DbElRailMountTypeConverter.Convert);
        AddIn.DataModel.AddOldFieldAttributeConverterDelegate(typeof(DataOldLighingEmergencyPowerBlockFieldAttribute), DbElLightingEmergencyPowerBlockConverter.Convert);


        CheckUpdates(updateChecker);
        // The DbElAutomat assembly is passed both in the list and as the second argument.
        DataBaseEditor.RunDbEditor(assemblies, typeof(DbElAutomat).Assembly);
    }

    /// <summary>
    /// Because of Conditional("RELEASE"), the call in StartDbEditor is compiled away unless the
    /// RELEASE symbol is defined, so other builds never check for updates.
    /// </summary>
    [Conditional("RELEASE")]
    private static void CheckUpdates(IUpdateChecker updateChecker)
    {
        updateChecker.CheckUpdates(true);
    }

    /// <summary>
    /// Logs unhandled exceptions of the UI thread.
    /// </summary>
    private static void ApplicationThreadException(object sender, ThreadExceptionEventArgs e)
    {
        ExceptionLogger.Log(e.Exception);
    }
}
