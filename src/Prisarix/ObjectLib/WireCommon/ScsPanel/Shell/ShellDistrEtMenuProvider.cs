/*
 * Supplies the context menu for rack nodes in the model tree. It offers three items: one opens the
 * property grid, and two generate a schema for the front or back of the same rack. The schema
 * generator is optional. Without it the schema items are still listed, but their handlers return
 * at once.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Et;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.EtModel;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.WireCommon.ScsPanel.Shell;

/// <summary>
/// Провайдер меню для узлов <see cref="ScsShellDistr"/>.
/// </summary>
[EtModelContextMenuProvider(typeof(ScsShellDistr))]
public class ShellDistrEtMenuProvider : IContextMenuItemsProvider
{
    /// <summary>
    /// Protected so that derived providers can build extra items for the same rack.
    /// </summary>
    protected readonly ScsShellDistr Distr;

    private readonly IPropertyGridService _gridService;
    private readonly IShellSchemaGenerator? _schemaGenerator;
    private readonly IEtModelService _modelService;

    /// <inheritdoc />
    public ShellDistrEtMenuProvider(
        ScsShellDistr distr,
        IPropertyGridService gridService,
        IShellSchemaGenerator? schemaGenerator,
        IEtModelService modelService)
    {
        // Only the schema generator may be null; every other dependency fails fast here.
        Guard.ThrowIf.Argument.IsNull(distr, nameof(distr));
        Guard.ThrowIf.Argument.IsNull(gridService, nameof(gridService));
        Guard.ThrowIf.Argument.IsNull(modelService, nameof(modelService));

        Distr = distr;
        _gridService = gridService;
        _schemaGenerator = schemaGenerator;
        _modelService = modelService;
    }

    #region Implementation of IContextMenuItemsProvider

    ///<inheritdoc/>
    public virtual List<ContextMenuCommandItem> GetMenuItems()
    {
        List<ContextMenuCommandItem> menuItems = [];

        var propertyPage = new ContextMenuCommandItem("_showPropertyPage", PlatformLocalizationDictionary.PROPERTIES, OnShowPropertyPage);
        menuItems.Add(propertyPage);


        // Schema item titles are localized when the menu is built, not when an item is clicked.
        var createShellSchema = new ContextMenuCommandItem("_createShellSchema", WireCommonLocalizationDictionary.ADD_SCHEMA.GetLocalizedString(), OnCreateFrontShellSchema);
        menuItems.Add(createShellSchema);

        var createShellSchemaBack = new ContextMenuCommandItem("_createShellSchemaBack", WireCommonLocalizationDictionary.ADD_SCHEMA_BACK.GetLocalizedString(), OnCreateBackShellSchema);
        menuItems.Add(createShellSchemaBack);

        return menuItems;
    }

    private void OnShowPropertyPage(MenuItemClickEventArgs eventArgs)
    {
        _gridService.ShowPropGridStructureObj(Distr);
    }

    private void OnCreateFrontShellSchema(MenuItemClickEventArgs eventArgs)
    {
        // A missing generator turns the click into a no-op rather than an error.
        if (_schemaGenerator == null)
        {
            return;
        }

        // Both schema handlers close the model form before generation starts.
        _modelService.CloseEtModelForm();
        // true selects the front schema, as the handler name says; the back handler passes false
        // for the same rack.
        _schemaGenerator.GenerateShellSchema(Distr, true);
    }
    private void OnCreateBackShellSchema(MenuItemClickEventArgs eventArgs)
    {
        if (_schemaGenerator == null)
        {
            return;
        }

        _modelService.CloseEtModelForm();
        _schemaGenerator.GenerateShellSchema(Distr, false);
    }

    #endregion
}
