using System;
using System.Collections;
using System.Collections.Generic;
using Prisarix.ReportGenerator.Data;
using Prisarix.Utils;

namespace Prisarix.ReportGenerator.Documents
{
	/// <summary>
	///     Интерфейс создания документа по данным, каждый элемент которых реализует <c>IRow</c>
	/// </summary>
	public interface IDocumentGenerator
	{
		/// <summary>
		///     Создаёт документ по рекордам
		/// </summary>
		/// <param name="rows">Список рекордов</param>
		/// <param name="writeData">Параметры генерации</param>
		/// <param name="source">Источник кастомных полей</param>
		void Write(IReadOnlyList<IRow> rows, AcadWordWriteData writeData, ICustomFieldValuesSource? source);

		/// <summary>
		///     Создаёт документ по рекордам
		/// </summary>
		/// <param name="rowType">Тип рекорда, реализующиего <c>IRow</c></param>
		/// <param name="recordList">Список рекордо указанного типа, реализующих <c>IRow</c></param>
		/// <param name="writeData">Параметры генерации</param>
		void Write(Type rowType, IList recordList, AcadWordWriteData writeData);


		/// <summary>
		///     Создаёт документ по рекордам
		/// </summary>
		/// <param name="rowType">Тип рекорда, реализующего <c>IRow</c></param>
		/// <param name="recordList">Список рекордо указанного типа, реализующих <c>IRow</c></param>
		/// <param name="writeData">Параметры генерации</param>
		/// <param name="source">Источник кастомных полей</param>
		void Write(Type rowType, IList recordList, AcadWordWriteData writeData, ICustomFieldValuesSource? source);

		/// <summary>
		/// Selects whether a user-supplied template is used.
		/// </summary>
		bool UseCustomTemplate { get; set; }
	}
}
