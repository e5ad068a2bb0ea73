/*
 * Lets the user edit a group's custom Kc table through the table editor service and store the
 * result. Which table is used depends on the group's UserKcType. Save serializes that table to
 * text and writes it to the matching data property on the group.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

using Prisarix.CAE.Model.TableService;
using Prisarix.Electrica;
using Prisarix.ObjectLib.SP130.Enums;
using Prisarix.Studio.Utils;

namespace Prisarix.ObjectLib.ESN.Gx;

public class UserKcTableSelector : Kit.Editors.ISelectObjectEditorSelector, ITableServiceWizard
{
    private readonly GxlGroup _gxlGroup;

    private readonly ITableEditorService _tableEditorService;

    public UserKcTableSelector(GxlGroup gxlGroup, ITableEditorService tableEditorService)
    {
        Guard.ThrowIf.Argument.IsNull(tableEditorService);
        Guard.ThrowIf.Argument.IsNull(gxlGroup);

        _gxlGroup = gxlGroup;
        _tableEditorService = tableEditorService;
    }

    public object Select()
    {
        // The editor receives a one-item list and this object as its wizard, so it can call Save
        // on it. After editing, the same table object is returned.
        _tableEditorService.EditTable(TableList, this, true);

        return Table;
    }

    /// <summary>
    /// Intentionally empty: no default table is loaded.
    /// </summary>
    public void LoadDefaultTable([ItemNotNull] ICaeColumnInfoTable table) { }

    /// <summary>
    /// Builds a new single-item list on every access.
    /// </summary>
    public List<ICaeColumnInfoTable> TableList => new() {Table};

    /// <summary>
    /// SpDevicePowerTable selects the power table. Every other UserKcType, including SpExact,
    /// selects UserKcTable.
    /// </summary>
    private ICaeColumnInfoTable Table =>
        _gxlGroup.UserKcType == SpTableMethod.SpDevicePowerTable
            ? _gxlGroup.UserKcPowerTable
            : (ICaeColumnInfoTable) _gxlGroup.UserKcTable;

    /// <summary>
    /// Serializes the table chosen by Table. The text is stored only for the power and device-count
    /// types. For any other UserKcType it is produced but stored nowhere.
    /// </summary>
    public void Save()
    {
        var table = Table;

        // ReSharper disable once NotResolvedInText
        var str = TableFile.SaveToText(table.TypeOfRecord, table.RecordList);

        // ReSharper disable once SwitchStatementMissingSomeCases
        switch (_gxlGroup.UserKcType)
        {
            case SpTableMethod.SpDevicePowerTable:
                _gxlGroup.UserKcPowerTableData = str;
                break;
            case SpTableMethod.SpDeviceCountTable:
                _gxlGroup.UserKcTableData = str;
                break;
        }
    }
}
