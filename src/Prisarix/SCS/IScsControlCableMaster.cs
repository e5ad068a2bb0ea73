using Prisarix.Acad;
using Prisarix.Et;
using Prisarix.Studio.Tree;
using System.Collections.Generic;

namespace Prisarix.SCS
{
	/// <summary>
	/// Control cable wizard: shows and resets it, builds connection nets, lists connections and
	/// traces wires.
	/// </summary>
	public interface IScsControlCableMaster
	{
		void ShowControlCableMater(GlobalId objId);

		void ResetWizard();

		EtConnGroupNet BuildConnNet(IAcadNode obj);

		/// <summary>
		/// isRecursive also collects connections of nested objects.
		/// </summary>
		List<ElControlConnection> GetConnections(IAcadObject obj, bool isRecursive);

		void ShowWizard();

		/// <summary>
		/// Пользовательская фильтрация отображаемых в дереве элементов
		/// </summary>
		System.Predicate<IItem> TreeFilter { get; set; }

		/// <summary>
		/// Трассировка проводов и кабелей
		/// </summary>
		void TraceWires(IAcadNet net);
	}
}
