using Prisarix.Acad;
using Prisarix.ObjectLib.Spatial.Cad.Objects;

namespace Prisarix.ObjectLib.Spatial.Cad.Drawing;

/// <summary>
/// Сборка инструментов операций плана из графического контекста. Обработчики и слежение
/// берут этот сборочный узел вместо набора отдельных зависимостей.
/// </summary>
/// <param name="Factory">Создание объектов и вставка УГО.</param>
/// <param name="Labels">Подписи изделий.</param>
/// <param name="Elements">Замена и установка показа графики требований.</param>
/// <param name="Layers">Раскладка по рабочим контурам слоев.</param>
internal sealed record PlanTools(
    IWoObjectFactory Factory,
    PlanLabel Labels,
    IPlanSignElements Elements,
    IPlanLayers Layers);
