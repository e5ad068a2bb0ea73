/*
 * Declares the set of port properties that can be exposed for marking. Each property is tagged
 * with a Markable attribute that names a localization key from the cabling-system or wire-common
 * dictionaries. Together they cover the port itself, its panel and cabinet, floor and room
 * numbering, the Wp data and the panel's cable and port types. Implementers supply all values, and
 * the interface holds no logic.
 */
using Prisarix.CAE.Model.Markable;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using static Prisarix.ObjectLib.SCS.Db.Localization.ObjectLibScsLocalizationDictionary;
using static Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary;

namespace Prisarix.ObjectLib.SCS.Db.DbPorts
{

    public interface IMarkableScsPort
    {
        /// <summary>
        /// The second argument, true, appears only here and on MasterPanelName and
        /// MasterPanelMarkName.
        /// </summary>
        [Markable(ОбозначениеПорта, true)]      string PortMark { get; set; }
        [Markable(МаркировкаПорта)]             string PortMarking { get; }


        [Markable(НомерПортаПанели)]            string MasterPort { get; set; }
        [Markable(ИмяШкафа)]                    string MasterShellName { get; set; }
        [Markable(ОбозначениеПанели, true)]     string MasterPanelName { get; set; }
        [Markable(ИмяПанелиНаВиде, true)]       string MasterPanelMarkName { get; set; }
        [Markable(МаркировкаПанели)]            string MasterPanelMark { get; }
        /// <summary>
        /// This is one of the few integer members, and NumTypeIndex and NumTypeRoomIndex are the
        /// others, while the rest are strings.
        /// </summary>
        [Markable(НомерШкафа)]                  int MasterShellId { get; set; }
        [Markable(ИдетификаторПанели)]          string MasterPanelIdMark { get; }
        [Markable(ОбозначениеПанелиНаВиде)]     string MasterPanelMarking { get; }

        [Markable(НомерПортаНаЭтаже)]           int NumTypeIndex { get; set; }
        [Markable(НомерПортаВПомещении)]        int NumTypeRoomIndex { get; set; }
        [Markable(НомерКорпуса)]                string BuildingIndex { get; set; }
        [Markable(НомерЭтажа)]                  string RoomFloor { get; set; }

        [Markable(ОбозначениеРМ)]               string WpMark { get;  }
        /// <summary>
        /// The key is qualified explicitly with WireCommonLocalizationDictionary rather than left
        /// to the static imports.
        /// </summary>
        [Markable(WireCommonLocalizationDictionary.НомерПомещения)]            string RoomName { get; set; }
        [Markable(НомерРМНаЭтаже)]              string WpNumFloorIndex { get;  }
        [Markable(НомерРМВПомещении)]           string WpNumRoomIndex { get; }


        [Markable(ТипПортаМодуляРМ)]                string ParentPortType { get; }
        [Markable(КабельнаяСистемаМодуляРМ)]        string ParentCableType { get; }

        [Markable(МногобквенныйКод)]        string MasterPanelMultyLetterCode { get; }

        [Markable(НомерЮнитаПанелиВШкафу)]  string MasterPanelUnitMark { get; }
        [Markable(КабельнаяСистемаПанели)] string MasterPanelCableType { get; }
        [Markable(ТипПортаПанели)] string MasterPanelPortType { get; }
    }
}
