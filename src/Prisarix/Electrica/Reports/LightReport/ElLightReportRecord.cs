/*
 * Builds report rows for room lighting: each ElLightReportRecord pairs a RoomContour with a list
 * of ElLightData, one entry per luminaire type with its count and mounting heights. The record's
 * string properties flatten that list into one text cell each, one line per entry, so line N of
 * every column describes the same ElLightData. LightingRoomChildProvider exposes the same list as
 * the record's child items. Attributes on the types and properties attach localization keys and
 * schema names.
 */
using Prisarix.Acad;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Electrica;
using Prisarix.Electrica.AddIn.Localization;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.ElContours;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Prisarix.Electrica.Reports.LightReport;

[DocSubPattern(SchemaName = ElLightReportRecord.LightReportRecordPattern, Text = ElectricaAddInLocalizationDictionary.ЗаписьРезультатаОсвещенности)]
[ElLightCalcReportTable(Text = ElectricaAddInLocalizationDictionary.ДанныеПомещения)]
public sealed class ElLightReportRecord
{
    public const string LightReportRecordPattern = "ElLightingRecordPattern";
    
    #region Public Properties
    [RoomExplField(Text = WireCommonLocalizationDictionary.Помещение)]
    public RoomContour Room { get; set; }
    
    [RoomExplField(Text = ElsLocalizationDictionary.ТипНачинки)]
    public ElRoomExtension ElRoomData => Room.GetExtension<ElRoomExtension>();

    [RoomExplField(Text = ElectricaAddInLocalizationDictionary.ТипСветильника)]
    public string Lightings
    {
        get
        {
            // A newline is prepended once res is non-empty, giving one line per entry in LightData
            // order; an empty LightData yields an empty string.
            var res = string.Empty;
            foreach (var lightData in LightData)
            {
                if (res != string.Empty)
                {
                    res += "\n";
                }
                res += lightData.Light.Db.DbName;
            }
            return res;
        }
    }

    [RoomExplField(Text = ElectricaAddInLocalizationDictionary.ЧислоСветильников)]
    public string LightingCount
    {
        get
        {
            var res = string.Empty;
            foreach (var lightData in LightData)
            {
                if (res != string.Empty)
                {
                    res += "\n";
                }
                res += lightData.Count.ToString();
            }
            return res;
        }
    }

    [RoomExplField(Text = ElectricaAddInLocalizationDictionary.ВысотыМм)]
    public string LightingHeightsInMm
    {
        get
        {
            var res = string.Empty;
            foreach (var lightData in LightData)
            {
                if (res != string.Empty)
                {
                    res += "\n";
                }
                // All heights of one entry share its line, separated by "; ", so an entry with two
                // heights shows two values on that line.
                res += lightData.Heights.Select(x => DoubleParser.ToString(x, null)).CombineStringsWithSeparator("; ");
            }
            return res;
        }
    }

    [RoomExplField(Text = ElectricaAddInLocalizationDictionary.ВысотыМ)]
    public string LightingHeightsInM
    {
        get
        {
            var res = string.Empty;
            foreach (var lightData in LightData)
            {
                if (res != string.Empty)
                {
                    res += "\n";
                }
                // Heights are held in millimetres; dividing by 1000 gives metres, e.g. 2500
                // becomes 2.5 before formatting.
                res += lightData.Heights.Select(x => DoubleParser.ToString(x/1000, null)).CombineStringsWithSeparator("; ");
            }
            return res;
        }
    }


    /// <summary>
    /// Getter-only and initialized empty; callers fill it, and its order fixes the line order in
    /// every joined column above.
    /// </summary>
    public List<ElLightData> LightData { get; } = [];

    #endregion

}

[ElLightingTable(Text = ElectricaAddInLocalizationDictionary.ДанныеСветильника)]
public sealed class ElLightData
{
    public ElLightData(ElLighting light, int count, List<double> heightList)
    {
        // Light must be non-null because Lightings dereferences Light.Db.DbName; count and
        // heightList are stored unchecked, and the list reference itself is kept.
        Guard.ThrowIf.Argument.IsNull(light, nameof(light));
        Light = light;
        Count = count;
        Heights = heightList;
    }

    #region Public Properties
    [RoomExplField(Text = WireCommonLocalizationDictionary.Электроприемник)]
    public ElLighting Light { get; }

    [RoomExplField(Text = PlatformLocalizationDictionary.Количество)]
    public int Count { get; }

    [RoomExplField(Text = PlatformLocalizationDictionary.Высота)]
    public IReadOnlyList<double> Heights { get; }
    #endregion


}

public class LightingRoomChildProvider : IChildProvider
{
    #region Public Methods
    public IList GetChildren(object obj)
    {
        var record = obj as ElLightReportRecord;

        // Any object that is not a record, including null, gets a new empty list; a record returns
        // its own LightData list, not a copy.
        if (record == null) return new List<object>();
        return record.LightData;
    }
    #endregion

}
