/*
 * Sets up a box: objects that are not ElBox are ignored, and the box gets its localized title. If
 * the box refers to a database record, it receives feeders from that record's list, its groups are
 * renumbered and it is saved.
 */
using Prisarix.CAE;
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.Electrica
{
    internal sealed class BoxCreator : IDeviceCreator
    {
        public void Create(Acad.IAcadObject obj)
        {
            var element = obj as ElBox;
            if (element == null)
                return;
            element.TitleName = ElsLocalizationDictionary.Box.GetLocalizedString();
            if (element.IsEmptyDbRef())
                return;
            // The cast requires element.Db to be a DbObjectKitFiderListProvider; any other type
            // throws InvalidCastException.
            CwPlatform.ResolveNotNull<IDbElFiderCraetor>().InsertFiders(element, ((DbObjectKitFiderListProvider)element.Db).FiderList);
            element.RenumberGroups(string.Empty);
            element.Save();
        }
    }
}
