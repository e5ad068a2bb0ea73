using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;

namespace Prisarix.OPS {
    /// <summary> Элемент, согласно к которому создается таблица для отчета с информацией о PoE в ПТК ОПС. </summary>
    /// <remarks> Данный класс содержит нестандартные правила взаимодействия для всех полей таблицы процесса отчетов. </remarks>
    [ItemSerializable]
    public sealed class OpsPoePowerTablePatternTableItem : PatternTableItem {
    }

    /// <summary> Определяет таблицу с информацией о PoE в ПТК ОПС. </summary>
    /// <remarks> Каждая запись таблицы соответствует: <see cref="OpsPoePowerRecord"/>. </remarks>
    public sealed class OpsPoePowerTableAttribute : DocSchemaTableAttribute {
        /// <summary> Инициализирует новый экземпляр класса <see cref="OpsPoePowerTableAttribute"/>.</summary>
        public OpsPoePowerTableAttribute() {
            // All three table attributes share this one pattern item type, so every PoE table uses
            // the same non-standard field rules.
            PatternTableItemType = typeof(OpsPoePowerTablePatternTableItem);
        }
    }

    /// <summary> Определяет таблицу с информацией о PoE отдельного устройства ПТК ОПС.</summary>
    /// <remarks> Каждая запись таблицы соответствует: <see cref="OpsPoeDeviceRecord"/>. </remarks>
    public sealed class OpsPoeSubDevicePowerTableAttribute : DocSchemaTableAttribute {
        /// <summary> Инициализирует новый экземпляр класса <see cref="OpsPoeSubDevicePowerTableAttribute"/>.</summary>
        public OpsPoeSubDevicePowerTableAttribute() {
            // Same pattern item as the controller table, so device rows use the same field rules.
            PatternTableItemType = typeof(OpsPoePowerTablePatternTableItem);
        }
    }

    /// <summary> Определяет таблицу сводки по PoE ПТК ОПС. </summary>
    /// <remarks> Каждая запись таблицы соответствует: <see cref="OpsPoePowerSummaryRecord"/>. </remarks>
    public sealed class OpsPoePowerSummaryTableAttribute : DocSchemaTableAttribute {
        /// <summary> Инициализирует новый экземпляр класса <see cref="OpsPoePowerSummaryTableAttribute"/>.</summary>
        public OpsPoePowerSummaryTableAttribute() {
            // Summary rows also use the same shared pattern item.
            PatternTableItemType = typeof(OpsPoePowerTablePatternTableItem);
        }
    }

    /// <summary> Определяет поле ПТК ОПС в таблице отчета. </summary>
    /// <remarks> Класс содержит нестандартные правила взаимодействия для полей таблицы процесса отчетов. </remarks>
    public sealed class OpsPoePowerTableFieldAttribute : ItemAttribute {
        /// <summary> Инициализирует новый экземпляр класса <see cref="OpsPoePowerTableFieldAttribute"/>.</summary>
        public OpsPoePowerTableFieldAttribute() {
        }
    }
}
