/*
 * Decides whether port properties are shown. Each nested provider wraps one IScsGroupPort and
 * computes Visible from it on every read, so the answer follows the port's current state. Two
 * providers test the trunk connection type. The other two test whether the owner node of the port,
 * or of its master, is an ScsBaseCross.
 */
using Prisarix.Kit.Reflection;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.SCS.Ports.PropertyVisible
{
    public class PropertyVisible
    {
        public sealed class ConnTypeIsCrossConn : IFilterPropertyProvider
        {
            private readonly IScsGroupPort _port;

            public ConnTypeIsCrossConn(IScsGroupPort port)
            {
                // The port is checked for null here, so Visible can read it without a check.
                Guard.ThrowIf.Argument.IsNull(port, nameof(port));
                _port = port;
            }

            /// <summary>
            /// Exact match on a single value, so any other connection type hides the property.
            /// </summary>
            public bool Visible => _port.ConnType == ScsTrunkConnType.CROSS_CONN;
        }

        public sealed class ConnTypeIsPanelConn : IFilterPropertyProvider
        {
            private readonly IScsGroupPort _port;

            public ConnTypeIsPanelConn(IScsGroupPort port)
            {
                Guard.ThrowIf.Argument.IsNull(port, nameof(port));
                _port = port;
            }

            public bool Visible => _port.ConnType == ScsTrunkConnType.PANEL_CONN;
        }

        public sealed class MainAcadNodeOwnerIsScsBaseCross : IFilterPropertyProvider
        {
            private readonly IScsGroupPort _port;

            public MainAcadNodeOwnerIsScsBaseCross(IScsGroupPort port)
            {
                Guard.ThrowIf.Argument.IsNull(port, nameof(port));
                _port = port;
            }

            /// <summary>
            /// Any owner that is null or not an ScsBaseCross gives false.
            /// </summary>
            public bool Visible => _port.MainAcadNodeOwner is ScsBaseCross;
        }


        public sealed class MasterMainAcadNodeOwnerIsScsBaseCross : IFilterPropertyProvider
        {
            private readonly IScsGroupPort _port;

            public MasterMainAcadNodeOwnerIsScsBaseCross(IScsGroupPort port)
            {
                Guard.ThrowIf.Argument.IsNull(port, nameof(port));
                _port = port;
            }

            /// <summary>
            /// A port without a master gives null through the null-conditional, and the pattern
            /// test on null is false, so the property is hidden.
            /// </summary>
            public bool Visible => _port.Master?.MainAcadNodeOwner is ScsBaseCross;
        }
    }
}
