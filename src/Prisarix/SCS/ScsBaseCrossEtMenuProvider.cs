/*
 * Supplies the tree context menu for cross models. It has a properties item that opens the
 * property grid on the cross and an auto-distribute item that runs the connector command matching
 * the cross's runtime type. The constructor binds the provider to one cross and its services, and
 * both click handlers act on that stored cross.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Et;
using Prisarix.CAE;
using System.Collections.Generic;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Platform;
using Prisarix.Studio.Tree;
using Prisarix.Acad;
using System.ComponentModel.Design;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Utils;
using JetBrains.Annotations;
using Guard;

namespace Prisarix.SCS;

/// <summary>
/// Класс реализует пункты контекстного меню для модели узла слаботочной сети.
/// </summary>
[EtModelContextMenuProvider(typeof(ScsPhoneCross))]
[EtModelContextMenuProvider(typeof(ScsPhoneCrossWp))]
[EtModelContextMenuProvider(typeof(ScsBaseCross))]
public sealed class ScsBaseCrossEtMenuProvider : IContextMenuItemsProvider
{
    private readonly ScsBaseCross _baseCross;
    private readonly IPropertyGridService _gridService;
    private readonly IAutoCrossConnector _crossConnector;

    public ScsBaseCrossEtMenuProvider(ScsBaseCross baseCross, IPropertyGridService gridService,
        IAutoCrossConnector autoCrossConnector)
    {
        _baseCross = baseCross;
        _gridService = gridService;
        _crossConnector = autoCrossConnector;
    }

    /// <summary>
    /// Builds a new list on every call, with the two items in fixed order and properties first.
    /// </summary>
    public List<ContextMenuCommandItem> GetMenuItems()
    {
        var itemsList = new List<ContextMenuCommandItem>();

        var item1 = new ContextMenuCommandItem("_showProperties", PlatformLocalizationDictionary.Properties, (OnShowProperties));
        itemsList.Add(item1);

        var item2 = new ContextMenuCommandItem("_autoDistribute", WireCommonLocalizationDictionary.AutoSort.GetLocalizedString(), OnAutoDistribute);
        itemsList.Add(item2);

        return itemsList;
    }

    private void OnShowProperties(MenuItemClickEventArgs eventArgs)
    {
        _gridService.ShowPropGridStructureObj(_baseCross);
    }

    /// <summary>
    /// ScsPhoneCross and ScsPhoneCrossWp are separate sealed classes, so at most one command runs.
    /// A plain ScsBaseCross gets no connection, but OnObjectChanged is still raised for every type.
    /// </summary>
    private void OnAutoDistribute(MenuItemClickEventArgs eventArgs)
    {
        if (_baseCross is ScsPhoneCross)
        {
            _crossConnector.AutoConnectCrossCmd(_baseCross);
        }
        if (_baseCross is ScsPhoneCrossWp)
        {
            _crossConnector.AutoConnectCrossWpCmd(_baseCross);
        }

        _baseCross.OnObjectChanged();
    }
}
