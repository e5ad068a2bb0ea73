/*
 * Fixture nodes are equal when their calc-node values match (type, DbIdType, DbId, selection and
 * auto-select flags), their pipe series are the same, and both calculated diameters agree within
 * the default epsilon. A null node throws first.
 */
using Prisarix.Extensions;

namespace Prisarix.Piping.Common.SelectEquipment
{
	public static class FixtureNodeExtensions
	{
		public static bool AreFixturesEqual(this IFixtureNode thisNode, IFixtureNode otherNode)
		{
			Guard.ThrowIf.Argument.IsNull(otherNode, nameof(otherNode));
			Guard.ThrowIf.Argument.IsNull(thisNode, nameof(thisNode));

			return thisNode.AreCalcNodesEqual(otherNode)
				   && thisNode.PipeSeries == otherNode.PipeSeries
				   && thisNode.CalculatedDiameter.EqualsWithEpsilon(otherNode.CalculatedDiameter)
			       && thisNode.CalculatedDiameter2.EqualsWithEpsilon(otherNode.CalculatedDiameter2);
		}
	}
}
