/*
 * Base for kits whose children are fider items. Outside read-only mode, its context menu offers
 * one command that appends an empty DbElFiderKitItem to Children. AddNewFiderKitItem(DbElFider)
 * instead builds an item from an existing fider, copying its type, its pole count and the ids of
 * its attached devices, and FiderList reads these items back through GetChildren.
 */
using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db.Model;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    [ItemSerializable]
    public abstract class DbObjectKitFiderListProvider : DbKit, IFiderDbBus
    {
        /// <summary>
        /// In read-only mode the returned list is empty, so no command is shown.
        /// </summary>
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            List<ContextMenuCommandItem> retValue = new List<ContextMenuCommandItem>();

            if (!isReadOnly)
            {
                ContextMenuCommandItem cmdAddFiderSwitch =
                    new ContextMenuCommandItem(
                        "_addFider",
                        WireCommonLocalizationDictionary.ДобавитьФидер,
                        Prisarix.Platform.Images.Add,
                        AddFiderClick);

                retValue.Add(cmdAddFiderSwitch);
            }

            return retValue;
        }

        private void AddFiderClick(MenuItemClickEventArgs eventArgs)
        {
            AddNewFiderKitItem();
        }

        /// <summary>
        /// Virtual, so a derived kit can supply its own item; both the menu command and the copying
        /// overload create items through this method.
        /// </summary>
        protected virtual DbElFiderKitItem AddNewFiderKitItem()
        {
            DbElFiderKitItem fider = new DbElFiderKitItem();
            Children.Add(fider);

            return fider;
        }

        /// <summary>
        /// Each of the six device slots is copied only when the device exists and its DbId is above
        /// zero, so an id of zero or less counts as no device. Example: a fider with an automat of
        /// DbId 12 and a starter of DbId 0 gets AddAutomat(12) and no starter.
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

        /// <summary>
        /// Calls GetChildren on each access rather than keeping its own list.
        /// </summary>
        public virtual List<DbElFiderKitItem> FiderList
        {
            get { return GetChildren<DbElFiderKitItem>(); }
        }
    }

}
