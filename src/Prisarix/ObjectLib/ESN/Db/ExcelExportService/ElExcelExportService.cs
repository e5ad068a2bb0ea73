/*
 * Registers ClimateTable and SafeDegree with TypeService when the component is initialized; that
 * registration is its only work.
 */
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using static Prisarix.Data.AddIn;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ESN.Db.ExcelExportService
{
    [Component()]
    public sealed class ElExcelExportService : ModuleBase.CwComponent
    {
        public override void Initialize()
        {
            RegisterAutoAddTypes();
        }

        /// <summary>
        /// Each Initialize call repeats both Add calls in the same order.
        /// </summary>
        private static void RegisterAutoAddTypes()
        {
            TypeService.Add(typeof(ClimateTable));
            TypeService.Add(typeof(SafeDegree));
        }
    }
}
