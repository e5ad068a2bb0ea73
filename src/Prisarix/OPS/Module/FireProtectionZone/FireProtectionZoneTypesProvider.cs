/*
 * Keeps the fixed list of fire zone type names and recognises a type given either exactly as
 * listed or with its spaces turned into underscores. Both lookup tables are built once per
 * instance from the same static list and compare ordinally, so case matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Utils;

namespace Prisarix.OPS.Module.FireProtectionZone;

[Component]
public sealed class FireProtectionZoneTypesProvider : IFireProtectionZoneTypesProvider
{
    private readonly IReadOnlyDictionary<string, string> _conversionParamToZone;
    private readonly IReadOnlyDictionary<string, string> _conversionZoneToParams;

    public FireProtectionZoneTypesProvider()
    {
        // Keys are the underscore form, e.g. "Пожарный водопровод" becomes "Пожарный_водопровод",
        // while single-word names stay unchanged; ToDictionary throws if two names give the same
        // key.
        _conversionParamToZone = FireZones.ToDictionary(ToParam, z => z, Cmp);
        _conversionZoneToParams = FireZones.ToDictionary(z => z, ToParam, Cmp);
    }

    private static string ToParam(string s)
        => string.Join("_", s.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(part => part.Trim()));
    
    //
    // Типы пожароопасных зон.
    //
    private static readonly string[] FireZones = { "Дымоудаление", "Пожаротушение", "Пожарный водопровод", "СОУЭ" };
    private static readonly StringComparer Cmp = StringComparer.Ordinal;
    /// <summary>
    /// Index 3 is the last of the four names; the upsert and delete paths compare a zone's type
    /// against this value.
    /// </summary>
    public static readonly string WarningAndEvacuationSystem = FireZones[3];

    public IReadOnlyList<string> GetZoneTypes() => FireZones;

    public bool IsValidZoneType(string fireZone)
    {
        // Blank input is rejected here, which also keeps a null key away from ContainsKey, where
        // it would throw.
        if (string.IsNullOrWhiteSpace(fireZone)) return false;
        return _conversionParamToZone.ContainsKey(fireZone) || _conversionZoneToParams.ContainsKey(fireZone);
    }
}
