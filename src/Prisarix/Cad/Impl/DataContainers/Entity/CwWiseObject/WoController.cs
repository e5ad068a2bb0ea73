/*
 * Wraps an entity's data container, connection controller and structured data, and exposes the
 * container's settings as properties that check the entity's open mode. The setting getters call
 * AssertRead before reading. The setters compare with the stored value first and call AssertWrite
 * and store only when the value changes, so assigning the current value never needs write access.
 * Highlighting and unhighlighting always assert write access. A GCHandle can be attached so the
 * controller can be passed around as a native pointer.
 */
using Prisarix.Acad;
using Prisarix.Cad.DataContainers;
using Prisarix.Extensions;
using Prisarix.Utils;
using System.Runtime.InteropServices;

#pragma warning disable 1591
namespace Prisarix.Cad.Impl.DataContainers.Entity.CwWiseObject
{
    public sealed class WoController : IWoController
    {
        public WoController(ICadCliEntity cadObject, ICadWoDataContainer woData, IWoConnectionController connectionController, IDsData dsData)
        {
            CadObject = cadObject;
            ConnectionController = connectionController;
            WoData = woData;
            DsData = dsData;
        }


        /// <summary>
        /// GCHandle.ToIntPtr throws InvalidOperationException on an unallocated handle, so GcHandle
        /// must be set before this is read.
        /// </summary>
        public nint ToIntPtr => GCHandle.ToIntPtr(GcHandle);
        public GCHandle GcHandle { get; set; }

        /// <summary>
        /// Copies the connections and the data container from the other controller. Structured data
        /// is copied only when the source's data is initialized; otherwise this controller's
        /// structured data is left untouched.
        /// </summary>
        public void CopyFrom(IWoController woController)
        {
            ConnectionController.CopyFrom(woController.ConnectionController);
            WoData.CopyFrom(woController.WoData);
            if(woController.DsData.IsInitialized)
                DsData.CopyStruct(woController.DsData, false);
        }

        /// <summary>
        /// Casts the entity to ICadCliObject, so an entity that does not implement it throws
        /// InvalidCastException here.
        /// </summary>
        private void AssertRead()
        {
            ((ICadCliObject)CadObject).AssertRead();
        }

        private void AssertWrite()
        {
            ((ICadCliObject)CadObject).AssertWrite();
        }

        public ObjectId CompositOwner
        {
            get
            {
                AssertRead();
                return WoData.CompOwnerId;
            }
            set
            {
                // An unchanged value returns before AssertWrite, so reassigning the current owner
                // works on an object opened for read.
                if (WoData.CompOwnerId == value)
                    return;

                AssertWrite();
                WoData.CompOwnerId = value;
            }
        }
        public bool IsIndependentMode
        {
            get
            {
                AssertRead();
                // Without a composite owner the object always counts as independent. For example,
                // a null CompOwnerId with a stored IsIndependentMode of false still returns true.
                if (WoData.CompOwnerId.IsNull)
                    return true;
                return WoData.IsIndependentMode;
            }
            set
            {
                // The setter compares against the raw stored flag, not against the owner-aware
                // value the getter returns.
                if (WoData.IsIndependentMode == value)
                    return;

                AssertWrite();
                WoData.IsIndependentMode = value;
            }
        }

        /// <summary>
        /// Sets UgoId and, by default, OrigUgoId as well; passing false keeps the original id. If
        /// UgoId already equals the argument, nothing happens, so OrigUgoId is not brought into
        /// line even when it differs.
        /// </summary>
        public void SetUgoId(ObjectId ugoId, bool changeOrigId = true)
        {
            if (WoData.UgoId == ugoId)
                return;

            AssertWrite();
            WoData.UgoId = ugoId;
            if (changeOrigId)
                WoData.OrigUgoId = ugoId;
        }

        public ObjectId UgoId
        {
            get { AssertRead(); return WoData.UgoId; }
        }
        public ObjectId OrigUgoId
        {
            get { AssertRead(); return WoData.OrigUgoId; }
            set
            {
                if (WoData.OrigUgoId == value)
                    return;

                AssertWrite();
                WoData.OrigUgoId = value;
            }
        }

        public bool AllowOrientation
        {
            get { AssertRead(); return WoData.AllowOrient; }
            set
            {
                if (WoData.AllowOrient == value) return;

                AssertWrite();
                WoData.AllowOrient = value;
            }
        }
        public bool IsVolumeIncut
        {
            get { AssertRead(); return WoData.IsIncut; }
            set
            {
                if (WoData.IsIncut == value) return;

                AssertWrite();
                WoData.IsIncut = value;
            }
        }

        public bool Permanent3dMode
        {
            get { AssertRead(); return WoData.Permanent3dMode; }
            set
            {
                if (WoData.Permanent3dMode == value) return;

                AssertWrite();
                WoData.Permanent3dMode = value;
            }
        }

        /// <summary>
        /// Write access is asserted even when the same color is already applied.
        /// </summary>
        public void HighlightObject(CwColor color)
        {
            AssertWrite();
            WoData.HlColor = color;
            WoData.CurrentHl = true;
        }

        public void UnhighlightObject()
        {
            AssertWrite();
            WoData.CurrentHl = false;
        }

        public double ScaleFactor
        {
            get
            {
                AssertRead();
                return WoData.ScaleFactor;
            }
            set
            {
                // A value that EqualsWithEpsilon treats as equal within 1e-05 counts as unchanged
                // and is dropped without asserting write access.
                if (WoData.ScaleFactor.EqualsWithEpsilon(value, 1e-05)) return;

                AssertWrite();
                WoData.ScaleFactor = value;
            }
        }
        public double AcadUnit
        {
            get
            {
                AssertRead();
                return WoData.AcadUnit;
            }
            set
            {
                if (WoData.AcadUnit.EqualsWithEpsilon(value, 1e-05)) return;

                AssertWrite();
                WoData.AcadUnit = value;
            }
        }
        public int DepositId
        {
            get { AssertRead(); return WoData.DepId; }
            set
            {
                if (WoData.DepId == value)
                    return;

                AssertWrite();
                WoData.DepId = value;
            }
        }
        public WiseObjectType WoType
        {
            get { AssertRead(); return WoData.WoType; }
            set
            {
                if (WoData.WoType == value)
                    return;

                AssertWrite();
                WoData.WoType = value;
            }
        }
        public ClassType WoClassType
        {
            get { AssertRead(); return WoData.WoClassType; }
            set
            {
                if (WoData.WoClassType == value)
                    return;

                AssertWrite();
                WoData.WoClassType = value;
            }
        }
        public int PourposeType
        {
            get { AssertRead(); return WoData.PourposeType; }
            set
            {
                if (WoData.PourposeType == value)
                    return;

                AssertWrite();
                WoData.PourposeType = value;
            }
        }

        /// <summary>
        /// This property has no setter. The flag changes only on the data container, for example
        /// through WoDataContainer.CopyFrom.
        /// </summary>
        public bool IsSoftGripMode
        {
            get
            {
                AssertRead();
                return WoData.SoftGripMode;
            }
        }

        public ICadCliEntity CadObject { get; }

        public IWoConnectionController ConnectionController { get; }

        public ICadWoDataContainer WoData { get; }

        public IDsData DsData { get; }
    }
}
