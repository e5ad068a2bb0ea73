/*
 * Root tree node for the fire protection zone section. Its caption is localized again on each
 * read, and it uses a fixed icon.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.OPS.BuildingModels.FireProtectionZone.ViewModels;

public sealed class FireProtectionZonesViewModel 
    : ItemComposite
{
    public override string Text => 
        CaeProjectLocalizationDictionary.ЗоныПротивопожарнойЗащиты.GetLocalizedString();

    public override IEnumerable<Enum> Images =>new Enum[]{CAE.Images.ПротивопожарнаяЗащита};
}
