/*
 * Builds the rows of the lighting report. A room or a lighting zone first yields a working-mode
 * row filled from its illumination data. An emergency row is then derived from such a row, either
 * as a full standalone copy with emergency values or as a slim row that sits under the working
 * row. Private helpers produce the emergency description text, the two-ratio uniformity string and
 * the utilization factor.
 */
using System;
using JetBrains.Annotations;

using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Electrica.AddIn.Localization;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.ElContours;
using Prisarix.ObjectLib.ESN.LumRoomData;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.AddIn.Reports.LightReport;

/// <summary>
/// Фабрика строк <see cref="ElLightReportRecord"/> отчета по освещению.
/// </summary>
public static class ElLightReportRecordFactory
{
    /// <summary>
    /// Создает основную строку рабочего режима для комнаты.
    /// </summary>
    public static ElLightReportRecord CreateForRoom(
        [NotNull] RoomContour room,
        int buildingNumber,
        int floorNumber)
    {
        Guard.ThrowIf.Argument.IsNull(room, nameof(room));

        // A room without the electrical extension still gets a row. In that case lumData stays
        // null, the three illuminance values become 0, and uniformity, utilization factor and
        // calculated lux stay null.
        ElRoomExtension? roomData = room.GetExtension<ElRoomExtension>();
        var lumData = roomData?.LumRoomData;
        var record = new ElLightReportRecord
        {
            Kind = ElLightReportRecordKind.WorkingMode,
            Room = room,
            HostingArea = room,
            ElRoomData = roomData,
            LumData = lumData,
            Name = room.RoomName,
            Description = room.RoomDescription,
            RequiredLux = roomData?.EnvLum,
            Area = room.RoomArea,
            EMin = lumData?.EMinProp ?? 0,
            EMax = lumData?.EMaxProp ?? 0,
            EAverage = lumData?.EAverageProp ?? 0,
            Uniformity = FormatUniformity(lumData?.EminToEavgProp, lumData?.EminToEmaxProp),
            UtilizationFactor = UtilizationFactorOf(lumData),
            CalculatedLux = roomData is not null ? Math.Round(roomData.CalcLux, 1) : null,
            KiMethodRoomIndex = lumData?.Ki,
            BuildingNumber = buildingNumber,
            FloorNumber = floorNumber
        };

        return record;
    }

    /// <summary>
    /// Создает основную строку рабочего режима для зоны.
    /// </summary>
    public static ElLightReportRecord CreateForZone(
        [NotNull] LightingAreaContour zone,
        int? buildingNumber,
        int? floorNumber)
    {
        // Building and floor numbers may be null here, because the builder passes null when a zone
        // lies on no floor contour.
        Guard.ThrowIf.Argument.IsNull(zone, nameof(zone));

        // Zone rows take the required lux from the zone's own illumination data. They leave
        // utilization factor, calculated lux, room index and room data unset.
        ScsLumRoomData lumData = zone.LumRoomData;
        var record = new ElLightReportRecord
        {
            Kind = ElLightReportRecordKind.WorkingMode,
            Zone = zone,
            HostingArea = zone,
            LumData = lumData,
            Name = zone.AreaName,
            Description = zone.LpmAreaDescription,
            RequiredLux = lumData.ReqLuxPm,
            Area = zone.LightingAreaSquare,
            EMin = lumData.EMinProp,
            EMax = lumData.EMaxProp,
            EAverage = lumData.EAverageProp,
            Uniformity = FormatUniformity(lumData.EminToEavgProp, lumData.EminToEmaxProp),
            BuildingNumber = buildingNumber,
            FloorNumber = floorNumber
        };

        return record;
    }

    /// <summary>
    /// Создает строку <see cref="ElLightReportRecordKind.EmergencyModeOnly"/> по основной строке рабочего режима.
    /// </summary>
    public static ElLightReportRecord CreateForEmergencyModeOnly([NotNull] ElLightReportRecord record)
    {
        Guard.ThrowIf.Argument.IsNull(record, nameof(record));

        // Copies identity, area and derived values from the working row but replaces the
        // illuminance figures with the emergency ones. Missing data gives 0 and null, as in
        // CreateForRoom.
        ScsLumRoomData? lumData = record.LumData;
        return new ElLightReportRecord
        {
            Kind = ElLightReportRecordKind.EmergencyModeOnly,
            Room = record.Room,
            Zone = record.Zone,
            HostingArea = record.HostingArea,
            ElRoomData = record.ElRoomData,
            LumData = lumData,
            Name = record.Name,
            Description = EmergencyDescription(record.Description),
            RequiredLux = record.RequiredLux,
            Area = record.Area,
            EMin = lumData?.EMinEmergencyProp ?? 0,
            EMax = lumData?.EMaxEmergencyProp ?? 0,
            EAverage = lumData?.EAverageEmergencyProp ?? 0,
            Uniformity = FormatUniformity(lumData?.EminToEavgEmergencyProp, lumData?.EminToEmaxEmergencyProp),
            UtilizationFactor = record.UtilizationFactor,
            CalculatedLux = record.CalculatedLux,
            KiMethodRoomIndex = record.KiMethodRoomIndex,
            BuildingNumber = record.BuildingNumber,
            FloorNumber = record.FloorNumber
        };
    }

    /// <summary>
    /// Создает строку <see cref="ElLightReportRecordKind.EmergencyModeUnderWorkingMode"/>
    /// по основной строке рабочего режима.
    /// </summary>
    public static ElLightReportRecord CreateForEmergencyModeUnder([NotNull] ElLightReportRecord record)
    {
        Guard.ThrowIf.Argument.IsNull(record, nameof(record));

        // Only the hosting area, description, emergency figures and building and floor numbers are
        // set. Name, room, zone, required lux, area and the remaining values keep their defaults,
        // because the builder lists this row directly beneath its working row.
        ScsLumRoomData? lumData = record.LumData;
        return new ElLightReportRecord
        {
            Kind = ElLightReportRecordKind.EmergencyModeUnderWorkingMode,
            HostingArea = record.HostingArea,
            Description = EmergencyDescription(record.Description),
            EMin = lumData?.EMinEmergencyProp ?? 0,
            EMax = lumData?.EMaxEmergencyProp ?? 0,
            EAverage = lumData?.EAverageEmergencyProp ?? 0,
            Uniformity = FormatUniformity(lumData?.EminToEavgEmergencyProp, lumData?.EminToEmaxEmergencyProp),
            BuildingNumber = record.BuildingNumber,
            FloorNumber = record.FloorNumber
        };
    }

    /// <summary>
    /// A null or empty description gives the localized emergency mode text alone. Otherwise the
    /// description is substituted as argument 0 into the localized emergency template.
    /// </summary>
    private static string EmergencyDescription(string? description)
    {
        return string.IsNullOrEmpty(description)
            ? LocalizationManagerExtension.GetLocalizedString(ElectricaAddInLocalizationDictionary.АварийныйРежим)
            : string.Format(
                LocalizationManagerExtension.GetLocalizedString(
                    ElectricaAddInLocalizationDictionary._0__АварийныйРежим_),
                description);
    }

    /// <summary>
    /// Returns null unless both ratios are present. When both are present, the min-to-average ratio
    /// and the min-to-max ratio are joined by a semicolon and a line break.
    /// </summary>
    private static string? FormatUniformity(double? eMinToEAverage, double? eMinToEMax)
    {
        return eMinToEAverage is null || eMinToEMax is null
            ? null
            : DoubleParser.ToString(eMinToEAverage.Value) + ";\n" + DoubleParser.ToString(eMinToEMax.Value);
    }

    /// <summary>
    /// Eta is stored as text. When it parses, it is divided by 100 and rounded to two places, so 85
    /// gives 0.85 and 73.456 gives 0.73. Null data or unparsable text gives null.
    /// </summary>
    private static double? UtilizationFactorOf(ScsLumRoomData? lumData)
    {
        return lumData is null || !DoubleParser.TryParse(lumData.Eta, out double eta)
            ? null
            : Math.Round(eta / 100.0, 2);
    }
}
