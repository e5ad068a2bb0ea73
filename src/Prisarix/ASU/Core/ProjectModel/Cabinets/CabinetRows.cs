using System.Collections.Immutable;

using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Cabinets;

/// <summary>Строки шкафа: сам шкаф, его изделие и установленные в него устройства.</summary>
public readonly record struct CabinetRows(
    DbAsuCabinet Cabinet,
    DbAsuSystemElement Element,
    ImmutableArray<DbAsuCabinetDevice> Devices);
