using System.Runtime.CompilerServices;

namespace Prisarix.CAE.Report.ModelSpaceTables
{
	/// <summary>
	///     Информация о шаблоне.
	/// </summary>
	public sealed class TemplateInformation
	{
		/// <summary>
		///     Конструктор.
		/// </summary>
		/// <param name="rowsCount">Количество строк.</param>
		/// <param name="columnCount">Количество столбцов.</param>
		/// <param name="fileName">Путь к файлу.</param>
		/// <param name="rowBlockName">Название блока строки.</param>
		/// <param name="headerBlockName">Название блока заголовка области.</param>
		public TemplateInformation(
			int rowsCount,
			int columnCount,
			string fileName,
			string rowBlockName,
			string? headerBlockName = null)
		{
			// Zero columns are rejected; rowsCount is not checked, and zero or negative draws no
			// rows.
			Guard.ThrowIf.Argument.NegativeOrZero(columnCount, nameof(columnCount));
			Guard.ThrowIf.Argument.IsNull(rowBlockName, nameof(rowBlockName));
			Guard.ThrowIf.Argument.IsNull(fileName, nameof(fileName));
			FileName = fileName;
			RowBlockName = rowBlockName;
			ColumnCount = columnCount;
			RowsCount = rowsCount;
			HeaderBlockName = headerBlockName;
		}

		/// <summary>
		///     Количество колонок.
		/// </summary>
		public int ColumnCount { get; }

		/// <summary>
		///     Количество строк.
		/// </summary>
		public int RowsCount { get; }

		/// <summary>
		///     Путь к файлу.
		/// </summary>
		public string FileName { get; }

		/// <summary>
		///     Название блока строки.
		/// </summary>
		public string RowBlockName { get; }
		
		/// <summary>
		/// Название блока заголовка области.
		/// </summary>
		public string? HeaderBlockName { get; }
	}
}
