using Prisarix.ModuleBase;

namespace Prisarix.SCS;

/// <summary>
/// Сервис состава коммутационного оборудования СКС.
/// </summary>
public interface ISwitchComposeService : ICwComponent
{
}
