/*
 * On initialization adds ClimateTable and SafeDegree to the type service. RegisterAutoAddTypes is
 * public and static, so it can also be called without the component.
 */
using static Prisarix.Data.AddIn;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.Utils;

namespace Prisarix.SCS
{
    [Component]
    public sealed class ScsWcExcelExportService : CwComponent
    {
        public override void Initialize()
        {
            RegisterAutoAddTypes();
        }

        /// <summary>
        /// Регистрирует типы данных, экспорт когорых включен.
        /// </summary>
        public static void RegisterAutoAddTypes()
        {
            TypeService.Add(typeof (ClimateTable));
            TypeService.Add(typeof(SafeDegree));
        }
    }
}
