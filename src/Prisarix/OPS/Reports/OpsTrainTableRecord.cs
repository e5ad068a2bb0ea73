/*
 * Defines one train table row. The class is marked with OpsTrainTableAttribute and each property
 * with OpsTrainTableFieldAttribute, the pair that OpsTrainTableReport.CreateSchema registers. Each
 * attribute's Text comes from a localization dictionary key. The row holds the control device, its
 * slot socket and the level value, plus text for the rooms, annunciator types and annunciator
 * count.
 */
using Prisarix.OPS.Attributes.Reports;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.AddIn.Localization;

namespace Prisarix.OPS.Reports
{
    [OpsTrainTableAttribute(Text = OpsAddinLocalizationDictionary.ЗаписьТаблицыШлейфов)]
    public sealed class OpsTrainTableRecord
    {
        [OpsTrainTableFieldAttribute(Text = OPS.Localization.ObjectLibOpsLocalizationDictionary.Device)]
        public IOpsDevice ControlDevice { get; set; }

        [OpsTrainTableFieldAttribute(Text = CAE.Localization.CaeProjectLocalizationDictionary.Частота)]
        public string LevelNumber { get; set; }

        [OpsTrainTableFieldAttribute(Text = OPS.Localization.ObjectLibOpsLocalizationDictionary.СлотСокет)]
        public IOpsSlotSocket SlotSocket { get; set; }

        [OpsTrainTableFieldAttribute(Text = OpsAddinLocalizationDictionary.НомераПомещений)]
        public string Rooms { get; set; }

        [OpsTrainTableFieldAttribute(Text = OpsAddinLocalizationDictionary.ТипыИзвещателей)]
        public string Annunciator { get; set; }

        /// <summary>
        /// Held as a string rather than a number, so the count is shown as text.
        /// </summary>
        [OpsTrainTableFieldAttribute(Text = OpsAddinLocalizationDictionary.Кол_воИзвещателей)]
        public string AnnunciatorCount { get; set; }
    }
}
