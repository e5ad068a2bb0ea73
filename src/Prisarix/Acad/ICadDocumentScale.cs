namespace Prisarix.Acad;
/// <summary>
/// Сервис для получения коэффициентов масштабирнования связанных с документом.
/// </summary>
public interface ICadDocumentScale
{
    /// <summary>
    /// Сброс
    /// </summary>
    void Reset();
    /// <summary>
    /// Коэффициент для получения масштаба для формата в котором находится объект на чертеже.
    /// </summary>
    double GetCadUnitSize(int paperId);
    /// <summary>
    /// Коэффициент для получения масштаба для формата листа.
    /// </summary>
    double GetPaperScale(int paperId);
}
