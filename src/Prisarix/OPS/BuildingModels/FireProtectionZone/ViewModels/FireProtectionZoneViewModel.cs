/*
 * Tree node for one fire protection zone that wraps a FireProtectionZonePropertyViewItem. Its
 * label is read from the item's current name on every access. It offers that same item as its only
 * property object and passes Save on to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE;
using Prisarix.CAE.Module.BuildingModel.GUI;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Studio.Tree;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.OPS.BuildingModels.FireProtectionZone.ViewModels;

/// <summary>
///     Представление зоны пожарной защиты в дереве модели.
/// </summary>
public sealed class FireProtectionZoneViewModel
    : ItemComposite, IModelWizardCoordinatorItem, IBuildingPropertyViewItem
{
    public FireProtectionZonePropertyViewItem Zone { get; }

    public FireProtectionZoneViewModel([NotNull] FireProtectionZonePropertyViewItem zone) 
        : base()
    {
        Guard.ThrowIf.Argument.IsNull(zone);
        Zone = zone;
    }

    public override string Text => Zone.ZoneName;

    public override IEnumerable<Enum> Images => new Enum[]{CAE.Images.ЗонаПожарнойЗащиты};

    /// <summary>
    /// Text is not cached, so after a rename callers invoke this to raise the change notification
    /// and make the tree read Zone.ZoneName again.
    /// </summary>
    public void UpdateText()
    {
        OnTextChanged();
    }
    
    public void Save() => Zone.Save();

    /// <summary>
    /// Yields exactly one element, the wrapped zone item, on each enumeration.
    /// </summary>
    public IEnumerable<object> PropertyItems => Enumerable.Repeat(Zone, 1);
}
