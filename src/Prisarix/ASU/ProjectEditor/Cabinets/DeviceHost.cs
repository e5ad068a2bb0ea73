using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

/// <summary>
/// Возможность установки <see cref="DbAsuSystemElement">элемента</see> в <see cref="ISignalTarget">цели соединения сигналов</see>.
/// </summary>
/// <param name="Element"><see cref="DbAsuSystemElement">Элемент</see>, включаемый в цель соединения сигналов.</param>
/// <param name="Target"><see cref="ISignalTarget">Цель соединения сигналов</see>, в которую будут включаться <see cref="DbAsuSystemElement">элементы</see>.</param>
public sealed record DeviceHost(DbAsuSystemElement Element, ISignalTarget Target);
