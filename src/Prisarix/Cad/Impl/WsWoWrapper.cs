/*
 * Gives managed code access to one native CAD object wrapper per instance. GetWo creates the
 * native wrapper on the first use of any member and keeps it until Free or Dispose destroys it.
 * While the wrapper exists, the instance also holds a monitor on the WsWoWrapper type. Every
 * property and method goes through GetWo, so even a plain read takes that lock. Delete(GlobalId)
 * shows the usual order of calls: WorkWith to target an object by global id, then SetDb, the
 * operation and RemDb. Sub-interfaces are exposed through adapter objects that share this instance
 * and the scale service.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Prisarix.Acad;
using Prisarix.Acad.CadWoIfaces;
using Prisarix.Acad.Interop.Interface;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Cad.DataContainers;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;


namespace Prisarix.Cad.Impl
{
    public sealed class WsWoWrapper : IWsWoWrapper
    {
        private readonly IWoWrapFactory _woWrapFactory;
        private readonly IAcadEventChecker _acadEventChecker;
        private readonly ICadScaleService _cadScaleService;

        /// <summary>
        /// This is null while no native wrapper is held. It is non-null exactly while this instance
        /// holds one count of the type-wide monitor, which Free or Dispose releases.
        /// </summary>
        private IAcadWoWrapDrive? _acadWoWrapDrive;

        /// <summary>
        /// Because of the Conditional attribute, calls to this and to RemoveOpenObject are dropped
        /// from builds without the DEBUG symbol.
        /// </summary>
        [Conditional("DEBUG")]
        private void AddOpenObject() => OpenedObjects.Add(this);

        [Conditional("DEBUG")]
        private void RemoveOpenObject() => OpenedObjects.Remove(this);

        /// <summary>
        /// This list is shared by all instances. It is touched only by the DEBUG-only helpers above
        /// and read by PrintOpenedObjects.
        /// </summary>
        private static readonly List<WsWoWrapper> OpenedObjects = new List<WsWoWrapper>();

        /// <summary>
        /// The constructor only stores its dependencies. No native wrapper is created and no lock
        /// is taken until a member is used.
        /// </summary>
        public WsWoWrapper(Acad.Interop.NativeComponent.IWoWrapFactory woWrapFactory,
                           Acad.Interop.NativeComponent.IAcadEventChecker acadEventChecker,
                           Acad.ICadScaleService cadScaleService)
        {
            Guard.ThrowIf.Argument.IsNull(woWrapFactory, nameof(woWrapFactory));
            Guard.ThrowIf.Argument.IsNull(acadEventChecker, nameof(acadEventChecker));
            Guard.ThrowIf.Argument.IsNull(cadScaleService, nameof(cadScaleService));
            _woWrapFactory = woWrapFactory;
            _acadEventChecker = acadEventChecker;
            _cadScaleService = cadScaleService;
        }

        public void Dispose()
        {
            // Dispose uses the same release path as Free. When no wrapper is held it does nothing,
            // so a second call does not exit the monitor again.
            if (_acadWoWrapDrive != null)
            {
                _woWrapFactory.DestroyWoWrapper(_acadWoWrapDrive);
                _acadWoWrapDrive = null;
                // Monitor.Exit must run on the thread that entered in GetWo. On any other thread
                // it throws SynchronizationLockException, and by then the native wrapper has
                // already been destroyed and the field cleared.
                Monitor.Exit(typeof(WsWoWrapper));
            }
        }

        /// <inheritdoc cref="IWoWorker.Free" />
        public void Free()
        {
            // WsWoFactoryService calls this before pooling an instance. The instance stays usable
            // afterwards, because the next member access makes GetWo build a new native wrapper.
            if (_acadWoWrapDrive != null)
            {
                _woWrapFactory.DestroyWoWrapper(_acadWoWrapDrive);
                _acadWoWrapDrive = null;
                Monitor.Exit(typeof(WsWoWrapper));
            }
        }

        /// <summary>Работа с элементом базы</summary>
        private IAcadWoWrapDrive GetWo()
        {
            // Enters the monitor before creating the native wrapper, so only one native wrapper
            // exists process-wide at any time. A second instance on another thread blocks here
            // until the first is freed. If CreateWoWrapper throws, the lock is released and the
            // field remains null.
            if (_acadWoWrapDrive == null)
            {
                Monitor.Enter(typeof(WsWoWrapper));
                try
                {
                    _acadWoWrapDrive = _woWrapFactory.CreateWoWrapper();
                }
                catch
                {
                    Monitor.Exit(typeof(WsWoWrapper));
                    throw;
                }
            }
            return _acadWoWrapDrive;
        }

        #region IWoWorker Members

        /// <inheritdoc cref="IWoWorker.WorkWith" />
        public ErrCode WorkWith(GlobalId id) => GetWo().WrapWorkWith(id);

        /// <inheritdoc cref="IWoWorker.GlbId" />
        public GlobalId GlbId => GetWo().WrapGetObjId();

        /// <inheritdoc cref="IWoWorker.ObjId" />
        public ObjectId ObjId => GetWo().WrapGetOldId();

        /// <inheritdoc cref="IWoWorker.DsData" />
        public IDsData? DsData
        {
            get
            {
                var doDrive = GetWo().GetDoDrive();
                // With no data drive attached, the property returns null without resolving any
                // handle.
                if (doDrive == null)
                    return null;
                var addr = doDrive.GetDsData();

                // The native side returns a GCHandle address, and FromIntPtr resolves it to the
                // managed object behind it. A zero address makes FromIntPtr throw
                // InvalidOperationException.
                var target = System.Runtime.InteropServices.GCHandle.FromIntPtr(addr).Target;

                // If the target is not an IDsData this cast throws InvalidCastException; a null
                // target gives null.
                return (IDsData) target;
            }
        }

        /// <inheritdoc cref="IWoWorker.Create" />
        public ErrCode Create(WiseObjectType type, ClassType classType, int depId, ObjectId viewId,
                              ObjectId ownerId)
        {
            // Only a True result is reported to diagnostics as a creation. Any other code is
            // returned unchanged.
            var ret = GetWo().CreateWo(type, classType, depId, viewId, ownerId);
            if (ret == ErrCode.True)
                DiagnosticsService.WoObjectCreated();
            return ret;
        }

        /// <inheritdoc cref="IWoWorker.Delete" />
        public ErrCode Delete()
        {
            var errCode = GetWo().DeleteWo();
            if (errCode == ErrCode.True)
                DiagnosticsService.WoObjectDeleted();

            return errCode;
        }

        /// <inheritdoc cref="IWoWorker.Delete" />
        public ErrCode Delete(ObjectId id)
        {
            var id_ = id;
            var errCode = GetWo().DeleteWoById(id_);
            if (errCode == ErrCode.True)
                DiagnosticsService.WoObjectDeleted();

            return errCode;
        }


        /// <inheritdoc cref="IWoCadManager.DeleteWo" />
        public ErrCode Delete(GlobalId id)
        {
            // A null global id returns ErrCode.Null before GetWo runs, so no native wrapper is
            // created and no lock is taken.
            if (id.IsNull)
                return ErrCode.Null;

            // If targeting fails, its code is returned before SetDb, so no RemDb step is needed.
            var workErr = WorkWith(id);
            if (workErr != ErrCode.True)
                return workErr;
            GetWo().SetDb();
            var errCode = GetWo().DeleteWo();
            // CommandEnded runs after the deletion and before RemDb, while the database is still
            // set.
            _acadEventChecker.CommandEnded();
            GetWo().RemDb();
            DiagnosticsService.WoObjectDeleted();

            return errCode;
        }


        /// <inheritdoc cref="IWoDrive.Draw" />
        public ErrCode Draw(ObjectId id) => GetWo().DrawWo(id);

        /// <inheritdoc cref="IWoWorker.GetVertexArray" />
        public Point3d[] GetVertexArray()
        {
            GetWo().GetWoRegionElement().GetVertexArray(out var pArr);
            return pArr;
        }

        /// <inheritdoc cref="IWoWorker.Open" />
        public ErrCode Open()
        {
            // SetDb comes first so that Open runs with the database set. On failure RemDb undoes
            // it, so the caller should call Close only after a True result.
            GetWo().SetDb();
            var err = GetWo().Open();
            if (err != ErrCode.True)
                GetWo().RemDb();
            return err;
        }

        /// <inheritdoc cref="IWoWorker.Open" />
        public ErrCode Open(ObjectId id)
        {
            // Unlike Open(), this overload has no SetDb step, yet Close still calls RemDb.
            var id_ = id;
            return GetWo().Open(id_);
        }

        public ErrCode Close()
        {
            // The native close result is returned, but RemDb runs whatever that result is.
            var ret = GetWo().Close();
            GetWo().RemDb();
            return ret;
        }

        [Conditional("DEBUG")]
        public void PrintOpenedObjects()
        {
            // Each tracked instance's element text is written to the debug output. The whole
            // method is dropped from builds without DEBUG.
            foreach (var opened in OpenedObjects)
            {
                string s = opened.WoTextElement.ElementText;
                Debug.WriteLine(s);
            }
        }

        /// <inheritdoc cref="IWoWorker.GetWoPosition" />
        public Point3d GetWoPosition(ref bool isPos)
        {
            // isPos reports whether the native position call returned True, but the point is
            // scaled and returned either way.
            var errCode = GetWo().GetWoDrive().GetWoPosition(out var point);
            isPos = errCode == ErrCode.True;
            // The scaling uses the paper id taken from this object's global id.
            return _cadScaleService.GetPointScaledToModel(GetPaperId(), point);
        }

        /// <inheritdoc cref="IWoWorker.LayerName" />
        public string LayerName
        {
            get
            {
                // The native error code is ignored, and the out string is returned as given.
                GetWo().GetWoDrive().GetWoLayer(out var layerName);
                return layerName;
            }
            set => GetWo().GetWoDrive().SetWoLayer(value);
        }

        /// <inheritdoc cref="IWoWorker.IsNode" />
        public bool IsNode() => GetWo().GetWoDrive().GetWo().GetWoType() == WiseObjectType.Node;

        /// <inheritdoc cref="IWoWorker.UgoId" />
        public ObjectId UgoId
        {
            get => GetWo().GetWoDrive().GetWo().GetUgoId();
            // The setter always passes true as the second argument.
            set => GetWo().GetWoDrive().GetWo().SetUgoId(value, true);
        }

        /// <inheritdoc cref="IWoWorker.VolumeIncut" />
        public bool VolumeIncut
        {
            // The native flag is an int, and only exactly 1 reads as true, so 2 or -1 read as
            // false. The setter writes only 1 or 0.
            get => GetWo().GetWoDrive().GetWo().IsVolumeIncut() == 1;
            set
            {
                int val = value ? 1 : 0;
                GetWo().GetWoDrive().GetWo().SetVolumeIncut(val);
            }
        }

        /// <inheritdoc cref="IWoWorker.Permanent3DMode" />
        public bool Permanent3DMode
        {
            get => GetWo().GetWoDrive().GetWo().GetPermanent3DMode();
            set => GetWo().GetWoDrive().GetWo().SetPermanent3DMode(value);
        }

        /// <inheritdoc cref="IWoWorker.Independence" />
        public bool Independence => GetWo().GetWoDrive().GetWo().IsIndependent() == 1;

        /// <inheritdoc cref="IWoWorker.ComplexOwner" />
        public ObjectId ComplexOwner => GetWo().GetWoDrive().GetWo().GetCompositOwner();

        /// <inheritdoc cref="IWoWorker.Visible" />
        public bool Visible
        {
            get => GetWo().GetWoDrive().IsVisible();
            set => GetWo().GetWoDrive().SetVisible(value);
        }

        /// <inheritdoc cref="IWoWorker.ScaleFactor" />
        public double ScaleFactor
        {
            get => GetWo().GetWoDrive().GetWo().GetScaleFactor();
            set => GetWo().GetWoDrive().GetWo().SetScaleFactor(value);
        }

        /// <inheritdoc cref="IWoWorker.ObjectDepositId" />
        public int ObjectDepositId
        {
            get => GetWo().GetWoDrive().GetWo().GetObjectDepositId();
            set => GetWo().GetWoDrive().GetWo().SetObjectDepositId(value);
        }

        /// <inheritdoc cref="IWoWorker.PurposeType" />
        public int PurposeType
        {
            get => GetWo().GetWoDrive().GetWo().GetWoPourposeType();
            set => GetWo().GetWoDrive().GetWo().SetWoPourposeType(value);
        }

        /// <inheritdoc cref="IWoWorker.WoType" />
        public WiseObjectType WoType
        {
            get => GetWo().GetWoDrive().GetWo().GetWoType();
            set => GetWo().GetWoDrive().GetWo().SetWoType(value);
        }

        /// <inheritdoc cref="IWoWorker.WoClass" />
        public ClassType WoClass => GetWo().GetWoDrive().GetWo().GetWoClassType();

        /// <inheritdoc cref="IWoWorker.SetDataType" />
        public void SetDataType(string type) => GetWo().GetWoDrive().SetDataType(type);

        /// <inheritdoc cref="IWoWorker.ChangeDataType" />
        public void ChangeDataType(string type) => GetWo().GetWoDrive().ChangeDataType(type);

        /// <inheritdoc cref="IWoWorker.Highlight" />
        public void Highlight(int r, int g, int b)
        {
            // In the default unchecked context each channel is cast to byte by keeping its low 8
            // bits, so r = 300 becomes 44 and r = -1 becomes 255. Alpha is fixed at 255.
            var color = CwColor.ConvertByteToInt(255, (byte) r, (byte) g, (byte) b);
            GetWo().GetWoDrive().GetWo().HighlightObject(color);
        }

        /// <inheritdoc cref="IWoWorker.UnhighlightObject" />
        public void UnhighlightObject() => GetWo().GetWoDrive().GetWo().UnhighlightObject();

        /// <inheritdoc cref="IWoWorker.Marker" />
        public int Marker
        {
            // Marker and Links go through the node sub-interface rather than the drive.
            get => GetWo().GetWoNode().GetMarker();
            set => GetWo().GetWoNode().SetMarker(value);
        }

        /// <inheritdoc cref="IWoWorker.Links" />
        public Link[] Links
        {
            get
            {
                GetWo().GetWoNode().GetAllLinks(out var pLinks);
                return pLinks;
            }
        }

        /// <inheritdoc cref="IWoWorker.GetPaperId" />
        public int GetPaperId() => GetWo().WrapGetObjId().paperId;

        #endregion

        /// <inheritdoc cref="IWoWorker.SendMoveEvent" />
        public void SendMoveEvent() => GetWo().GetWoDrive().SendMoveEvent();

        /// <summary>
        /// The z-order calls pass straight through to the drive of the current native wrapper.
        /// </summary>
        public void SendToBottomZOrder() => GetWo().GetWoDrive().SendToBottomZOrder();

        public void SendToTopZOrder() => GetWo().GetWoDrive().SendToTopZOrder();


        #region IWoCadBaseManager Members

        /// <inheritdoc cref="IWoCadBaseManager.WoElement" />
        public IWoCadElement WoElement
        {
            get
            {
                // Each read builds a new adapter around the sub-interface of the current native
                // wrapper, passing this instance and the scale service. The other adapter
                // properties below follow the same pattern.
                IWoElement woElement = GetWo().GetWoElement();
                return new WoCadElement(this, _cadScaleService, woElement);
            }
        }

        /// <inheritdoc cref="IWoDrive.WoConnector" />
        public IWoCadConnector WoConnector
        {
            get
            {
                IWoConnector woConnector = GetWo().GetWoConnector();
                return new WoCadConnector(this, _cadScaleService, woConnector);
            }
        }

        /// <inheritdoc cref="IWoDrive.WoCadDraw" />
        public IWoCadDrawContext WoCadDraw
        {
            get
            {
                IWoDrive woDrive = GetWo().GetWoDrive();
                return new WoCadDrawContext(this, _cadScaleService, woDrive);
            }
        }

        /// <inheritdoc cref="IWoDrive.WoContour" />
        public IWoCadContour WoContour
        {
            get
            {
                IWoContour woContour = GetWo().GetWoContour();
                return new WoCadContour(this, _cadScaleService, woContour);
            }
        }

        /// <inheritdoc cref="IWoWorker.WoTextNote" />
        public IWoCadTextNote WoTextNote
        {
            get
            {
                // A text note adapter needs two native sub-interfaces, the note and its attribute,
                // and both come from the same native wrapper.
                var woNote = GetWo().GetWoTextNote();
                var woAttribute = GetWo().GetWoAttribute();
                return new WoCadTextNote(_cadScaleService, this, woNote, woAttribute);
            }
        }

        /// <inheritdoc cref="IWoWorker.WoLinks" />
        public IWoCadConnection WoLinks
        {
            get
            {
                IWoConnection link = GetWo().GetWoLinks();
                return new WoCadLinks(this, _cadScaleService, link);
            }
        }

        /// <inheritdoc cref="IWoDrive.WoComplex" />
        public IWoCadComplex WoComplex
        {
            get
            {
                IWoComplex complex = GetWo().GetWoComplex();
                return new WoCadComplex(this, _cadScaleService, complex);
            }
        }

        /// <inheritdoc cref="IWoWorker.WoTextElement" />
        public IWoCadTextElement WoTextElement
        {
            get
            {
                // Unlike the other adapters, this one receives only the native sub-interface, not
                // this instance or the scale service.
                var woTextElement = GetWo().GetWoTextElement();
                return new WoCadTextElement(woTextElement);
            }
        }

        /// <inheritdoc cref="IWoWorker.WoDotField" />
        public IWoCadDotField WoDotField
        {
            get
            {
                IWoDotField woDotField = GetWo().GetWoDotField();
                return new WoCadDotField(this, _cadScaleService, woDotField);
            }
        }

        /// <inheritdoc cref="IWoWorker.WoBlockElement" />
        public IWoCadBlockElement WoBlockElement
        {
            get
            {
                // The block object is wrapped with this instance and the scale service, like the
                // other adapters.
                IWoBlockObject woDotField = GetWo().GetWoBlockObject();
                return new WoCadBlockElement(this, _cadScaleService, woDotField);
            }
        }

        #endregion
    }
}
