/*
 * Holds nested visibility providers for property-grid filters. Each provider takes its item in the
 * constructor, rejects null, and computes Visible from that item's current state. The shelf
 * provider shows a property only while IsUse is set. The fire-proof provider shows a property
 * unless the mount system's mode is NoFireProof.
 */
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbMountSystem.PropertyVisible
{
    public class PropertyVisible
    {
        public sealed class IsDbGcMsShelfInUse : IFilterPropertyProvider
        {
            #region Переменные

            private readonly IDbGcMsShelf _shelf;

            #endregion

            #region Init

            public IsDbGcMsShelfInUse(IDbGcMsShelf shelf)
            {
                Guard.ThrowIf.Argument.IsNull(shelf, nameof(shelf));

                _shelf = shelf;
            }

            #endregion

            #region IFilterPropertyProvider Members

            /// <summary>
            /// Read on each query, so toggling IsUse changes visibility without rebuilding the
            /// provider.
            /// </summary>
            public bool Visible => _shelf.IsUse;

            #endregion
        }

        public sealed class IsFireProofCableSystem : IFilterPropertyProvider
        {
            #region Переменные

            private readonly DbCcMountFireProofMountSystem _mountSystem;

            #endregion

            #region Init

            public IsFireProofCableSystem(DbCcMountFireProofMountSystem mountSystem)
            {
                Guard.ThrowIf.Argument.IsNull(mountSystem, nameof(mountSystem));

                _mountSystem = mountSystem;
            }

            #endregion

            #region IFilterPropertyProvider Members

            /// <summary>
            /// Any mode other than NoFireProof makes the filtered properties visible.
            /// </summary>
            public bool Visible => _mountSystem.FireProofCableMode != DbWires.FireProofLines.FireProofCableMode.NoFireProof;

            #endregion
        }
    }
}
