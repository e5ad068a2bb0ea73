/*
 * Hands out native object and data wrappers, and answers id, handle and liveness queries by
 * forwarding them to the native factories. Wrappers come either fresh from the New methods or from
 * the Get methods, which pop a previously freed wrapper and create one only when the pool is
 * empty. The Free methods call the wrapper's own Free and then push it back. Another Get call may
 * hand that wrapper out again, so a caller must stop using a wrapper once it is freed.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Utils;


namespace Prisarix.Cad.Impl
{
    [Component]
    public sealed class WsWoFactoryService : IWoFactory
    {
        private readonly IEngDoFactory _engDoFactory;
        private readonly IEngWoFactory _engWoFactory;
        private readonly IWoWrapFactory _woWrapFactory;
        private readonly IAcadEventChecker _acadEventChecker;
        private readonly ICadScaleService _cadScaleService;
        /// <summary>
        /// These are the pools of freed wrappers, reused last-in first-out. They are filled only by
        /// the Free methods and grow without a limit.
        /// </summary>
        private readonly Stack<IWsWoWrapper> _stackWo = new Stack<IWsWoWrapper>();
        private readonly Stack<IWsDoWrapper> _stackDo = new Stack<IWsDoWrapper>();

        public WsWoFactoryService(Acad.Interop.NativeComponent.IEngDoFactory engDoFactory,
                                  Acad.Interop.NativeComponent.IEngWoFactory engWoFactory,
                                  Acad.Interop.NativeComponent.IWoWrapFactory woWrapFactory,
                                  Acad.Interop.NativeComponent.IAcadEventChecker acadEventChecker,
                                  Acad.ICadScaleService cadScaleService)
        {
            Guard.ThrowIf.Argument.IsNull(engDoFactory, nameof(engDoFactory));
            Guard.ThrowIf.Argument.IsNull(engWoFactory, nameof(engWoFactory));
            Guard.ThrowIf.Argument.IsNull(woWrapFactory, nameof(woWrapFactory));
            Guard.ThrowIf.Argument.IsNull(acadEventChecker, nameof(acadEventChecker));
            Guard.ThrowIf.Argument.IsNull(cadScaleService, nameof(cadScaleService));
            _engDoFactory = engDoFactory;
            _engWoFactory = engWoFactory;
            _woWrapFactory = woWrapFactory;
            _acadEventChecker = acadEventChecker;
            _cadScaleService = cadScaleService;
        }

        #region IWoFactory Members

        public Acad.HandleId GetHandleById(Acad.ObjectId handle) => _engWoFactory.GetHandleById(handle);

        /// <inheritdoc cref="IWoFactory.NewWsWoWrapper" />
        public Acad.IWsWoWrapper NewWsWoWrapper() => new WsWoWrapper(_woWrapFactory, _acadEventChecker, _cadScaleService);

        /// <summary>
        /// This bypasses the pool, but the result can still go back into it through
        /// FreeWsDoWrapper.
        /// </summary>
        public Acad.IWsDoWrapper NewWsDoWrapper() => new WsDoWrapper(_woWrapFactory);

        /// <inheritdoc cref="IWoFactory.GetWsWoWrapper" />
        public Acad.IWsWoWrapper GetWsWoWrapper()
        {
            if (_stackWo.Count == 0)
            {
                return new WsWoWrapper(_woWrapFactory, _acadEventChecker, _cadScaleService);
            }

            // A popped WsWoWrapper has been through Free, so it holds no native wrapper and no
            // monitor count. Its next member access creates a fresh native wrapper.
            return _stackWo.Pop();
        }

        public Acad.IWsDoWrapper GetWsDoWrapper()
        {
            if (_stackDo.Count == 0)
            {
                return new WsDoWrapper(_woWrapFactory);
            }

            return _stackDo.Pop();
        }

        public void FreeWsWoWrapper(Acad.IWsWoWrapper woWrap)
        {
            // Free runs before the push, so a pooled WsWoWrapper keeps no native wrapper. Freeing
            // the same instance twice pushes it twice, and two later Get calls then return that
            // same instance.
            woWrap.Free();
            _stackWo.Push(woWrap);
        }

        public void FreeWsDoWrapper(Acad.IWsDoWrapper doWrap)
        {
            doWrap.Free();
            _stackDo.Push(doWrap);
        }

        /// <summary>
        /// The second argument is always passed as its default value.
        /// </summary>
        public Acad.ObjectId GetIdByHandle(Acad.HandleId handle) => _engWoFactory.GetIdByHandle(handle, default);
        public bool IsWiseObject(Acad.GlobalId id) => _woWrapFactory.IsWiseObject(id);
        public bool IsDataObject(Acad.GlobalId id) => _woWrapFactory.IsDataObject(id);
        public Acad.GlobalId GetGlobalIdForObjectId(Acad.ObjectId id) => _engWoFactory.GetVidByOid(id);
        /// <summary>
        /// The native call writes the id of the clone to an out parameter, and that id is what this
        /// method returns.
        /// </summary>
        public Acad.ObjectId DeepCloneDo(Acad.ObjectId srcId)
        {
            _engDoFactory.DeepCloneDo(out var dstDid, srcId);
            return dstDid;
        }

        /// <summary>
        /// Only ErrCode.True counts as alive, and every other code maps to false. IsAliveDo and
        /// IsAliveWo follow the same rule.
        /// </summary>
        public bool IsObjectAlive(Acad.ObjectId id) => _engWoFactory.IsAliveObject(id) == Acad.ErrCode.True;
        public bool IsAliveDo(Acad.ObjectId id) => _engDoFactory.IsAliveDo(id) == Acad.ErrCode.True;
        public bool IsAliveWo(Acad.ObjectId id) => _engWoFactory.IsAliveWo(id) == Acad.ErrCode.True;
        #endregion
    }
}
