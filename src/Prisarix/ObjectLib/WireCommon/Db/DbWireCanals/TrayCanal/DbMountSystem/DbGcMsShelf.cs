/*
 * Models a carrier element of a mount system, such as a console or crossbar, that holds one or
 * more gutter children. The linked bolting object is stored in Console and edited through DbId.
 * Reading DbId gives the console's id, or -1 when there is none. Writing DbId looks the id up
 * through the database proxy component and replaces Console only when an object is found.
 * DbIdDataObjectSelector opens a database selection limited by PostFilter. CreateDefault adds one
 * non-removable gutter. The context menu offers adding more gutters only when IsOneGutter is false
 * and the item is editable.
 */
using System;
using System.Collections.Generic;
using Guard;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbBoltingUnits;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbMountSystem.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbMountSystem
{
    /// <summary>
    /// Несущий элемент
    /// </summary>
    [ItemSerializable]
    public sealed class DbGcMsShelf : DbKitItem, IDbGcMsShelf
    {
        #region IsUse

        /// <summary>
        /// Использовать консоль/перекладину
        /// </summary>
        [PropertyOrder(100)]
        [Property(Text = WireCommonLocalizationDictionary.ИспользоватьКонсоль_перекладину)]
        [DatabaseSerializable]
        public bool IsUse { get; set; } = true;

        #endregion

        #region IsOneGutter

        /// <summary>
        /// Признак "один лоток на полку"
        /// </summary>
        [DatabaseSerializable]
        [Property(Text = WireCommonLocalizationDictionary.ОдинЛотокНаПолку, Visible = false)]
        public bool IsOneGutter { get; set; } = true;

        #endregion

        #region Level

        /// <summary>
        /// Tier number, starting at 1.
        /// </summary>
        private int _level = 1;

        /// <summary>
        /// Номер яруса
        /// </summary>
        [PropertyOrder(103)]
        [Property(Text = WireCommonLocalizationDictionary.НомерЯруса, Visible = false)]
        [DatabaseSerializable]
        public int Level
        {
            get => _level;
            set
            {
                if (_level == value) return;

                _level = value;
            }
        }

        #endregion

        #region Init

        public DbGcMsShelf()
        {
            Text = WireCommonLocalizationDictionary.НесущийЭлемент.GetLocalizedString();
        }

        #endregion

        #region IDbGcMsShelf Members

        public override string Description => WireCommonLocalizationDictionary.НесущийЭлементДляУстановкиЛотка_Консоль_Перекладина_.GetLocalizedString();

        #region DbId

        /// <summary>
        /// Id изделия "Консоль/перекладина"
        /// </summary>
        [PropertyOrder(101)]
        [Property(Text = PlatformLocalizationDictionary.IdInDb, HasResetMenuItem = true)]
        [PropPageButton(Text = PlatformLocalizationDictionary.IdInDb, Icon = Prisarix.Data.Images.DbEdit, HandlerType = typeof(DbIdEditorButtonHandler))]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsDbGcMsShelfInUse))]
        [System.ComponentModel.Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(DbIdConverterWithSelector<GcMsShelfDbIdSelector>))]
        public int DbId
        {
            // -1 stands for no linked console.
            get => Console?.DbId ?? -1;
            set
            {
                // The lookup uses DbIdType. When no object is found, Console is left unchanged, so
                // an unknown id neither clears nor changes the link.
                var dataObject = CwPlatform.ResolveNotNull<IDatabaseProxyComponent>().GetDataObject(DbIdType, value);

                if (dataObject != null)
                {
                    // The explicit cast throws if the data object is not an IItemObject. The as
                    // cast yields null, which clears Console, if the wrapped object is not a
                    // DbScsGutterBolting.
                    Console = ((IItemObject)dataObject).Object as DbScsGutterBolting;
                }
            }
        }

        public Type DbIdType => typeof(DbScsGutterBolting);

        public IDataObject DbIdDataObjectSelector()
        {
            // Opens a selection of DbScsGutterBolting objects narrowed by PostFilter, passing the
            // current DbId, which is -1 when no console is linked.
            return CwPlatform.ResolveNotNull<IDatabaseProxyComponent>().SelectDataObject<DbScsGutterBolting>(PostFilter, typeof(DbScsGutterBolting), DbId);
        }

        /// <summary>
        /// Accepts CONSOLE, CROSSBAR, CRONSH, HUNGER and CRAMP. Every other bolting type, PROFILE
        /// for example, is excluded from the selection.
        /// </summary>
        private bool PostFilter(DbScsGutterBolting gutterBolting)
        {
            // ReSharper disable once ConvertIfStatementToReturnStatement
            if (gutterBolting.СanalBoltingType == ScsGutterBoltingTypeEnum.CONSOLE) return true;
            if (gutterBolting.СanalBoltingType == ScsGutterBoltingTypeEnum.CROSSBAR) return true;
            if (gutterBolting.СanalBoltingType == ScsGutterBoltingTypeEnum.CRONSH) return true;
            if (gutterBolting.СanalBoltingType == ScsGutterBoltingTypeEnum.HUNGER) return true;
            if (gutterBolting.СanalBoltingType == ScsGutterBoltingTypeEnum.CRAMP) return true;

            return false;
        }

        #endregion

        #region Console

        /// <summary>
        /// Элемент "Консоль/перекладина"
        /// </summary>
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.DbObject)]
        public DbScsGutterBolting Console { get; set; }

        #endregion

        #region CreateDefault

        /// <summary>
        /// Создать по умолчанию
        /// </summary>
        public void CreateDefault()
        {
            // CanBeRemoved is false so the default gutter cannot be removed.
            var gutter = new DbGcMsGutter { CanBeRemoved = false };

            Children.Add(gutter);
        }

        #endregion

        #endregion

        #region Item Members

        public override string Category => String.Empty;

        #region GetMenuItems

        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            var list = new List<ContextMenuCommandItem>();

            #region AddGutter

            // The add command needs both multi-gutter mode and an editable item. Otherwise the
            // list is returned empty.
            if (!IsOneGutter && !isReadOnly)
            {
                var addGutter = new ContextMenuCommandItem("_addGutter", WireCommonLocalizationDictionary.ДобавитьЛоток.GetLocalizedString(), null)
                {
                    Image = Prisarix.ObjectLib.WireCommon.Db.Images.Add,
                    ClickDelegate = AddGutterClick
                };

                list.Add(addGutter);
            }

            #endregion

            return list;
        }

        private void AddGutterClick(MenuItemClickEventArgs eventArgs)
        {
            // Unlike the gutter from CreateDefault, CanBeRemoved is not set here.
            var gutter = new DbGcMsGutter();

            Children.Add(gutter);
        }

        #endregion

        public override IEnumerable<Enum> Images => new List<Enum> { Prisarix.ObjectLib.WireCommon.Db.Images.UtilitySet };

        #endregion

        #region Gutter

        /// <summary>
        /// Получить лоток
        /// </summary>
        public DbGcMsGutter Gutter => GetChild<DbGcMsGutter>();

        #endregion
    }
}
