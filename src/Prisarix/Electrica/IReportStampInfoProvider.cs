using Prisarix.CAE;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Поставщик данных штампа отчетов электрического проекта: надписи и номера документа берутся
    /// из текущего проекта, а данные штампа строятся для переданного проекта.
    /// </summary>
    public interface IReportStampInfoProvider : IStampDocument
    {
    }
}
