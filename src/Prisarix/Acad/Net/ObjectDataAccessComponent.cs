/*
 * A thin facade that forwards object-data access, id conversions, ugo data lookups and liveness
 * checks to the factory, ugo manager and validator given at construction.
 */
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Objects;
using Prisarix.Utils;

namespace Prisarix.Acad.Net
{
    [Component]
    public sealed class ObjectDataAccessComponent : IObjectDataAccessComponent
    {
        private readonly IWoFactory _woFactory;
        private readonly IWoUgoManager _woUgoManager;
        private readonly IObjectLiveValidator _objectLiveValidator;

        public ObjectDataAccessComponent(IWoFactory woFactory, IWoUgoManager woUgoManager, IObjectLiveValidator objectLiveValidator)
        {
            Guard.ThrowIf.Argument.IsNull(objectLiveValidator, nameof(objectLiveValidator));
            Guard.ThrowIf.Argument.IsNull(woUgoManager, nameof(woUgoManager));
            Guard.ThrowIf.Argument.IsNull(woFactory, nameof(woFactory));
            _woFactory = woFactory;
			_woUgoManager = woUgoManager;
            _objectLiveValidator = objectLiveValidator;
        }

        /// <summary>
        /// Each call takes a fresh wrapper from the factory and wraps it in a new ObjectDataAccess,
        /// which callers such as the serializer dispose with using.
        /// </summary>
        public IObjectData GetObjectDataAccess(GlobalId id)
        {
            return new ObjectDataAccess(id, _woFactory.GetWsWoWrapper());
        }

        public HandleId GetHandleByObjectId(ObjectId id)
        {
            return _woFactory.GetHandleById(id);
        }

        /// <summary>
        /// Only the handle of the global id is used; its paper id plays no part.
        /// </summary>
        public ObjectId GetObjectIdByGlobalId(GlobalId id)
		{
            return _woFactory.GetIdByHandle(id.handle);
		}

        public ErrCode GetUgoData(GlobalId id, out WoUgoData ugoData)
        {
            return _woUgoManager.GetWoUgoData(id, out ugoData);
        }

		public bool IsWiseObject(GlobalId id)
		{
			return _woFactory.IsWiseObject(id);
		}

		public bool IsObjectAlive(GlobalId id)
		{
            return _objectLiveValidator.IsObjectAlive(id);
		}
	}
}
