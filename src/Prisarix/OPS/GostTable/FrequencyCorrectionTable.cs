/*
 * Wraps the frequency-correction records in a column-info table read from the given file. It
 * reports the FREQUENCY_CORRECTION table type and, through ICaeDisallowAddRowsTable, marks itself
 * as a table that does not allow adding rows.
 */
using Prisarix.CAE.Model.TableService;

namespace Prisarix.OPS.GostTable
{
	/// <summary>
	///     Таблица с поправками частот
	/// </summary>
	public sealed class FrequencyCorrectionTable : CaeColumnInfoTable<FrequencyCorrectionRecord>, IOpsTable, ICaeDisallowAddRowsTable
	{
		/// <summary>
		///     Создает экземпляр
		/// </summary>
		public FrequencyCorrectionTable(
			string fileName,
			string tableName,
			string tableDescription) : base(fileName)
		{
			Guard.ThrowIf.Argument.IsNull(fileName, nameof(fileName));
			Guard.ThrowIf.Argument.IsNull(tableName, nameof(tableName));
			Guard.ThrowIf.Argument.IsNull(tableDescription, nameof(tableDescription));
			// The name and description come from the caller, not from the record type.
			TableName = tableName;
			Description = tableDescription;
		}

		/// <summary>
		///     Тип таблицы
		/// </summary>
		public OpsTableEnum TableType => OpsTableEnum.FREQUENCY_CORRECTION;
	}
}
