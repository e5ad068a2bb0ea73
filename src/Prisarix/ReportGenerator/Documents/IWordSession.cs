namespace Prisarix.ReportGenerator.Documents
{
	/// <summary>
	///     Интерфейс для работы с документами Word
	/// </summary>
	public interface IWordSession
	{
		/// <summary>
		///     Возвращает количество строк первой таблицы в документе
		/// </summary>
		int TableRowCount { get; }


		/// <summary>
		///     Возвращает количество столбцов первой таблицы в документе
		/// </summary>
		int TableColumnCount { get; }

		/// <summary>
		/// Full path of the document being written.
		/// </summary>
		string ResultFileName { get; }
		
		/// <summary>
		/// Must be called before any table or property method; the arguments are typed as object so
		/// implementations can take different kinds of values.
		/// </summary>
		bool AddDocument(object? template, object? missing, object? trueValue);

		/// <summary>
		/// Selects the table that later row and cell calls work on.
		/// </summary>
		bool SetFirstTable();
		
		/// <summary>
		/// Ends the session and releases the document; the session is not usable afterwards.
		/// </summary>
		void ReleaseApplication();

		/// <summary>
		///     Устанавливает значение для свойства документа
		/// </summary>
		/// <param name="name">Имя свойства</param>
		/// <param name="value">Значение свойства</param>
		void SetCustomProperty(string name, string value);


		/// <summary>
		///     Обновляет поля после редактирования
		/// </summary>
		void UpdateDocumentFields();

		/// <summary>
		///     Добавляет в конец документа пустую строку для таблицы
		/// </summary>
		/// <returns></returns>
		bool AddEmptyRow();

		/// <summary>
		///     Устанавливает значение ячейки
		/// </summary>
		/// <param name="rowId">Номер строки для обработки(Нумерация идёт с 1)</param>
		/// <param name="collId">Номер столбца для обработки(Нумерация идёт с 1)</param>
		/// <param name="value">Значение для установки</param>
		void SetCellValue(int rowId, int collId, string value);

		/// <summary>
		///     Возвращает значение ячейки
		/// </summary>
		/// <param name="cellRow">Номер строки для обработки(Нумерация идёт с 1)</param>
		/// <param name="cellCol">Номер столбца для обработки(Нумерация идёт с 1)</param>
		/// <returns>Значение ячейки</returns>
		string GetCellValue(int cellRow, int cellCol);


		/// <summary>
		///     Объединяет ячейки
		/// </summary>
		/// <param name="begRowId">Номер строки, с которой начинается блок(Нумерация идёт с 1)</param>
		/// <param name="begCollId">Номер столбца, с которой начинается блок(Нумерация идёт с 1)</param>
		/// <param name="endRowId">Номер строки, которой заканчивается блок(Нумерация идёт с 1)</param>
		/// <param name="endColId">Номер столбца, которой заканчивается блок(Нумерация идёт с 1)</param>
		void Merge(int begRowId, int begCollId, int endRowId, int endColId);


		/// <summary>
		/// Paired with FinishSetCustomProperty around a batch of SetCustomProperty calls.
		/// </summary>
		void StartSetCustomProperty();
		void FinishSetCustomProperty();
	}
}
