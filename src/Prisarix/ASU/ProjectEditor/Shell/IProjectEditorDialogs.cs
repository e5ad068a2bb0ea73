using System;
using System.Collections.Immutable;

using Prisarix.CAE.Db.DbMaterialSets;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.DbTables.BaseItems;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Each pick or question returns null when the operator gives no answer.
/// </summary>
public interface IProjectEditorDialogs
{
    /// <summary>
    ///     One of the node project templates.
    /// </summary>
    DbAsuNodeTemplate? PickTemplate();

    /// <summary>
    ///     A controller from the catalog.
    /// </summary>
    DbOpsController? PickController();

    /// <summary>
    ///     An enclosure from the catalog.
    /// </summary>
    DbOpsShell? PickEnclosure();

    /// <summary>
    ///     A material from the catalog.
    /// </summary>
    DbCaeMaterialUtility? PickMaterial();

    /// <summary>
    ///     A device of any of the given tables.
    /// </summary>
    IDbObject? PickDevice(ImmutableArray<Type> tables);

    /// <summary>
    ///     A module of any of the given series, in any of their forms.
    /// </summary>
    DbOpsDevice? PickModule(ImmutableArray<Type> tables, Func<DbOpsDevice, bool> fits, Action<DbOpsDevice> prepareNew);

    /// <summary>
    ///     Asks the operator how many instances to create.
    /// </summary>
    int? AskInstanceCount(InstanceCountQuestion question);

    /// <summary>
    ///     Asks the operator a yes-or-no question.
    /// </summary>
    bool Confirm(string question);

    /// <summary>
    ///     Shows a warning to the operator.
    /// </summary>
    void ShowWarning(string message);

    /// <summary>
    ///     The card of an element, in the catalog or in the project.
    /// </summary>
    void ShowInDatabase(IDbObject record);

    /// <summary>
    ///     Путь к файлу ведомости сигналов ввода/вывода, выбранный пользователем.
    /// </summary>
    string? PickIoTable();
}
