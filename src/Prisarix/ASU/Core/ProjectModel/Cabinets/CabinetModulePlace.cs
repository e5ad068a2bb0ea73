using System;
using System.Collections.Immutable;

using Prisarix.Common.Guard;
using Prisarix.ObjectLib.ASU.Db.Kinds;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.OPS.Db.DbTables.BaseItems;

namespace Prisarix.ASU.Core.ProjectModel.Cabinets;

/// <summary>
/// Шкаф как место размещения модулей: отдаёт таблицы стоящих в шкафу модулей и помещает в него приборы.
/// </summary>
internal sealed class CabinetModulePlace : IModulePlace
{
    private readonly CabinetDevices _devices;
    private readonly DbAsuCabinet _cabinet;

    /// <summary>Создаёт набор модулей шкафа из таблицы связи шкафов и записи шкафа.</summary>
    public CabinetModulePlace(CabinetDevices devices, DbAsuCabinet cabinet)
    {
        ThrowIf.Argument.IsNull(devices);
        ThrowIf.Argument.IsNull(cabinet);
        _devices = devices;
        _cabinet = cabinet;
    }

    /// <summary>Таблицы модулей шкафа.</summary>
    public ImmutableArray<Type> Tables => CabinetKind.Instance.StandingModuleTables;

    /// <summary>Любой прибор подходит.</summary>
    public bool Fits(DbOpsDevice module)
    {
        ThrowIf.Argument.IsNull(module);
        // Every device fits a cabinet, so placement never rejects a module here.
        return true;
    }

    /// <summary>Подготовка модуля не нужна.</summary>
    public void Prepare(DbOpsDevice module) => ThrowIf.Argument.IsNull(module);

    /// <summary>Помещает прибор в шкаф.</summary>
    public DbAsuCabinetDevice Add(DbOpsDevice module)
    {
        ThrowIf.Argument.IsNull(module);
        // The device is recorded as standing in this cabinet through the shared cabinet devices
        // table.
        return _devices.AddStanding(_cabinet, module);
    }
}
