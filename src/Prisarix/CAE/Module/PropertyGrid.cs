using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Module;
using Prisarix.Acad.Net;
using Prisarix.Acad.ObjectService;
using Prisarix.Acad.Objects;
using Prisarix.Acad.Settings;
using Prisarix.ModuleBase;
using static Prisarix.Kit.Reflection.TypeExtensionUtils;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using Prisarix.Studio.PropertyGrid;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Form = System.Windows.Forms.Form;

#nullable enable
namespace Prisarix.CAE.Module;

/// <summary>
/// Компонент для управления отображением окна свойств.
/// </summary>
[Component]
public sealed class PropertyGrid: CwComponent, IPropertyGridService
{
    /// <summary>
    /// Фильтр для скрытия одинаковых свойств у разных типов УГО.
    /// </summary>
    public static Predicate<IItem>? RedundantFilter { get; set; }

    private readonly IStructureComposeService _structureComposeService;
    private readonly IDialogStack _dialogStack;
    private readonly ICadOpenService _cadOpenService;
    private readonly IAcadNetFactory _netFactory;
    private readonly IReadOnlyList<ICustomPropertyGrid> _customPropertyGrids;
    private readonly IMultiplePropertyPageTreeManager _treeManager;

    /// <inheritdoc />
    public PropertyGrid(
        [NotNull] IStructureComposeService structureComposeService, IDialogStack dialogStack,
        ICadOpenService cadOpenService, IAcadNetFactory netFactory,
        IReadOnlyList<ICustomPropertyGrid> customPropertyGrids,
        [NotNull] IMultiplePropertyPageTreeManager treeManager)
    {
        Guard.ThrowIf.Argument.IsNull(treeManager, nameof(treeManager));
        Guard.ThrowIf.Argument.IsNull(customPropertyGrids, nameof(customPropertyGrids));
        Guard.ThrowIf.Argument.IsNull(cadOpenService, nameof(cadOpenService));
        Guard.ThrowIf.Argument.IsNull(structureComposeService, nameof(structureComposeService));
        Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
        Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
        _structureComposeService = structureComposeService;
        _dialogStack = dialogStack;
        _cadOpenService = cadOpenService;
        _netFactory = netFactory;
        _customPropertyGrids = customPropertyGrids;
        _treeManager = treeManager;
    }

    /// <summary>
    /// Returns the first registered custom grid that accepts the object, so the order of the
    /// injected list decides which one wins when several accept it; null means the standard pages
    /// are used.
    /// </summary>
    private ICustomPropertyGrid? GetCustomPropPage(object obj)
    {
        foreach (var customPropertyGrid in _customPropertyGrids)
        {
            if (customPropertyGrid.SupportObject(obj))
                return customPropertyGrid;
        }

        return null;
    }
    /// <summary>
    /// Метод для отображения UPP.
    /// </summary>
    public void ShowPropertyGridForSelectionSet()
    {
        // The service either returns the current selection or asks the user to pick objects;
        // cancelling or an empty pick yields nothing and no dialog is shown.
        var objs = _cadOpenService.GetSelectedOrSelectObjects().ToList();

        if (objs.Count == 0)
            return;

        ShowPropertyGrid(objs);
    }

    /// <summary>
    /// Метод для отображения UPP.
    /// </summary>
    /// <param name="ids"> ID объектов, UPP которых необходимо показать.</param>
    public void ShowPropertyGrid(GlobalId[] ids)
    {
        // Objects are opened through a new net, and ids that fail to open are dropped, so the
        // dialog may cover fewer objects than ids given.
        var net = _netFactory.NewNet();

        if (ids.Length == 0)
            return;

        // If every id fails to open, the list is empty and the overload below returns without
        // showing anything.
        var objs = ids.Select(net.OpenObject).Where(acadObj => acadObj != null).ToList();
        ShowPropertyGrid(objs);
    }

    /// <summary>
    /// Метод для отображения UPP несколькх объектов, если выбран один объект, то показывается его UPP,
    /// иначе ПУГ с объединенными параметрами нескольких объектов.
    /// </summary>
    /// <param name="objs"> Объекты, UPP которых необходимо показать.</param>
    public void ShowPropertyGrid(ICollection<IAcadObject> objs)
    {
        if (objs.Count == 0)
            return;

        //Обновление динамическиой структуры перед показом параметров.
        UpdateDynamicStructure(objs);

        // One object gets its own page with custom and structure handling; several objects share
        // one merged page that shows only common parameters.
        if (objs.Count == 1)
            ShowPropertyGrid(objs.First());
        else
            ShowPropertyGridMultyObj(objs.OfType<object>().ToArray());

        // The structure is rebuilt again after the dialog closes, because edits made in it may
        // change which dynamic parts exist.
        UpdateDynamicStructure(objs);
    }

    /// <summary>
    /// Top-level objects and the dynamic children of complexes are both updated; deeper nesting is
    /// reached only through GetChildren.
    /// </summary>
    private void UpdateDynamicStructure(ICollection<IAcadObject> objs)
    {
        foreach (var acadObj in objs)
        {
            (acadObj as IDynamicStructure)?.UpdateStructure();
            if (acadObj is AcadComplex complex)
            {
                foreach (var dynamicStructure in complex.GetChildren<IDynamicStructure>())
                    dynamicStructure.UpdateStructure();
            }
        }
    }

    /// <summary>
    /// Метод для отображения UPP объекта.
    /// </summary>
    /// <param name="obj"> Объект, UPP которого необходимо показать.</param>
    public void ShowPropertyGrid(object obj)
    {
        // A custom grid takes priority over both the structure composer and the standard page.
        var customProp = GetCustomPropPage(obj);
        if (customProp != null)
        {
            ShowCustomPropertyPage(obj, customProp);
            return;
        }

        //структурный объект.
        if (obj is IStructureCompose strObj)
        {
            ShowPropGridStructureObj(strObj);
            return;
        }
        //акадовый объект
        if (obj is IAcadObject acadObj)
        {
            ShowPropGridAcadObject(acadObj);
            //если прибросили что то еще, то показываем стандартную страницу УППов.
            return;
        }


        // Any object that is neither structural nor a CAD object falls back to the plain property
        // form, and nothing is saved afterwards.
        UppForm propForm = new UppForm();
        propForm.SelectObject(obj);
        propForm.ShowDialogOnOwner(_dialogStack);
    }

    private void ShowCustomPropertyPage(object selectedObject, ICustomPropertyGrid customPropertyGrid)
    {
        customPropertyGrid.Show(selectedObject);
        // Non-CAD objects shown by a custom grid are not saved here; saving is left to the grid.
        if (selectedObject is IAcadObject acadObj)
        {
            acadObj.Save();
            acadObj.OnObjectStructChanged();
            (selectedObject as IObjectView)?.UpdateView();
        }
    }

    /// <summary>
    /// Метод для отображения УПП нескольких объектов.
    /// </summary>
    /// <param name="objs">Объекта, УППы которых необходимо показать.</param>
    public void ShowPropertyGridMultyObj(object[] objs)
    {
        Guard.ThrowIf.Argument.IsNull(objs, nameof(objs));
        UppFormMulti formMulti = new UppFormMulti(_treeManager);
        foreach (var o in objs)
        {
            // The item type is built for each runtime type before selection, so the merged page
            // can describe every object it shows.
            ItemTypeBuilder.GetItemType(o.GetType());
        }

        formMulti.SelectObjects<ObjectTypeDescriptor>(objs);
        formMulti.ShowDialogOnOwner(_dialogStack);
        //сохраняемся для изменений
        foreach (var o in objs)
        {
            (o as IAcadObject)?.Save();
            (o as IObjectView)?.UpdateView();
        }
    }
    /// <summary>
    /// Метод для отображения окна УПП для структурных объектов.
    /// </summary>
    /// <param name="obj"> Структурный объект, УППы которого необходимо показать.</param>
    public void ShowPropGridStructureObj(IStructureCompose obj)
    {
        // A structural object that is not also a CAD object has nothing to save, so no dialog is
        // shown.
        if (obj as IAcadObject is not { } acadObject)
            return;

        _structureComposeService.ShowStructureComposer(acadObject, RedundantFilter);
        acadObject.OnObjectStructChanged();
    }

    /// <summary>
    /// Метод для отображения окна реактивного УПП.
    /// Окно УПП будет динамически меняться в зависимости от выбранной категории.
    /// </summary>
    /// <param name="obj"> Объект, УПП которого необходимо показать.</param>
    public void ShowPropGridAcadObject(IAcadObject? obj)
    {
        if (obj == null)
            return;

        var customPage = obj as ICustomPropetyPage;
        var refreshableObj = obj as IRefreshableObject;

        // The finally block makes AfterShowPropPage run after any return or exception, including
        // the early return for an own page.
        try
        {
            //Что выполняется перед показом УПП.
            if (customPage != null)
                customPage.BeforShowPropPage();

            //Своя страница.
            if (customPage != null && customPage.IsOwnPropertyPage())
            {
                customPage.ShowProprtyPage();
                return;
            }

            //Показ страницы УПП реактивного дерева. Условия:
            //1. УПП реактивного дерева разрешено для типа объекта [NotShowTreeInUpp]
            //2. У объекта имеются дополнительные объекты
            //3. Среди дополнительных объектов имеется хотя бы один несоответствующий условиям: [Extension] или IAcadObjectMock.
            bool showTree = !obj.GetType().IsDefined(typeof(NotShowTreeInUppAttribute), true);
            // The tree form is used only when at least one content object is neither an extension
            // nor a mock; otherwise the flat form is enough.
            bool contListContainsObjects = obj.ContentList.Count > 0;
            bool isAllAccessory = true;
            foreach (IAcadObject contentObj in obj.ContentList)
            {
                if (!contentObj.IsExtension() && !(contentObj is IAcadObjectMock))
                {
                    isAllAccessory = false;
                    break;
                }
            }

            if (showTree && contListContainsObjects && !isAllAccessory)
            {
                using TreePropertyPageForm propForm = new TreePropertyPageForm();
                propForm.SetFilter(RedundantFilter);
                propForm.SetRoot(obj);
                if (refreshableObj != null)
                    refreshableObj.BeginEdit();
                // Only OK commits in the tree form; EndEdit runs after both OK and cancel so each
                // BeginEdit is paired.
                if (propForm.ShowDialogOnOwner(_dialogStack) == DialogResult.OK)
                {
                    obj.Save();
                    obj.OnObjectStructChanged();
                    refreshableObj?.Refresh();
                    (obj as IObjectView)?.UpdateView();
                }

                if (refreshableObj != null)
                    refreshableObj.EndEdit();
            }
            else
            {
                // Unlike the tree form, the flat form saves and refreshes whatever the dialog
                // result is.
                UppForm propForm = new UppForm();
                {
                    //Присвоение нового заголовка для контрола колонки со значениями свойств в ДУПП.
                    StringBuilder titleStringBuilder = new StringBuilder(propForm.Text);
                    titleStringBuilder.Append(" '");
                    titleStringBuilder.Append(UgoTextByType.GetUgoTypeText(obj.GetType(),
                        CadToolwareLocalizationDictionary.PropertyGridDialogControlNamePropertyGridColumnHeader.GetLocalizedString()));
                    titleStringBuilder.Append('\'');
                    propForm.Text = titleStringBuilder.ToString();

                    propForm.SelectObject(obj);
                    if (refreshableObj != null)
                        refreshableObj.BeginEdit();

                    propForm.ShowDialogOnOwner(_dialogStack);
                    // If Save or a refresh throws, EndEdit is skipped, so the edit started by
                    // BeginEdit stays open.
                    obj.Save();
                    obj.OnObjectStructChanged();
                    refreshableObj?.Refresh();
                    (obj as IObjectView)?.UpdateView();
                    if (refreshableObj != null)
                        refreshableObj.EndEdit();
                }
            }
        }
        finally
        {
            //Что выполняется после показа УПП.
            if (customPage != null)
                customPage.AfterShowPropPage();
        }
    }
}
