/*
 * A plain property bag for an entity's persisted settings. A fresh object allows orientation, has
 * scale and unit of 1.0, an invalid type and unknown class, and a deposit id of -1, with incut and
 * independent mode switched on.
 */
using Prisarix.Acad;
using Prisarix.Cad.DataContainers;
using Prisarix.Utils;
using System.Runtime.InteropServices;

#pragma warning disable 1591
namespace Prisarix.Cad.Impl.DataContainers.Entity.CwWiseObject
{
    public sealed class WoDataContainer : ICadWoDataContainer
    {
        public void CopyFrom(ICadWoDataContainer copyFrom)
        {
            // The target keeps its own ContVersion, CompOwnerId and GcHandle; every other property
            // is taken from copyFrom.
            ContVersion = this.ContVersion;
            UgoId = copyFrom.UgoId;
            OrigUgoId = copyFrom.OrigUgoId;
            CurrentHl = copyFrom.CurrentHl;
            HlColor = copyFrom.HlColor;
            AllowOrient = copyFrom.AllowOrient;
            ScaleFactor = copyFrom.ScaleFactor;
            AcadUnit = copyFrom.AcadUnit;
            WoType = copyFrom.WoType;
            WoClassType = copyFrom.WoClassType;
            PourposeType = copyFrom.PourposeType;
            DepId = copyFrom.DepId;
            IsIncut = copyFrom.IsIncut;
            IsIndependentMode = copyFrom.IsIndependentMode;
            Permanent3dMode = copyFrom.Permanent3dMode;
            SoftGripMode = copyFrom.SoftGripMode;
            IsCpModified = copyFrom.IsCpModified;
        }

        /// <summary>
        /// The format version the data was read with. It is set by WoDataContainerSerializer.DataIn
        /// and decides which fields are read.
        /// </summary>
        public int ContVersion { get; set; }
        public ObjectId UgoId { get; set; }

        public ObjectId OrigUgoId { get; set; }
        public bool AllowOrient { get; set; } = true;
        public bool CurrentHl { get; set; }
        public CwColor HlColor { get; set; }
        public ObjectId CompOwnerId { get; set; }

        public double ScaleFactor { get; set; } = 1.0;
        public double AcadUnit { get; set; } = 1.0;

        public WiseObjectType WoType { get; set; } = WiseObjectType.Invalid;
        public ClassType WoClassType { get; set; } = ClassType.Unknown;
        public int PourposeType { get; set; }

        public int DepId { get; set; } = -1;

        public bool IsIncut { get; set; } = true;

        public bool IsIndependentMode { get; set; } = true;
        public bool SoftGripMode { get; set; }

        public bool IsCpModified { get; set; }
        public bool Permanent3dMode { get; set; }

        /// <summary>
        /// Throws InvalidOperationException unless GcHandle holds an allocated handle.
        /// </summary>
        public nint ToIntPtr => GCHandle.ToIntPtr(GcHandle);
        public GCHandle GcHandle { get; set; }
    }
}
