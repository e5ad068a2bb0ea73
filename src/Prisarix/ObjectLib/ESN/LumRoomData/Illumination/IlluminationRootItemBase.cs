/*
 * The top node of the illumination settings tree. It groups IlluminationRootItem scales and
 * exposes them as the read-only Settings list in child order. It shows a fixed localized title and
 * a category image.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.ESN.LumRoomData.Illumination;

[ItemSerializable]
public sealed class IlluminationRootItemBase : ItemComposite
{
    public ReadOnlyCollection<IlluminationRootItem> Settings => GetChildren<IlluminationRootItem>().AsReadOnly();

    public override string Text => LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.WcIlluminationSettings);
    public override IEnumerable<System.Enum> Images => new List<System.Enum> { Prisarix.ObjectLib.ESN.Db.Images.CategoryCalc };
}
