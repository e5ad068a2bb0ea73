/*
 * Holds small visibility filters named by DynamicPropertyFilter attributes, as ElWireMark does for
 * MarkNameMain and Voltage. Each filter keeps the object passed to its constructor, rejecting null
 * through Guard, and computes Visible on every read, so visibility follows later changes to the
 * category or to IsAutoSpecDescription. Two filters read IElWire.IsAutoSpecDescription and form a
 * complementary pair; the rest compare IWireCategoryProvider.WireCategory with PAIR, POWER or
 * OPTIC.
 */
using Prisarix.Kit.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWires.PropertyVisible
{
    public class PropertyVisible
    {
        #region Вспомогательные классы
        public sealed class ElWireHasNotAutoSpecDescription : IFilterPropertyProvider
        {
            /// <summary>
            /// Kept by reference rather than as a snapshot of the flag, so Visible reflects the
            /// wire's state at each read.
            /// </summary>
            private readonly IElWire _wire;
            public ElWireHasNotAutoSpecDescription(IElWire wire)
            {
                Guard.ThrowIf.Argument.IsNull(wire, nameof(wire));
                _wire = wire;
            }
            public bool Visible
            {
                get
                {
                    return !_wire.IsAutoSpecDescription;
                }
            }
        }

        /// <summary>
        /// Exact inverse of ElWireHasNotAutoSpecDescription; attaching each to one of two
        /// properties shows exactly one of them at a time.
        /// </summary>
        public sealed class ElWireHasAutoSpecDescription : IFilterPropertyProvider
        {
            private readonly IElWire _wire;
            public ElWireHasAutoSpecDescription(IElWire wire)
            {
                Guard.ThrowIf.Argument.IsNull(wire, nameof(wire));
                _wire = wire;
            }
            public bool Visible
            {
                get
                {
                    return _wire.IsAutoSpecDescription;
                }
            }
        }

        /// <summary>
        /// Shows a property for POWER, CONTROL and OPTIC wires, hiding it only for PAIR.
        /// </summary>
        public sealed class IsWireCategoryNotPair : IFilterPropertyProvider
        {
            private readonly IWireCategoryProvider _wire;
            public IsWireCategoryNotPair(IWireCategoryProvider wire)
            {
                Guard.ThrowIf.Argument.IsNull(wire, nameof(wire));
                _wire = wire;
            }
            public bool Visible
            {
                get
                {
                    return _wire.WireCategory != DbWireCategory.PAIR;
                }
            }
        }

        public sealed class IsWireCategoryPower : IFilterPropertyProvider
        {
            private readonly IWireCategoryProvider _wire;
            public IsWireCategoryPower(IWireCategoryProvider wire)
            {
                Guard.ThrowIf.Argument.IsNull(wire, nameof(wire));
                _wire = wire;
            }
            public bool Visible
            {
                get
                {
                    return _wire.WireCategory == DbWireCategory.POWER;
                }
            }
        }

        public sealed class IsWireCategoryPair : IFilterPropertyProvider
        {
            private readonly IWireCategoryProvider _wire;
            public IsWireCategoryPair(IWireCategoryProvider wire)
            {
                Guard.ThrowIf.Argument.IsNull(wire, nameof(wire));
                _wire = wire;
            }
            public bool Visible
            {
                get
                {
                    return _wire.WireCategory == DbWireCategory.PAIR;
                }
            }
        }

        /// <summary>
        /// Used on ElWireMark.Voltage, so optic marks hide the voltage while power, control and
        /// pair marks show it.
        /// </summary>
        public sealed class IsWireCategoryNotOptic : IFilterPropertyProvider
        {
            private readonly IWireCategoryProvider _wire;
            public IsWireCategoryNotOptic(IWireCategoryProvider wire)
            {
                Guard.ThrowIf.Argument.IsNull(wire, nameof(wire));
                _wire = wire;
            }
            public bool Visible
            {
                get
                {
                    return _wire.WireCategory != DbWireCategory.OPTIC;
                }
            }
        }
        #endregion Вспомогательные классы
    }
}
