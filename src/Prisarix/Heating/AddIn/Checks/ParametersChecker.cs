using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;

namespace Prisarix.Heating.AddIn.Checks
{
	/// <summary>
	/// Базовый класс для проверки параметров
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public abstract class ParametersChecker<T>
	{
		private readonly CaeBaseCheck _check;
		private readonly List<CheckerInfo<T>> _checkers = new List<CheckerInfo<T>>();

		/// <summary>
		/// Описание объекта ошибки
		/// </summary>
		/// <param name="error">Текст ошибки</param>
		/// <param name="node">Узел с ошибкой</param>
		/// <returns></returns>
		protected abstract CaeCheckErrorObj CreateErrorObj(string error, T node);

		/// <summary>
		/// Базовый класс для проверки параметров
		/// </summary>
		/// <param name="check">Проверка</param>
		/// <param name="checkers">Список чекеров</param>
		protected ParametersChecker(CaeBaseCheck check, IEnumerable<CheckerInfo<T>> checkers)
		{
			_check = check;
			_checkers.AddRange(checkers);
		}

		/// <summary>
		/// Выполнить проверку
		/// </summary>
		/// <param name="dbDevices">Узлы, которые необходимо проверить</param>
		public void Check(IEnumerable<T> dbDevices)
		{
			// Every checker runs on every node, so one node can add several errors; it counts as a
			// success only when all checkers pass.
			foreach (var currentNode in dbDevices)
			{
				var list = _checkers
					.Where(c => !c.CheckMethod(currentNode))
					.Select(c => c.ErrorText)
					.ToList();

				// ErrorCount grows once per failed checker, not once per node, so it can exceed
				// the number of nodes checked.
				if (list.Any())
				{
					foreach (var msg in list)
					{
						_check.ErrorCount++;
						_check.ErrorList.Add(CreateErrorObj(msg, currentNode));
					}
				}
				else
				{
					_check.CountSuccObject++;
				}
			}
		}
	}
}
