using System.Collections.Generic;
using JetBrains.Annotations;

namespace Prisarix.CAE.Project
{
	/// <summary>
	/// Callers run the check first and then read the reports for the same project.
	/// </summary>
	public interface ICaeProjectAutoTestCheckRunner
	{
		/// <summary>
		/// Запустить проверку
		/// </summary>
		/// <param name="project"> Текущий КАЕ проект </param>
		public void RunProjectCheck(CaeProject project);

		/// <summary>
		/// Получить отчёт после проверки
		/// </summary>
		/// <returns> Возвращает отчёт в виде списка объектов </returns>
		[NotNull] [ItemCanBeNull]
		public IReadOnlyList<object> GetReportsForTest(CaeProject project);
	}
}
