/*
 * Holds one instance of each SP table as a property and registers them in the base service's list,
 * which GetTable then searches by table identifier. The properties stay null until AddTables runs.
 * That method first points FilePath at the Sp31_110_Data folder under the user data path, then
 * creates every table, then adds them to _tableList after a NotAssignedTable entry. Other classes,
 * such as the per-equipment table lists, read these properties through ITableService.
 * ShowTableEditor is exposed on that interface by forwarding to the base.
 */
using System;
using Prisarix.Acad;
using Prisarix.CAE.Model.TableService;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.SP130;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

#pragma warning disable CS8618 // Поле, не допускающее значения NULL, должно содержать значение, отличное от NULL, при выходе из конструктора. Возможно, стоит объявить поле как допускающее значения NULL.

namespace Prisarix.ObjectLib.SP130;

[Component]
public sealed class TableService : TableServiceBase, ITableService
{
    /// <summary>
    /// Supplies UserDataPath for the data folder and is read only when AddTables runs.
    /// </summary>
    private readonly IGlobVarsService _globVarsService;

    /// <summary>
    /// The message box and table editor services go to the base class; a null globVarsService
    /// throws here rather than later inside AddTables.
    /// </summary>
    public TableService(IGlobVarsService globVarsService, IMessageBox messageBox,
        ITableEditorService tableEditorService) : base(messageBox, tableEditorService)
    {
        Guard.ThrowIf.Argument.IsNull(globVarsService);
        _globVarsService = globVarsService;
    }

    /// <summary>
    /// Walks TableList in order and returns the first entry that implements
    /// IElectricalRecordContainer and has a matching SpTable. Entries without that interface are
    /// skipped, so if two tables report the same identifier, the one earlier in the list wins.
    /// </summary>
    public ICaeColumnInfoTable GetTable(SpTableEnum tableId)
    {
        foreach (var tableItem in TableList)
        {
            if (tableItem is IElectricalRecordContainer electricalRecordContainer &&
                electricalRecordContainer.SpTable == tableId)
            {
                return electricalRecordContainer;
            }
        }

        // Reached when no entry matches, which includes the case where the list has not been
        // filled yet.
        throw new Exception("Unknown sp31-110 table");
    }

    /// <summary>
    /// Each table property below is null until AddTables assigns it; the CS8618 suppression at the
    /// top of the file allows this.
    /// </summary>
    public T6_1_1 T6_1_1 { get; private set; }

    public T6_1_2 T6_1_2 { get; private set; }

    public T6_2 T6_2 { get; private set; }

    public T6_3 T6_3 { get; private set; }

    public T6_1_3 T6_1_3 { get; private set; }
    public T6_1_4 T6_1_4 { get; private set; }

    public T7_1a_1 T7_1a_1 { get; private set; }
    public T7_1a_2 T7_1a_2 { get; private set; }
    public T7_1a_1_1 T7_1a_1_1 { get; private set; }
    public T7_1a_1_2 T7_1a_1_2 { get; private set; }

    public T6_4_1 T6_4_1 { get; private set; }
    public T6_4_2 T6_4_2 { get; private set; }

    public T6_5_1 T6_5_1 { get; private set; }
    public T6_5_2 T6_5_2 { get; private set; }
    public T6_5_3 T6_5_3 { get; private set; }
    public T6_5_4 T6_5_4 { get; private set; }
    public T6_5_5 T6_5_5 { get; private set; }
    public T6_5_6 T6_5_6 { get; private set; }
    public T6_5_7 T6_5_7 { get; private set; }

    public T6_6_1 T6_6_1 { get; private set; }
    public T6_6_2 T6_6_2 { get; private set; }

    public T6_8 T6_8 { get; private set; }

    public T6_9_1 T6_9_1 { get; private set; }

    public T6_9_2 T6_9_2 { get; private set; }

    public T6_9_3 T6_9_3 { get; private set; }

    public T6_9_4 T6_9_4 { get; private set; }
    public T6_9_5 T6_9_5 { get; private set; }

    public P6_3 P6_3 { get; private set; }

    public P6_4 P6_4 { get; private set; }

    public P6_5 P6_5 { get; private set; }

    public T6_7_8 T6_7_8 { get; private set; }

    public T6_7_9 T6_7_9 { get; private set; }

    public T6_7_11 T6_7_11 { get; private set; }

    public T6_7_12 T6_7_12 { get; private set; }

    public T6_7_13 T6_7_13 { get; private set; }

    public T6_7_14 T6_7_14 { get; private set; }

    public T6_7_15 T6_7_15 { get; private set; }

    public T6_7_16 T6_7_16 { get; private set; }

    public T6_7_17 T6_7_17 { get; private set; }

    public T6_10_1 T6_10_1 { get; private set; }
    public T6_10_2 T6_10_2 { get; private set; }

    public T6_11_1 T6_11_1 { get; private set; }
    public T6_11_1_Cond T6_11_1_Cond { get; private set; }

    public T6_11_2 T6_11_2 { get; private set; }

    public T6_11_3 T6_11_3 { get; private set; }

    public T6_11_4 T6_11_4 { get; private set; }

    public T6_11_5 T6_11_5 { get; private set; }

    public T6_11_5_Cond T6_11_5_Cond { get; private set; }

    public T6_11_K1 T6_11_K1 { get; private set; }

    public T6_9 T6_9 { get; private set; }

    public RTM.RTM_T_1 RTM_T_1 { get; private set; }

    public RTM.RTM_T_2 RTM_T_2 { get; private set; }

    /// <summary>
    /// Order matters here: FilePath is set before any table is constructed, and every property is
    /// assigned before it is added, so no null reaches _tableList.
    /// </summary>
    protected override void AddTables()
    {
        FilePath = OS.PathCombiner.Combine(_globVarsService.UserDataPath, "Sp31_110_Data");

        T6_1_1 = new();
        T6_1_2 = new();
        T6_2 = new();
        T6_3 = new();
        T6_1_3 = new();
        T6_1_4 = new();

        T7_1a_1 = new();
        T7_1a_2 = new();
        T7_1a_1_1 = new();
        T7_1a_1_2 = new();

        T6_4_1 = new();
        T6_4_2 = new();

        T6_5_1 = new();
        T6_5_2 = new();
        T6_5_3 = new();
        T6_5_4 = new();
        T6_5_5 = new();
        T6_5_6 = new();
        T6_5_7 = new();

        T6_6_1 = new();
        T6_6_2 = new();

        T6_8 = new();

        T6_9_1 = new();
        T6_9_2 = new();
        T6_9_3 = new();
        T6_9_4 = new();
        T6_9_5 = new();

        P6_3 = new();
        P6_4 = new();
        P6_5 = new();

        T6_7_8 = new();
        T6_7_9 = new();
        T6_7_11 = new();
        T6_7_12 = new();
        T6_7_13 = new();
        T6_7_14 = new();
        T6_7_15 = new();
        T6_7_16 = new();
        T6_7_17 = new();

        T6_10_1 = new();
        T6_10_2 = new();

        T6_11_1 = new();
        T6_11_1_Cond = new();
        T6_11_2 = new();
        T6_11_3 = new();
        T6_11_4 = new();
        T6_11_5 = new();
        T6_11_5_Cond = new();
        T6_11_K1 = new();

        T6_9 = new();

        RTM_T_1 = new();
        RTM_T_2 = new();

        // NotAssignedTable.Instance goes ahead of the real tables. The add order differs from the
        // creation order above, and GetTable searches in this add order.
        _tableList.Add(NotAssignedTable.Instance);

        _tableList.Add(P6_3);
        _tableList.Add(P6_4);
        _tableList.Add(P6_5);

        _tableList.Add(T6_1_1);
        _tableList.Add(T6_1_2);
        _tableList.Add(T6_1_3);
        _tableList.Add(T6_1_4);

        _tableList.Add(T7_1a_1);
        _tableList.Add(T7_1a_2);
        _tableList.Add(T7_1a_1_1);
        _tableList.Add(T7_1a_1_2);

        _tableList.Add(T6_2);
        _tableList.Add(T6_3);

        _tableList.Add(T6_4_1);
        _tableList.Add(T6_4_2);

        _tableList.Add(T6_5_1);
        _tableList.Add(T6_5_2);
        _tableList.Add(T6_5_3);
        _tableList.Add(T6_5_4);
        _tableList.Add(T6_5_5);
        _tableList.Add(T6_5_6);
        _tableList.Add(T6_5_7);

        _tableList.Add(T6_6_1);
        _tableList.Add(T6_6_2);

        _tableList.Add(T6_7_8);
        _tableList.Add(T6_7_9);
        _tableList.Add(T6_7_11);
        _tableList.Add(T6_7_12);
        _tableList.Add(T6_7_13);
        _tableList.Add(T6_7_14);
        _tableList.Add(T6_7_15);
        _tableList.Add(T6_7_16);
        _tableList.Add(T6_7_17);

        _tableList.Add(T6_8);

        _tableList.Add(T6_9);
        _tableList.Add(T6_9_1);
        _tableList.Add(T6_9_2);
        _tableList.Add(T6_9_3);
        _tableList.Add(T6_9_4);
        _tableList.Add(T6_9_5);

        _tableList.Add(T6_10_1);
        _tableList.Add(T6_10_2);

        _tableList.Add(T6_11_1);
        _tableList.Add(T6_11_1_Cond);
        _tableList.Add(T6_11_2);
        _tableList.Add(T6_11_3);
        _tableList.Add(T6_11_4);
        _tableList.Add(T6_11_5);
        _tableList.Add(T6_11_5_Cond);
        _tableList.Add(T6_11_K1);

        _tableList.Add(RTM_T_1);
        _tableList.Add(RTM_T_2);
    }

    /// <summary>
    /// Explicit implementation, so callers holding an ITableService reach the base ShowTableEditor
    /// through it.
    /// </summary>
    void ITableService.ShowTableEditor()
    {
        ShowTableEditor();
    }
}
