/*
 * Supplies type selectors with the database type of an ElComplexBoard's id, read from the board's
 * DbUtilityIdType on each call.
 */
using System;

using Prisarix.Data.UI;

namespace Prisarix.Electrica
{
	public class ElComplexBoardDbIdSelector : IObjectTypeSelector
	{
		private readonly ElComplexBoard _complexBoard;

		public ElComplexBoardDbIdSelector(ElComplexBoard complexBoard)
		{
			_complexBoard = complexBoard;
		}

		public Type SelectType()
		{
			return _complexBoard.DbUtilityIdType;
		}
	}
}
