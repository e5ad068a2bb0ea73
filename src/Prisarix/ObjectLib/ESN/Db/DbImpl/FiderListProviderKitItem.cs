/*
 * Kit item that holds fider children and can create them from existing DbElFider records. Its
 * context menu is always empty, so new fiders arrive only through AddNewFiderKitItem. The
 * DbElFider overload copies type, pole count and attached device ids, and FiderList reads the
 * items back through GetChildren.
 */
using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.Kit;
using Prisarix.ObjectLib.ESN.Db.Model;
using Prisarix.Platform;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    public class FiderListProviderKitItem : DbKitItem
    {
        /// <summary>
        /// Returns an empty list whether or not isReadOnly is set.
        /// </summary>
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            return new List<ContextMenuCommandItem>();
        }

        /// <summary>
        /// Not virtual here, so the DbElFider overload always appends a plain DbElFiderKitItem.
        /// </summary>
        protected DbElFiderKitItem AddNewFiderKitItem()
        {
            DbElFiderKitItem fider = new DbElFiderKitItem();
            Children.Add(fider);

            return fider;
        }

        /// <summary>
        /// A device is copied only when it is non-null and its DbId is above zero; the fuse, knife
        /// switch, starter, Uzo and frequence transformer checks follow the same pattern as the
        /// automat.
        /// </summary>
        public DbElFiderKitItem AddNewFiderKitItem(DbElFider dbElFider)
        {
            DbElFiderKitItem fider = AddNewFiderKitItem();
            fider.FiderType = dbElFider.FiderType;
            fider.PoleCount = dbElFider.PoleCount;

            DbElAutomat automat = dbElFider.SafeAutomat;
            if (automat != null && automat.DbId > 0)
            {
                fider.AddAutomat(dbElFider.SafeAutomat.DbId);
            }

            DbElSafeDevice safeDevice = dbElFider.SafeFuse;
            if (safeDevice != null && safeDevice.DbId > 0)
            {
                fider.AddSafeFuse(dbElFider.SafeFuse.DbId);
            }

            DbElKnifeSwitch knifeSwitch = dbElFider.KnifeSwitch;
            if (knifeSwitch != null && knifeSwitch.DbId > 0)
            {
                fider.AddKnifeSwitch(dbElFider.KnifeSwitch.DbId);
            }

            DbElStarter starter = dbElFider.Starter;
            if (starter != null && starter.DbId > 0)
            {
                fider.AddStarter(dbElFider.Starter.DbId);
            }

            DbElUzo uzo = dbElFider.Uzo;
            if (uzo != null && uzo.DbId > 0)
            {
                fider.AddUzo(dbElFider.Uzo.DbId);
            }

            DbElFrequenceTransformer frequenceTransformer = dbElFider.FrequenceTransformer;
            if (frequenceTransformer != null && frequenceTransformer.DbId > 0)
            {
                fider.AddFrequenceTransformer(dbElFider.FrequenceTransformer.DbId);
            }

            return fider;
        }

        public List<DbElFiderKitItem> FiderList
        {
            get { return GetChildren<DbElFiderKitItem>(); }
        }
    }


}
