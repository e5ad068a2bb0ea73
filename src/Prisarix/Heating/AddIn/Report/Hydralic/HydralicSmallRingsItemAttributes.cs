using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;

namespace Prisarix.Heating.AddIn.Report.Hydralic
{
    /// <summary>Элемент таблицы гидравлического отчета отопления для записей малых колец</summary>
    [ItemSerializable]
    public class SmallRingsHydralicTableItem : PatternTableItem { }

    /// <summary>
    /// Table attribute that marks record types for the small rings schema and makes their table
    /// rows SmallRingsHydralicTableItem.
    /// </summary>
    public class SmallRingsHydralicTableAttribute : DocSchemaTableAttribute
    {
        public SmallRingsHydralicTableAttribute()
        {
            PatternTableItemType = typeof(SmallRingsHydralicTableItem);
        }
    }

    /// <summary>Атрибут для полей таблицы гидравлического отчета для записей малых колец</summary>
    public class SmallRingsHydralicTableFieldAttribute : ItemAttribute { }

    /// <summary> Элемент документа данных в плагине отображения отчетов по моделям труб и оборудования отопления </summary>
    [ItemSerializable]
    internal class SmallRingsHydralicDocumentItem : HeatingRingHydralicDocumentItem
    {
        /// <summary>
        /// Reuses the ring report item but reads its config from the small rings report, so both
        /// reports keep separate configs.
        /// </summary>
        protected override string GetConfigPath()
        {
            return SmallRingsReport.SmallHydralicRingsReport.ConfigPath;
        }
    }
}
