using Prisarix.Acad;

namespace Prisarix.Heating;

/// <summary> Функциональность для работы с трубами. </summary>
public interface IHtTubeService
{
    /// <summary> Устанавливает стили трассы трубы указанного объекта. </summary>
    /// <param name="acadObject"> Объект. </param>
    void SetTraceSettingsFrom(IAcadObject acadObject);
}
