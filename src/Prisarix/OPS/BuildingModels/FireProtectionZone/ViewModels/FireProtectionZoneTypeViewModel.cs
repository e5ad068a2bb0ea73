/*
 * Tree node for a single fire protection zone type. It is labelled with its type string, which is
 * fixed at construction and must not be null, and it uses a fixed type icon.
 */
namespace Prisarix.OPS.BuildingModels.FireProtectionZone.ViewModels;

using System;
using System.Collections.Generic;
using CAE;
using Studio.Tree;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

public sealed class FireProtectionZoneTypeViewModel 
    : ItemComposite
{
    public string ZoneType { get; }

    public FireProtectionZoneTypeViewModel([NotNull] string zoneType) 
        : base()
    {
        Guard.ThrowIf.Argument.IsNull(zoneType);
        ZoneType = zoneType;
    }

    public override string Text => ZoneType;
    
    public override IEnumerable<Enum> Images => new Enum[]{CAE.Images.ТипЗоныПожарнойЗащиты};
}
