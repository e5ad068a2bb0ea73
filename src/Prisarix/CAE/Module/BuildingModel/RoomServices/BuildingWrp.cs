using System;
using System.Collections.Generic;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.Module.BuildingModel.RoomServices;

/// <summary>
/// A building of the room numbering tree: its floor items, each with its rooms. The building made
/// with no number holds the rooms that lie on no floor, directly.
/// </summary>
public sealed class BuildingWrp : ItemComposite
{
    /// <summary>
    /// The building numbered <paramref name="buildingIndex"/>.
    /// </summary>
    public BuildingWrp(int buildingIndex)
    {
        BuildingIndex = buildingIndex;
    }

    /// <summary>
    /// The building of the rooms that lie on no floor.
    /// </summary>
    public BuildingWrp()
    {
        IsUnused = true;
    }

    /// <summary> The number of the building; 0 for the building of the rooms on no floor. </summary>
    public int BuildingIndex { get; }

    /// <summary> True for the building of the rooms that lie on no floor; its children are rooms, not floors. </summary>
    public bool IsUnused { get; }

    /// <inheritdoc />
    public override string Text
    {
        get => IsUnused
            ? CaeProjectLocalizationDictionary.БезЗдания.GetLocalizedString()
            : $"{CaeModelLocalizationDictionary.Здание.GetLocalizedString()} {BuildingIndex}";
        set { }
    }

    /// <inheritdoc />
    public override IEnumerable<Enum> Images => [IsUnused ? Prisarix.CAE.Images.BuildingNotDifined : Prisarix.CAE.Images.Building];
}
