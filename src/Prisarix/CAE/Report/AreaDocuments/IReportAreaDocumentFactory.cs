using System.Collections.Generic;
using Prisarix.Studio.DocCore;

namespace Prisarix.CAE.Report.AreaDocuments;

	/// <summary>
	/// Фабрика для создания отчёта в области.
	/// </summary>
	/// <typeparam name="TRecord">Type of record</typeparam>
	public interface IReportAreaDocumentFactory<TRecord>
	{
		/// <summary>
		/// Метод создаёт объект отчёта для данных установок.
		/// </summary>
		/// <param name="records">Записи</param>
		/// <returns>Отчёт</returns>
		DocReport BuildReport(IReadOnlyList<TRecord> records);

		/// <summary>
		///     Метод создаёт объект отчёта для данных установок верхнего пласта.
		/// </summary>
		/// <param name="records">Записи</param>
		/// <returns>Отчёт</returns>
		DocReport BuildRootReport(IReadOnlyList<TRecord> records);
		
		/// <summary>
		/// Порядок обхода записей области, в котором фабрика создаёт отчёты.
		/// По умолчанию — <see cref="ReportAreaRecordOrder.DepthFirst"/>.
		/// </summary>
		ReportAreaRecordOrder RecordOrder { get; }
}
