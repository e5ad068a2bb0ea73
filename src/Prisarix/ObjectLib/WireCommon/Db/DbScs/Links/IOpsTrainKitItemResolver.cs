/*
 * Adds items to a contact-train kit, either from an object or from a menu click, and renumbers the
 * kit's links.
 */
using Prisarix.Data;
using Prisarix.ModuleBase;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.WireCommon.Db.DbScs.Links
{
    public interface IOpsTrainKitItemResolver : ICwComponent
    {
        DbKitItem AddTrain(object obj, DbContactTrainProvider kit);
        void RenumberLinks(DbContactTrainProvider kit);
        void AddTrainClick(MenuItemClickEventArgs eventArgs, DbContactTrainProvider kit);
    }
}
