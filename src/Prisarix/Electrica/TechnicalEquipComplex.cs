/*
 * Supports the editing and organisation of connected technical equipment. The image provider puts
 * a red star beside required TechnicalEquip properties that are empty or negative, and the menu
 * provider offers two commands that delegate to TechnicalEquip.TeService. TeContainerR2 is the
 * tree root: it holds boards and equipment, hands out UnicId values from its persisted TeCounter
 * and repairs duplicate ids. It gathers all equipment recursively together with temporarily held
 * items, and offers a context command that places equipment on the plan through
 * ITechnicalEquipSetService. It also keeps default scheme UGO names per consumer kind.
 */
using Prisarix.Common.Guard;
using Prisarix.CAE;
using Prisarix.Data;
using Prisarix.Kit.Editors;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Te;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using ContextMenuStrip = System.Windows.Forms.ContextMenuStrip;

namespace Prisarix.Electrica
{

    #region Провайдер картинок свойств экземпляра оборудования

    /// <summary>
    /// Провайдер картинок свойств экземпляра оборудования.
    /// </summary>
    public sealed class TechnicalEquipPropertyImageProvider : IPropertyImageProvider
    {
        /// <summary>
        /// Возвращает данные картинки для свойства.
        /// </summary>
        /// <param name="obj">Объект.</param>
        /// <param name="propertyName">Имя свойства класса.</param>
        /// <returns></returns>
        public PropertyImageInfo GetImage(object obj, string propertyName)
        {
            // Both arguments are required and throw when null.
            ThrowIf.Argument.IsNull(obj, nameof(obj));
            ThrowIf.Argument.IsNull(propertyName, nameof(propertyName));

            // An object that is not TechnicalEquip gets no image, shown by returning null; below,
            // each check fires only for the property asked about and only when its value is
            // missing, returning a red star with a localized hint.
            var teObj = obj as TechnicalEquip;
            if (teObj == null)
                return null;

            // Тип, присваиваемый с базы.
            if (propertyName == nameof(TechnicalEquip.NameTe) && string.IsNullOrEmpty(teObj.NameTe))
            {
                string sRedStar = ElsLocalizationDictionary.TeAddProp_FirstNecProperty.
                    GetLocalizedString();
                return new PropertyImageInfo(CAE.Images.RedStar, sRedStar);
            }

            if (propertyName == nameof(TechnicalEquip.Label) && string.IsNullOrEmpty(teObj.Label))
                return new PropertyImageInfo(CAE.Images.RedStar, ElsLocalizationDictionary.TeAddProp_EemptyLabelTe.GetLocalizedString());

            // Negative numbers mean not set here: a CosPhi of -1 gets the star, 0 does not; the
            // check reads CosPhi although the property asked for is CosPhiProp.
            if (propertyName == nameof(TechnicalEquip.CosPhiProp) && teObj.CosPhi < 0)
                return new PropertyImageInfo(CAE.Images.RedStar, ElsLocalizationDictionary.TeAddProp_EmptyCosPhi.GetLocalizedString());

            // Ki is flagged only when IsKi is also true, so a Ki of -1 with IsKi false shows no
            // star.
            if (propertyName == nameof(TechnicalEquip.Ki) && teObj.Ki < 0 && teObj.IsKi)
                return new PropertyImageInfo(CAE.Images.RedStar, ElsLocalizationDictionary.TeAddProp_EmptyKi.GetLocalizedString());

            if (propertyName == nameof(TechnicalEquip.GxlGroupPrp) && teObj.GxlGroupPrp is null)
                return new PropertyImageInfo(CAE.Images.RedStar, ElsLocalizationDictionary.TeAddProp_EmptyGxlGroup.GetLocalizedString());

            // Any other property, or a filled value, gets no image.
            return null;
        }
    }
    #endregion
    #region "Меню для настраиваемых свойств оборудования"
    /// <summary>
    /// "Меню для настраиваемых свойств оборудования"
    /// </summary>
    internal sealed class TechnicalEquipMenu : IPropertyGridMenuProvider
    {
        #region IPropertyGridMenuProvider members
        /// <summary>
        /// Получить элемент меню.
        /// </summary>
        /// <param name="objs">Список объектов, предоставляемых элементом управления</param>
        /// <returns></returns>
        List<PropertyGridButtonCommandItem> IPropertyGridMenuProvider.GetToolStripItems(List<object> objs)
        {
            // More than one selected object gives an empty menu; zero or one object gets both
            // commands.
            if (objs.Count > 1)
                return new List<PropertyGridButtonCommandItem>();

            var list = new List<PropertyGridButtonCommandItem>();
            var item = new PropertyGridButtonCommandItem
            {
                Image = ElectricaImages.EquipUsePredefinedd,
                Text = ElsLocalizationDictionary.TeAddProp_GetRecieverParamsFromBase.
                    GetLocalizedString(),
                ToolTip = ElsLocalizationDictionary.TeAddProp_GetRecieverParamsFromBase. //Дублирует Text
                    GetLocalizedString()
            };
            // The handlers are static TeService methods, so the commands act through the shared
            // equipment service, not through this menu instance.
            item.Click += TechnicalEquip.TeService.SetRecieverFromDB;
            list.Add(item);

            var item2 = new PropertyGridButtonCommandItem
            {
                Image = ElectricaImages.EquipSelectByPassport,
                Text = ElsLocalizationDictionary.TeAddProp_GetKiParamsFromBase.
                    GetLocalizedString(),
                ToolTip = ElsLocalizationDictionary.TeAddProp_GetKiParamsFromBase. //Дублирует Text
                    GetLocalizedString()
            };
            item2.Click += TechnicalEquip.TeService.SetKiFromRtmBase;
            list.Add(item2);
            return list;
        }
        #endregion

    }
    #endregion

    #region Контейнер оборудования

    /// <summary>
    /// Контейнер оборудования, сгруппированного по щитам.
    /// </summary>
    [ItemSerializable]
    public class TeContainerR2 : ItemComposite
    {
        /// <summary>
        /// Next UnicId to hand out; it starts at 1 and is serialized with the container so
        /// numbering continues after loading.
        /// </summary>
        [ItemPropertySerializable]
        public int TeCounter { get; set; } = 1;

        /// <summary>
        /// Equipment held outside the tree; it has no serialization attribute, and FullTeList
        /// merges it in, so id counting and duplicate checks cover it as well.
        /// </summary>
        public List<TechnicalEquip> TempNotImportedTeList { get; set; } = new List<TechnicalEquip>();
        
        /// <summary>
        /// Конструктор.
        /// </summary>
        public TeContainerR2()
        {
            // Every new container starts with one TechEquipBoard child.
            var board = new TechEquipBoard();
            this.Text = ElsLocalizationDictionary.TeAddProp2_EquipListToBoards.GetLocalizedString();
            this.Children.Add(board);
        }

        public override IEnumerable<Enum> Images
        {
            get
            {                
                return new List<Enum>() { ElectricaImages.TeController };
            }
        }

        public void CheckTeIndices()
        {
            // First lifts TeCounter above the largest UnicId, then renumbers every repeat.
            // Example: ids 1, 2, 2, 5 with TeCounter 3 make TeCounter 6; the second 2 gets 6 and
            // TeCounter becomes 7.
            int maxIndex = 0;
            foreach (var child in FullTeList)
            {
                if (child.UnicId > maxIndex)
                    maxIndex = child.UnicId;
            }

            if (maxIndex >= TeCounter)
                TeCounter = maxIndex + 1;

            var tecIndicesList = new List<int>();
            var doubleTecIndicesList = new List<TechnicalEquip>();
            
            // The first item with a given id keeps it; later items with the same id are collected
            // for renumbering.
            foreach (var child in FullTeList)
            {
                if (!tecIndicesList.Contains(child.UnicId))
                    tecIndicesList.Add(child.UnicId);
                else
                {
                    doubleTecIndicesList.Add(child);
                }   
            }

            // The warning is shown once, and only when some id was changed.
            if(doubleTecIndicesList.Count > 0)
            {
                foreach (var child in doubleTecIndicesList) 
                {
                    child.UnicId = TeCounter;
                    TeCounter++;                     
                }

                CwPlatform.ResolveNotNull<IMessageBox>().Show(
                   ElsLocalizationDictionary.SvgObjectsMissedHeader.GetLocalizedString(),
                    ElsLocalizationDictionary.TeFolder_NegativeTranslation.GetLocalizedString(),
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }
           
        }

        /// <summary>
        /// Создает новый пустой щит и добавляет его в список. Необходимо для случаев, когда не указано имя щита, на который идет линия.
        /// </summary>
        public TechEquipBoard GetOrCreateNewDefaultBoard()
        {
            // Lookup compares a board's Text with EmptyBoardName, while a new board receives that
            // name through BoardName; a found board is returned as is.
            var board = GetChildren<TechEquipBoard>().FirstOrDefault(b => b.Text == EmptyBoardName);

            if (board == null)
            {
                board = AddNewBoard();
                board.BoardName = EmptyBoardName;
            }
            return board;
        }

        #region NEW/IMPORT TE

        /// <summary>
        /// Both fields are static readonly, so both names are localized once, when the type is
        /// first initialized.
        /// </summary>
        private static readonly string NewBoardName = Acad.Localization.CadToolwareLocalizationDictionary.EdCableToBoard_ObjParamsBoard.GetLocalizedString();
        private static readonly string EmptyBoardName = ElsLocalizationDictionary.EmptyBoardNonManual.GetLocalizedString();

        /// <summary>
        /// Создать новое оборудование подключения
        /// </summary>
        public TechnicalEquip CreateNew(LoadingCategory? category = null)
        {
            // Each item takes the current TeCounter, which is then incremented: with TeCounter 4
            // the item gets UnicId 4 and the counter becomes 5. The item is not added to Children;
            // the caller places it.
            var newEquip = new TechnicalEquip();
            newEquip.UnicId = TeCounter;
            TeCounter++;

            // Without a category the TechnicalEquip default load category stays.
            if (category.HasValue)
                newEquip.LoadCategory = category.Value;
            newEquip.SetItemText();
            return newEquip;
        }

        /// <summary>
        /// Создать новое оборудование клонированием
        /// </summary>
        public TechnicalEquip CreateNew(TechnicalEquip source)
        {
            // The copy first receives its own fresh UnicId and is not added to the tree; its item
            // text is set again after the data is copied from the source.
            var newEquip = CreateNew();

            newEquip.SetDataFrom(source);
            newEquip.SetItemText();

            return newEquip;
        }
        #endregion

        #region COMMON
        /// <summary>
        /// AddNewBoard attaches the board to this container; CreateNewBoard below only builds a
        /// detached board named with the localized NewBoardName.
        /// </summary>
        public TechEquipBoard AddNewBoard()
        {
            var newBoard = CreateNewBoard();
            Children.Add(newBoard);
            return newBoard;
        }

        public static TechEquipBoard CreateNewBoard()
        {
            return new TechEquipBoard() { BoardName = NewBoardName};
        }

        #endregion

        /// <summary>
        /// Rebuilt on every access. Temporary items are merged with Union, which drops those equal
        /// to equipment already in the tree and yields a new list.
        /// </summary>
        public List<TechnicalEquip> FullTeList => TempNotImportedTeList.Count == 0 ? GetTeList(this) : GetTeList(this).Union(TempNotImportedTeList).ToList();

        /// <summary>
        /// Возвращает список отображаемого оборудования
        /// </summary>
        /// <returns></returns>
        public static List<TechnicalEquip> GetTeList(ItemComposite root)
        {
            var result = new List<TechnicalEquip>();

            //Если текущий объект - Tecnik, принимаем к обработке только его и выходим
            var singleTe = root as TechnicalEquip;
            // An equipment root is returned alone, and its own children are not searched.
            if (singleTe != null)
            {
                result.Add(singleTe);
                return result;
            }

            //В противном случае добавляем Tecnik'и в результирующий список, а Board'ы
            //пропускаем через рассмотрение.
            foreach (var child in root.Children)
            {
                var te = child as TechnicalEquip;
                if (te != null)
                {
                    result.Add(te);
                    continue;
                }

                // Other composites, such as boards, are searched recursively, so equipment at any
                // depth is found; children that are neither are skipped.
                var composite = child as ItemComposite;
                if (composite != null)
                {
                    result.AddRange(GetTeList(composite));
                }
            }

            return result;
        }
        public void Validate()
        {
            // Refreshes the item text of every TechnicalEquip at any depth.
            Validate(this);
        }
        private static void Validate(ItemComposite parent)
        {
            // A child that is not a composite arrives here as null and ends that branch.
            if (parent is null)
                return;
            foreach (var child in parent.Children)
            {
                (child as TechnicalEquip)?.SetItemText();
                Validate(child as ItemComposite);
            }
        }

        /// <summary>
        /// Команды контекстного меню
        /// </summary>
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            var list = new List<ContextMenuCommandItem>();

            // One command for the whole container, enabled only when every item in FullTeList can
            // be set on the plan; with no equipment at all, All returns true, so the command is
            // enabled.
            var setOnPlanItem = new ContextMenuCommandItem(
                "_setOnPlanAutomatically",
                CAE.Model.Localization.CaeModelLocalizationDictionary.Gx_SetEquipsOnPlan.GetLocalizedString()/*Расставить оборудование на плане*/,
                null,
                null)
            {
                ClickDelegate = e =>
                {
                    SetOnPlan();
                },
                Image = CAE.Images.ForwardImg,
                Enabled = CanEquipsSetOnPlan()
            };
            list.Add(setOnPlanItem);

            return list;
        }
        public override IEnumerable<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, List<IItem> selectedObjects)
        {
            var list = new List<ContextMenuCommandItem>();

            // Without a selection no command is offered.
            if (selectedObjects.Count == 0)
            {
                return list;
            }

            // Enabled is still judged by this container's own equipment, while the click uses the
            // selection.
            var setOnPlanItem = new ContextMenuCommandItem(
                "_setOnPlanAutomatically",
                CAE.Model.Localization.CaeModelLocalizationDictionary.Gx_SetEquipsOnPlan.GetLocalizedString()/*Расставить оборудование на плане*/,
                null,
                null)
            {
                ClickDelegate = e =>
                {
                    SetOnPlan(selectedObjects);
                },
                Image = CAE.Images.ForwardImg,
                Enabled = CanEquipsSetOnPlan()
            };
            list.Add(setOnPlanItem);

            return list;
        }
        private bool CanEquipsSetOnPlan()
        {
            return FullTeList.All(e => e.CanEquipSetOnPlan());
        }

        private void SetOnPlan()
        {
            CwPlatform.ResolveNotNull<ITechnicalEquipSetService>().SetOnPlanAutomatically(FullTeList);
        }
        private void SetOnPlan(IReadOnlyList<IItem> items)
        {
            // Only selected TeContainerR2 items contribute equipment; any other selected item adds
            // nothing.
            var objs = items.OfType<TeContainerR2>()
                .SelectMany(t => t.FullTeList)
                .ToList();

            CwPlatform.ResolveNotNull<ITechnicalEquipSetService>().SetOnPlanAutomatically(objs);

        }

        #region PROPERTIES
        /// <summary>
        /// Shortcut to the shared service held by TechnicalEquip.
        /// </summary>
        public static ITechnicalEquipService TeService => TechnicalEquip.TeService;

        /// <summary>
        /// Default scheme UGO names per consumer kind; null means not chosen, and the value can be
        /// restored with the reset menu item. PropertyOrder values 100 to 140 fix their order in
        /// the grid.
        /// </summary>
        [PropertyOrder(100)]
        [Property(Text = PlatformLocalizationDictionary.DeviceProperty_ElEngineSchemeUgoName,
        Category = ElsLocalizationDictionary.ShemeElement,
        HasResetMenuItem = true,
        ReadOnly = false)]
        [Editor(typeof(SelectObjectEditor<TeDefaultSchemeUgoNameSelector<ElEngine>>), typeof(UITypeEditor))]
        [ItemPropertySerializable]
        public string ElEngineSchemeUgoName { get; set; } = null;

        [PropertyOrder(110)]
        [Property(Text = PlatformLocalizationDictionary.DeviceProperty_ElHeaterSchemeUgoName,
        Category = ElsLocalizationDictionary.ShemeElement,
        HasResetMenuItem = true,
        ReadOnly = false)]
        [Editor(typeof(SelectObjectEditor<TeDefaultSchemeUgoNameSelector<ElHeater>>), typeof(UITypeEditor))]
        [ItemPropertySerializable]
        public string ElHeaterSchemeUgoName { get; set; } = null;

        [PropertyOrder(120)]
        [Property(Text = PlatformLocalizationDictionary.DeviceProperty_ElComplexConsumerSchemeUgoName,
        Category = ElsLocalizationDictionary.ShemeElement,
        HasResetMenuItem = true,
        ReadOnly = false)]
        [Editor(typeof(SelectObjectEditor<TeDefaultSchemeUgoNameSelector<ElComplexConsumer>>), typeof(UITypeEditor))]
        [ItemPropertySerializable]
        public string ElComplexConsumerSchemeUgoName { get; set; } = null;

        /// <summary>
        /// Its caption and selector are those for ElDdConsumer, whatever the property name says.
        /// </summary>
        [PropertyOrder(130)]
        [Property(Text = PlatformLocalizationDictionary.DeviceProperty_ElDdConsumerSchemeUgoName,
        Category = ElsLocalizationDictionary.ShemeElement,
        HasResetMenuItem = true,
        ReadOnly = false)]
        [Editor(typeof(SelectObjectEditor<TeDefaultSchemeUgoNameSelector<ElDdConsumer>>), typeof(UITypeEditor))]
        [ItemPropertySerializable]
        public string ElBoardSchemeUgoName { get; set; } = null;

        /// <summary>
        /// Sockets use DefaultElSocketUgoNameSelector rather than the generic
        /// TeDefaultSchemeUgoNameSelector.
        /// </summary>
        [PropertyOrder(140)]
        [Property(Text = PlatformLocalizationDictionary.DeviceProperty_ElSocketSchemeUgoName,
        Category = ElsLocalizationDictionary.ShemeElement,
        HasResetMenuItem = true,
        ReadOnly = false)]
        [Editor(typeof(SelectObjectEditor<DefaultElSocketUgoNameSelector>), typeof(UITypeEditor))]
        [ItemPropertySerializable]
        public string ElSocketSchemeUgoName { get; set; } = null;
        #endregion
    }

    #endregion

}
