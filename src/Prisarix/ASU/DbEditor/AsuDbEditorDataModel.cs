/*
 * Lists the assemblies the ASU database editor model is built from and names the file used to
 * create a new database. Program passes NewDataBaseFileName to the database manager, and passes
 * Assemblies and GlobalAssembly to DataBaseEditor.RunDbEditor. AsuDataAssembly.Assembly serves as
 * GlobalAssembly and is also an entry in Assemblies.
 */
using System.Collections.Immutable;
using System.Reflection;
using Prisarix.CAE.GraphEditor;
using Prisarix.CAE.Model.Localization;
using Prisarix.Data;
using Prisarix.Graphic.Db;
using Prisarix.Kit.CategoryOrderService;
using Prisarix.ObjectLib.ASU.Db;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.CAE.Db.DbDevice;

namespace Prisarix.ASU.DbEditor
{
    // "AddIn" names the data model's add-in, not the namespace Prisarix.ASU.AddIn beside this one.
    using AddIn = Prisarix.Data.AddIn;
    public static class AsuDbEditorDataModel
    {
        public const string NewDataBaseFileName = "asu_dbnew";

        public static Assembly GlobalAssembly => AsuDataAssembly.Assembly;

        /// <summary>
        /// Built once when the type initializes, and immutable so the shared list cannot be
        /// altered; Program copies it with ToList before handing it on.
        /// </summary>
        public static ImmutableArray<Assembly> Assemblies { get; } =
            ImmutableArray.Create(
                typeof(CaeModelLocalizationDictionary).Assembly,
                typeof(DbAcadDevice).Assembly,
                typeof(ElWire).Assembly,
                typeof(DbOpsController).Assembly,
                AsuDataAssembly.Assembly,
                typeof(GraphItem).Assembly,
                typeof(AddIn).Assembly,
                typeof(CategoryOrderService).Assembly,
                typeof(DbGraphic).Assembly,
                typeof(DbSpatialLevel).Assembly);
    }
}
