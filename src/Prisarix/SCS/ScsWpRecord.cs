/*
 * Describes one row of the workplace dictionary. Only the string properties marked ScsWpDicField
 * become columns. RecObj, WP and Count are unmarked, so they carry the source object, the
 * workplace and the raw count. The count reaches the table only through CountStr, which turns it
 * into text.
 */
using Prisarix.Reflection;
using Prisarix.SCS.AddIn.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.CAE.Localization;

namespace Prisarix.SCS
{
    [ScsWpDicTable(Text = ScsAddinLocalizationDictionary.ЗаписьРМ)]
    public sealed class ScsWpRecord
    {
        public object RecObj { get; set; }

        public ScsWorkPlace WP { get; set; }

        [ScsWpDicField(Text = ScsAddinLocalizationDictionary.Здание__Этажа)]
        public string LevelBuilding { get; set; }

        [ScsWpDicField(Text = WireCommonLocalizationDictionary.Номер_помещения)]
        public string RoomName { get; set; }

        [ScsWpDicField(Text = CaeProjectLocalizationDictionary.Назначение_помещения)]
        public string RoomDescription { get; set; }

        [ScsWpDicField(Text = ScsAddinLocalizationDictionary.НаименованиеКонфигурацииРМ)]
        public string WpName { get; set; }

        public int Count { get; set; }

        /// <summary>
        /// Name = nameof(Count) gives the column the field name "Count". A Count of 3 shows as "3",
        /// while zero or a negative value shows as an empty cell.
        /// </summary>
        [ScsWpDicField(Name = nameof(Count), Text = WireCommonLocalizationDictionary.Кол_во)]
        public string CountStr
        {
            get
            {
                if(Count > 0)
                    return Count.ToString();
                else
                    return string.Empty;
            }
        } 

        [ScsWpDicField(Text = ScsAddinLocalizationDictionary.Порты)]
        public string PortData { get; set; }
    }
}
