using System;
using System.Collections.Generic;
using Prisarix.Acad.UgoBase;
namespace Prisarix.Acad;

/// <summary>
/// Component works with UGO base.
/// </summary>
public interface IUgoBaseComponent
{
    /// <summary>
    /// Ugo data base editor form view type.
    /// </summary>
    UgoBaseComponent.UgoEditorFormView UgoEditorType { get; set; }

    /// <summary>
    /// ShowUgoBase overloads return false when no symbol is selected; ugoData holds the selection
    /// only when true is returned.
    /// </summary>
    bool ShowUgoBase(out WoUgoData ugoData, int ugoTypeId, bool isShowDbAgent, bool autoSelect = true);
    /// <summary>
    /// Reloads the given symbols; OnUgoReloaded is raised once reloading is done.
    /// </summary>
    void ReloadUgo(IEnumerable<WoUgoData> ugoDataCollection);
    void OnNeedSave();
    bool AddUgoFile(string fileName);
    void ReloadUgoBase();
    void RemUgoFile(string fileName);
    void SetPlugPoint();
    void SetUgoProperties();
    void BuildSortTable(UgoSortTable curSortTable);

    /// <summary>
    /// Ugo data base editor save needed event.
    /// </summary>
    event EventHandler NeedSave;
        
    /// <summary>
    /// Enable or diable filter support.
    /// </summary>
    bool IsUseDbFilters { get; set; }
        
    /// <summary>
    /// Catalog and symbol list currently loaded.
    /// </summary>
    UgoCatalogList CatalogList { get; }
    WoUgoData[] UgoList { get; }

    bool ShowUgoBase(out WoUgoData ugoData, bool isShowDbAgent);

    bool ShowUgoBase(out WoUgoData ugoData, int ugoTypeId, string formTitle);

    /// <summary>
    /// isBackable and autoSelect change how the selection dialog behaves.
    /// </summary>
    bool ShowUgoBase(out WoUgoData ugoData, int ugoTypeId, int dbId, bool isBackable, bool autoSelect);

    bool ShowUgoBase(out WoUgoData ugoData, int ugoTypeId, Type dbType, int dbId, bool isBackable = false);

    /// <summary>
    /// The symbols of one element type, without the DB agent; a single choice is taken at once.
    /// </summary>
    bool ShowUgoBase(out WoUgoData ugoData, int ugoTypeId);

    /// <summary>
    /// Applies one symbol to every node in the group.
    /// </summary>
    void ChangeUgoForElementGroup(WoUgoData newData, IEnumerable<IAcadNode> nodes);

    string SelectUgoView();

    event Action OnUgoReloaded;
}
