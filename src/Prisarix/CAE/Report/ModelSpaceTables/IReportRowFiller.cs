namespace Prisarix.CAE.Report.ModelSpaceTables
{
    /// <summary>
    ///     Заполнитель строк полей отчёта: строки берутся из таблицы отчёта по номеру.
    /// </summary>
    internal interface IReportRowFiller : IRowFiller
    {
    }
}
