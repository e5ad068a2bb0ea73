using Prisarix.Acad;
using Prisarix.SCS;

namespace Prisarix.Electrica.Module.Grooming1;

/// <summary>
/// Утилита работы с участком пути: сравнение и копирование параметров прокладки между участками,
/// и текущий участок пути, с которым работает мастер раскладки.
/// </summary>
public interface IWireTraceSegmentUtils
{
    /// <summary>
    /// Сравнивает два участка пути
    /// </summary>
    bool AreEquals(IScsWireTraceSegment firstTrace, IScsWireTraceSegment secondTrace);

    /// <summary>
    /// Копирует параметры системы прокладки, объемы и пространства из первого участка пути во второй
    /// </summary>
    void CopyFromFirstToSecond(IScsWireTraceSegment firstTrace, IScsWireTraceSegment secondTrace);

    /// <summary>
    /// Копирует данные заданного участка в участки пути, выбранные пользователем на экране
    /// </summary>
    void CopyDataToTraces(IScsWireTraceSegment traceIn);

    /// <summary>
    /// Копирует данные из выбранного пользователем на экране участка пути в заданный участок
    /// </summary>
    void CopyDataFromTraces(IScsWireTraceSegment trace);

    /// <summary>
    /// Копирует данные из одного участка пути в другой (группы кабелей и способ прокладки)
    /// </summary>
    void CopyDataFromTraceToTrace(IScsWireTraceSegment initialTrace, IScsWireTraceSegment destinationTrace, IScsCanalDbLinkService canalDbLinkService);

    /// <summary>
    /// Возвращает текущий участок пути сети
    /// </summary>
    IScsWireTraceSegment GetCurrentTrace(IAcadNet net);

    /// <summary>
    /// Устанавливает текущий участок пути
    /// </summary>
    void SetCurrentTrace(IScsWireTraceSegment trace);

    /// <summary>
    /// Копирует свойства из выбранного пользователем (через выбор на экране) участка пути в текущий
    /// </summary>
    void CopyDataFromCurrentTraceTo(IAcadNet net);

    /// <summary>
    /// Копирует свойства из текущего участка пути в другие (через выбор на экране) пользователем
    /// </summary>
    void CopyDataToCurrentTrace(IAcadNet net);

    /// <summary>
    /// Есть текущий тракт?
    /// </summary>
    bool IsCurrentTrace { get; }

    /// <summary>
    /// Обнуляет текущий тракт
    /// </summary>
    void ResetCurrentTrace();

    /// <summary>
    /// Выбирает текущий тракт
    /// </summary>
    IScsWireTraceSegment SelectCurrentTrace(IAcadNet net);
}
