/*
 * Base for selection commands that let the user pick a canal mount system from the canal catalogue
 * and then show matching drawing objects in the property grid. Select builds a category tree from
 * the cable canal service roots and shows it in a selection form. It then loads a fresh net under
 * the arrow cursor and passes the chosen system's name to SelectItems, which each subclass
 * implements to decide which object ids match. The property grid opens only when that list is
 * non-empty.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System.Linq;
using Prisarix.SCS.Selection;
using DbWireCanals = Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;

namespace Prisarix.ObjectLib.Core.Module.SelectionItems;

/// <summary>
///     Базовый класс из которого порождаются другие классы - вызов канала.
/// </summary>
public abstract class ScsCanalItemSelection : CaeSelectionItem
{
    #region Fields (5)

    private readonly IScsCableCanalService2 _cableCanalService2;
    private readonly IPropertyGridService _propertyGridService;
    private readonly IAcadNetFactory _netFactory;
    private readonly IDialogStack _dialogStack;
    private readonly ICursor _cursor;

    #endregion Fields

    #region Constructors (1)

    /// <summary>
    ///     Создает класс.
    /// </summary>
    /// <param name="selectionName"></param>
    /// <param name="cableCanalService2"></param>
    /// <param name="propertyGridService"></param>
    /// <param name="netFactory"></param>
    /// <param name="dialogStack"></param>
    /// <param name="cursor"></param>
    /// <exception cref="ArgumentNullException"></exception>
    protected ScsCanalItemSelection(string selectionName, IScsCableCanalService2 cableCanalService2, IPropertyGridService propertyGridService, IAcadNetFactory netFactory,
        IDialogStack dialogStack, ICursor cursor)
    {
        Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
        Guard.ThrowIf.Argument.IsNull(cursor, nameof(cursor));
        Guard.ThrowIf.Argument.IsNull(cableCanalService2, nameof(cableCanalService2));
        Guard.ThrowIf.Argument.IsNull(propertyGridService, nameof(propertyGridService));
        Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
        _cableCanalService2 = cableCanalService2;
        _propertyGridService = propertyGridService;
        _netFactory = netFactory;
        _dialogStack = dialogStack;
        _cursor = cursor;
        // The caption given by each subclass names the command in the selection list.
        Text = selectionName;
    }

    #endregion Constructors

    #region Methods (3)

    // Public Methods (1) 

    /// <summary>
    ///     Выполняет выбор объектов.
    /// </summary>
    public override void Select()
    {
        var canals = GetCanalsFromDb();
        CanalWrapper? canalWrapper;
        using (var form = new ScsSelectionForm<CanalWrapper>())
        {
            form.SetData(canals);
            form.ShowDialogOnOwner(_dialogStack);
            canalWrapper = form.SelectedObject;
        }

        // Cancelling returns before any net is created or loaded.
        if (canalWrapper == null)
        {
            return;
        }

        // Matching uses this name alone; the subclasses shown compare it with each canal's
        // Db.DbName, so two systems with the same name are not told apart.
        var configurationName = canalWrapper.Name;
        var net = _netFactory.NewNet();
        // The cursor object is disposed when the block ends, so the arrow setting covers only the
        // load.
        using (_cursor.SetCursor(Cursors.Arrow))
        {
            net.Load(null);
        }

        var ids = SelectItems(net, configurationName).ToArray();
        // An empty result leaves the property grid untouched.
        if (ids.Length != 0)
        {
            _propertyGridService.ShowPropertyGrid(ids);
        }
    }

    // Private Methods (1) 

    /// <summary>
    ///     Дает список каналов из системы.
    /// </summary>
    /// <returns></returns>
    private ItemComposite GetCanalsFromDb()
    {
        // When the service gives no roots, an empty composite with no caption is shown.
        var childs = _cableCanalService2.GetRoots();
        if (childs is null)
        {
            return new ItemComposite();
        }

        var catCanalComposite = new ItemComposite
        {
            Text = WireCommonLocalizationDictionary.КаналыДляПрокладкиКабелей.GetLocalizedString()
        };
        foreach (var cat in childs.OfType<CanalCategory>())
        {
            // A fresh category of the same type is filled instead of reusing the source one, so
            // only wrapped mount systems end up under it.
            var category = new CanalCategory(cat.CanalType);
            if (category.CanalType is DbWireCanals.ScsCanalTypeEnum.None)
            {
                continue;
            }

            foreach (var canal in cat.Children.OfType<DbWireCanals.DbCanalMountSystem>())
            {
                category.Children.Add(new CanalWrapper(canal));
            }

            if (category.Children.Count == 0)
            {
                continue;
            }

            catCanalComposite.Children.Add(category);
        }

        return catCanalComposite;
    }

    /// <summary>
    /// Subclasses return the ids of objects in the loaded net that match the chosen mount system
    /// name; an empty list means nothing is shown.
    /// </summary>
    protected abstract List<GlobalId> SelectItems(IAcadNet net, string configurationName);

    #endregion Methods
}
