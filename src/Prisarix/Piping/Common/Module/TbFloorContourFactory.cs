/*
 * Creates a floor contour through the object factory. Each call passes in a net newly requested
 * from the net factory.
 */
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Piping.Common.Base;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Module
{
	[Component]
	public sealed class TbFloorContourFactory : ITbFloorContourFactory
	{
		private readonly IWoObjectFactory _woObjectFactory;

		private readonly IAcadNetFactory _netFactory;

		public TbFloorContourFactory(IWoObjectFactory woObjectFactory, IAcadNetFactory netFactory)
		{
			Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
			Guard.ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));

			this._woObjectFactory = woObjectFactory;

			this._netFactory = netFactory;
		}

		public ITbFloorContour Create()
		{
			return this._woObjectFactory.CreateContour<TbFloorContour>(this._netFactory.NewNet());
		}
	}
}
