/*
 * Wraps a notifier device as an item of the tree's floating property page and exposes its database
 * id, mounting height, sound-zone display, notifier count and power as grid properties. Each
 * setter writes straight through to the notifier, redraws the object and persists it with SaveMe,
 * so a grid edit changes the drawing and the stored device at once. The class attributes bind the
 * item to the OpsNotifier type with its data class and attach the menu that adds the direction
 * button.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Prisarix.Acad;
using Prisarix.CAE.TreeFloatingPropertyPage;
using Prisarix.Data.UI;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Impl.Devices;
using Prisarix.OPS.Impl.Devices.DevicesData;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;

namespace Prisarix.OPS.Impl.TreeFloatingWindowItems
{
    /// <summary>
    /// Registers this item for OpsNotifier objects with OpsNotifierData; the menu provider supplies
    /// the extra toolbar button.
    /// </summary>
    [TreeFloatingPpItem(typeof(OpsNotifier), typeof(OpsNotifierData))]
    [PropertyGridMenuProvider(typeof(OpsNotifierTreeFloatingPpItemMenu))]
    public sealed class OpsNotifierTreeFloatingPpItem : TreeFloatingPpItem, IOpsNotifierTreeFloatingPpItem, IOpsNotifierDbProvider
    {
        public OpsNotifierTreeFloatingPpItem(IAcadObject notifier) : base(notifier)
        {
        }

        /// <summary>
        /// The as-cast gives null when the wrapped object is not an IOpsNotifier; every property
        /// below dereferences it, so they all assume the wrapped object is a notifier.
        /// </summary>
        public IOpsNotifier Notifier => Object as IOpsNotifier;

        #region IOpsNotifierDbProvider

        public IDbOpsNotifier Db => Notifier.Db;

        #endregion

        #region IOpsNotifierTreeFloatingPpItem

        /// <summary>
        /// The editor opens the id picker, which applies changes through
        /// OpsDeviceFloatingPpItemDbIdChanger; RefreshProperties.All makes the grid re-query every
        /// property after a change, because other values may depend on the new reference.
        /// </summary>
        [PropertyOrder(100)]
        [Property(Text = PlatformLocalizationDictionary.DbDeviceInfoId,
            Category = PlatformLocalizationDictionary.Main,
            HasResetMenuItem = true)]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(DbIdEditor<OpsDeviceFloatingPpItemDbIdChanger>), typeof(UITypeEditor))]
        [TypeConverter(typeof(DbIdConverter<DbOpsNotifier>))]
        public int DbId
        {
            get => Notifier.DbIdPrp;
            // Order is write, redraw, save; among these setters, only this one also calls
            // OnTextChanged, so the item's caption is refreshed when the reference changes.
            set
            {
                Notifier.DbIdPrp = value;
                UpdateObjectView();
                Notifier.SaveMe();
                OnTextChanged();
            }
        }

        [PropertyOrder(101)]
        [Property(Text = PlatformLocalizationDictionary.MountingHeight_Mm,
            Category = PlatformLocalizationDictionary.Main)]
        public double MountingHeightMm
        {
            get => Notifier.MountingHeightMm;
            set
            {
                Notifier.MountingHeightMm = value;
                UpdateObjectView();
                Notifier.SaveMe();
            }
        }

        /// <summary>
        /// Shown only when the NotifierIsSoundZoneSupported filter allows it, matching the menu's
        /// sound-zone check.
        /// </summary>
        [PropertyOrder(102)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.NotifierIsSoundZoneSupported))]
        [Property(Text = ObjectLibOpsLocalizationDictionary.ShowSoundZone,
            Category = ObjectLibOpsLocalizationDictionary.MainOpsNotifier)]
        public bool ShowSoundZone
        {
            get => Notifier.ShowSoundZone;
            set
            {
                Notifier.ShowSoundZone = value;
                UpdateObjectView();
                Notifier.SaveMe();
            }
        }

        [PropertyOrder(103)]
        [Property(
            Text = ObjectLibOpsLocalizationDictionary.NotifiersCount,
            Category = ObjectLibOpsLocalizationDictionary.MainOpsNotifier)]
        public int NotifiersCount
        {
            get => Notifier.NotifiersCount;
            set
            {
                Notifier.NotifiersCount = value;
                UpdateObjectView();
                Notifier.SaveMe();
            }
        }

        /// <summary>
        /// Visible only when the NotifierIsPowerSpl filter passes; its description text is built at
        /// runtime by PowerDescription.
        /// </summary>
        [PropertyOrder(105)]
        [Property(Text = ObjectLibOpsLocalizationDictionary.NotifierPower,
            Category = ObjectLibOpsLocalizationDictionary.MainOpsNotifier)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.NotifierIsPowerSpl))]
        [DynamicPropertyDescription(typeof(Devices.DevicesData.PropertyBuilder.PropertyBuilder.PowerDescription))]
        public double Power
        {
            get => Notifier.Power;
            set
            {
                Notifier.Power = value;
                UpdateObjectView();
                Notifier.SaveMe();
            }
        }

        /// <summary>
        /// Builds a new single-entry list on each read, holding the notifier image key.
        /// </summary>
        public override IEnumerable<System.Enum> Images
        {
            get => new List<System.Enum>
                {OpsImages.OpsImages.ImageKeyNotifier};
        }

        #endregion
    }
}
