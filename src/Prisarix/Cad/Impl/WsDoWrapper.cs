/*
 * Wraps a native data-object driver that is created lazily from the factory on first use. Free or
 * Dispose destroys it, and the next call creates a fresh one. Successful Create and Delete calls
 * update the DiagnosticsService counters. Open() and Close() work as a pair: Open sets the
 * driver's database, and Close clears it.
 */
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Interop.Interface;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Cad.DataContainers;
using Prisarix.Common.Guard;
using Prisarix.Utils;

namespace Prisarix.Cad.Impl
{
    [UsedImplicitly]
    public sealed class WsDoWrapper : IWsDoWrapper, IDisposable
    {        
        private readonly IWoWrapFactory _woWrapFactory;
        private IAcadDoWrapDrive? _acadDoWrapDrive;

        public WsDoWrapper(IWoWrapFactory woWrapFactory)
        {
            Guard.ThrowIf.Argument.IsNull(woWrapFactory, nameof(woWrapFactory));
            
            _woWrapFactory = woWrapFactory;
        }
        public void Dispose()
        {
            Free();
        }
        /// <summary>
        /// After the first call, repeated calls do nothing, because the field is null-checked and
        /// then cleared. Clearing the field also lets GetDo build a new driver later.
        /// </summary>
        public void Free()
        {
            if (_acadDoWrapDrive != null)
            {
                _woWrapFactory.DestroyDoWrapper(_acadDoWrapDrive);
                _acadDoWrapDrive = null;
            }
        }
        public ErrCode WorkWith(GlobalId id)
        {
            return GetDo().WrapWorkWith(id);
        }

        public ErrCode WorkWith(string doName, string depName)
        {
            return GetDo().WrapWorkWith(doName, depName);
        }

        /// <summary>
        /// ??= creates the driver only when the field is null, so all calls share one driver until
        /// Free runs.
        /// </summary>
        private IAcadDoWrapDrive GetDo()
        {
            return _acadDoWrapDrive ??= _woWrapFactory.CreateDoWrapper();
        }

        public GlobalId GlbId
        {
            get
            {
                return GetDo().WrapGetObjId();
            }
        }
        public ObjectId Id
        {
            get
            {
                return GetDo().GetId();
            }
        }
        /// <summary>
        /// The driver returns a pointer made from a GCHandle. The pointer is turned back into the
        /// handle, and its target is cast to IDsData. The handle is not freed here.
        /// </summary>
        public IDsData DsData
        {
            get
            {
                IntPtr ptr = GetDo().GetDoDrive().GetDsData();
                var handle = GCHandle.FromIntPtr(ptr);
                return (IDsData)handle.Target!;
            }
        }
        public ErrCode Create(string typeName, string doName, string depName)
        {
            var errCode = GetDo().CreateDo(typeName, doName, depName);
            if (errCode == ErrCode.OK)
                DiagnosticsService.DoObjectCreated();
            return errCode;
        }
        public ErrCode Delete()
        {
            var errCode = GetDo().DeleteDo();
            if (errCode == ErrCode.OK)
                DiagnosticsService.DoObjectDeleted();
            return errCode;
        }
        public ErrCode Delete(ObjectId id)
        {
            var errCode = GetDo().DeleteDoById(id);
            if (errCode == ErrCode.OK)
                DiagnosticsService.DoObjectDeleted();
            return errCode;
        }
        /// <summary>
        /// A null id returns RW_NULLOBJID before GetDo runs, so no driver is created. Otherwise
        /// DeleteDo runs between SetDb and RemDb, so the database is cleared whether or not the
        /// delete succeeds.
        /// </summary>
        public ErrCode Delete(GlobalId id)
        {
            if (id.IsNull)
            {
                return ErrCode.RW_NULLOBJID;
            }
            // The results of WorkWith and DeleteDo are returned, and the diagnostics
            // decrement follows only a successful delete.
            var errCode = WorkWith(id);
            if (errCode != ErrCode.OK)
                return errCode;
            GetDo().SetDb();
            errCode = GetDo().DeleteDo();
            GetDo().RemDb();
            if (errCode == ErrCode.OK)
                DiagnosticsService.DoObjectDeleted();
            return errCode;
        }

        public ErrCode Open(ObjectId id)
        {
            return GetDo().Open(id);
        }

        /// <summary>
        /// On failure, RemDb undoes SetDb at once. On success the database stays set until Close,
        /// which clears it whatever Close returns.
        /// </summary>
        public ErrCode Open()
        {
            GetDo().SetDb();
            var ret = GetDo().Open();
            if (ret != ErrCode.OK)
            {
                GetDo().RemDb();
            }
            return ret;
        }

        public ErrCode Close()
        {
            var ret = GetDo().Close();
            GetDo().RemDb();
            return ret;
        }
    }
}
