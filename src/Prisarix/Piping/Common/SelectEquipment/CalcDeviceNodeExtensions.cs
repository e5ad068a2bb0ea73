namespace Prisarix.Piping.Common.SelectEquipment
{
	/// <summary>
	///     Методы расширения для ICalcDeviceNode
	/// </summary>
	public static class CalcDeviceNodeExtensions
	{
		/// <summary>
		///     Проверяет совпадают ли значения узлов на вычисления
		/// </summary>
		/// <param name="thisNode">Текущий узел</param>
		/// <param name="otherNode">Узел для сравнения</param>
		/// <returns>true - значения узлов совпадают, false - значения узлов отличаются</returns>
		public static bool AreCalcNodesEqual(this ICalcDeviceNode thisNode, ICalcDeviceNode otherNode)
		{
			// Calculated nodes must also agree on both auto-select flags to count as equal.
			return thisNode.AreNodesEqual(otherNode)
			       && thisNode.AutoSelect == otherNode.AutoSelect
			       && thisNode.IsAutoSelected == otherNode.IsAutoSelected;
		}
	}
}
