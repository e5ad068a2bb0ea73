/*
 * Exposes one specification room's name, description, id and spec objects. Each property reads
 * through to the wrapped room on every access instead of caching a value.
 */
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Report.Specification.BuildingModel;
using System.Collections.Generic;

namespace Prisarix.CAE.Report.RoomSpecification
{
	public sealed class RoomSpecItem
	{
		private readonly ISpecificationRoom _room;

        public IReadOnlyList<IDbSpecificationObject> SpecObjects => _room.SpecObjects;
		public string Name => _room.Name;
		public string Description => _room.Description;
		public string Id => _room.Id;

		public RoomSpecItem(ISpecificationRoom room)
		{
			Guard.ThrowIf.Argument.IsNull(room);

			_room = room;
		}
	}
}
