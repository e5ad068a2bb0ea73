namespace Prisarix.Piping.Common.SelectEquipment
{
	public static class DeviceNodeExtensions
	{
		/// <summary>
		///     Проверяет совпадают ли значения узлов
		/// </summary>
		/// <param name="thisNode">Текущий узел</param>
		/// <param name="otherNode">Узел для сравнения</param>
		/// <returns>true - значения узлов совпадают, false - значения узлов отличаются</returns>
		public static bool AreNodesEqual(this IDeviceNode thisNode, IDeviceNode otherNode)
		{
			// Nodes with no database object match only each other; otherwise the database ids must
			// agree, and type and selection state must agree too.
			return thisNode.GetType() == otherNode.GetType()
			       && thisNode.DbIdType == otherNode.DbIdType
			       && ((thisNode.Db != null && thisNode.DbId == otherNode.DbId) || (thisNode.Db == null && otherNode.Db == null))
				   && thisNode.IsSelected == otherNode.IsSelected;
		}
	}
}
