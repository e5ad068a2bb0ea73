using Prisarix.Acad.Localization;
using Prisarix.CAE;
using Prisarix.CAE.Project;
using static Prisarix.OS;
using Prisarix.Reflection;

namespace Prisarix.OPS.AddIn.Reports.FireZoneReport
{
   /// <summary>
   /// Конфигурация для документа зон пожаротушения
   /// </summary>
   public sealed class OpsFireZoneReportConfig : Config
   {
      /// <summary>
      /// Тип сортировки строк таблиц
      /// </summary>
      [ColumnInfo(Name = "SortingType")]
      public FireZoneSorterType SortingType { get; set; }
   }
}
