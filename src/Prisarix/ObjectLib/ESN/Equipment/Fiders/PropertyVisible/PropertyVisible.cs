/*
 * Groups filter providers for fider and device properties. Each class keeps the object passed to
 * its constructor and, on every Visible read, tests one value of that object. The values tested
 * are the starter's database device type, the fider type, one Is…DwgProp flag of a standard fider
 * wrapper, or a user loading assignment.
 */
using JetBrains.Annotations;
using Prisarix.Electrica;
using Prisarix.Kit.Reflection;

namespace Prisarix.ObjectLib.ESN.Equipment.Fiders.PropertyVisible
{
    public class PropertyVisible
    {
        internal sealed class DbDeviceTypeIsStarter : IFilterPropertyProvider
        {
            private readonly IElStarter _starter;

            public DbDeviceTypeIsStarter(IElStarter starter)
            {
                Guard.ThrowIf.Argument.IsNull(starter, nameof(starter));
                _starter = starter;
            }

            #region IFilterPropertyProvider Members

            public bool Visible
            {
                get
                {
                    var db = _starter.Db;
                    // A missing Db hides the property instead of throwing, and only the
                    // DeviceOfControl type shows it.
                    return db != null && db.DbDeviceType == Db.ElsEnums.ElDeviceTypeEnum.DeviceOfControl;
                }
            }

            #endregion IFilterPropertyProvider Members
        }

        [UsedImplicitly]
        public sealed class FiderTypeIsOutputFider : IFilterPropertyProvider
        {
            private readonly WireCommon.CaeFider.Model.IFiderTypeProvider _fider;

            public FiderTypeIsOutputFider(WireCommon.CaeFider.Model.IFiderTypeProvider fider)
            {
                Guard.ThrowIf.Argument.IsNull(fider, nameof(fider));
                _fider = fider;
            }

            #region IFilterPropertyProvider Members

            /// <summary>
            /// The test is the same as in FiderTypeOutputFider, but this class takes an
            /// IFiderTypeProvider where that one takes an ICaeFider.
            /// </summary>
            public bool Visible => _fider.FiderType == WireCommon.Db.DbFider.FiderTypeEnum.OUTPUT_FIDER;

            #endregion IFilterPropertyProvider Members
        }

        [UsedImplicitly]
        public sealed class FiderTypeOutputFider : IFilterPropertyProvider
        {
            private readonly WireCommon.CaeFider.Model.ICaeFider _fider;

            public FiderTypeOutputFider(WireCommon.CaeFider.Model.ICaeFider fider)
            {
                Guard.ThrowIf.Argument.IsNull(fider, nameof(fider));
                _fider = fider;
            }

            #region IFilterPropertyProvider Members

            /// <summary>
            /// Shown only for OUTPUT_FIDER; every other fider type hides the property.
            /// </summary>
            public bool Visible => _fider.FiderType == WireCommon.Db.DbFider.FiderTypeEnum.OUTPUT_FIDER;

            #endregion IFilterPropertyProvider Members
        }

        internal sealed class IsFrequenceTransformerDwgProp : IFilterPropertyProvider
        {
            private readonly IElStandartFiderWrapper _wrapper;

            public IsFrequenceTransformerDwgProp(IElStandartFiderWrapper wrapper)
            {
                Guard.ThrowIf.Argument.IsNull(wrapper, nameof(wrapper));
                _wrapper = wrapper;
            }

            #region IFilterPropertyProvider Members

            /// <summary>
            /// This class and the next four each return one flag of the same wrapper unchanged, so
            /// the wrapper alone decides visibility.
            /// </summary>
            public bool Visible => _wrapper.IsFrequenceTransformerDwgProp;

            #endregion IFilterPropertyProvider Members
        }

        internal sealed class IsKnifeSwitchDwgProp : IFilterPropertyProvider
        {
            private readonly IElStandartFiderWrapper _wrapper;

            public IsKnifeSwitchDwgProp(IElStandartFiderWrapper wrapper)
            {
                Guard.ThrowIf.Argument.IsNull(wrapper, nameof(wrapper));
                _wrapper = wrapper;
            }

            #region IFilterPropertyProvider Members

            public bool Visible => _wrapper.IsKnifeSwitchDwgProp;

            #endregion IFilterPropertyProvider Members
        }

        internal sealed class IsSafeAutomatDwgProp : IFilterPropertyProvider
        {
            private readonly IElStandartFiderWrapper _wrapper;

            public IsSafeAutomatDwgProp(IElStandartFiderWrapper wrapper)
            {
                Guard.ThrowIf.Argument.IsNull(wrapper, nameof(wrapper));
                _wrapper = wrapper;
            }

            #region IFilterPropertyProvider Members

            public bool Visible => _wrapper.IsSafeAutomatDwgProp;

            #endregion IFilterPropertyProvider Members
        }

        internal sealed class IsSafeFuseDwgProp : IFilterPropertyProvider
        {
            private readonly IElStandartFiderWrapper _wrapper;

            public IsSafeFuseDwgProp(IElStandartFiderWrapper wrapper)
            {
                Guard.ThrowIf.Argument.IsNull(wrapper, nameof(wrapper));
                _wrapper = wrapper;
            }

            #region IFilterPropertyProvider Members

            public bool Visible => _wrapper.IsSafeFuseDwgProp;

            #endregion IFilterPropertyProvider Members
        }

        internal sealed class IsStarterDwgProp : IFilterPropertyProvider
        {
            private readonly IElStandartFiderWrapper _wrapper;

            public IsStarterDwgProp(IElStandartFiderWrapper wrapper)
            {
                Guard.ThrowIf.Argument.IsNull(wrapper, nameof(wrapper));
                _wrapper = wrapper;
            }

            #region IFilterPropertyProvider Members

            public bool Visible => _wrapper.IsStarterDwgProp;

            #endregion IFilterPropertyProvider Members
        }

        internal sealed class IsUzoDwgProp : IFilterPropertyProvider
        {
            private readonly IElStandartFiderWrapper _wrapper;

            public IsUzoDwgProp(IElStandartFiderWrapper wrapper)
            {
                Guard.ThrowIf.Argument.IsNull(wrapper, nameof(wrapper));
                _wrapper = wrapper;
            }

            #region IFilterPropertyProvider Members

            /// <summary>
            /// Like the classes above it, this one forwards a single wrapper flag, here
            /// IsUzoDwgProp.
            /// </summary>
            public bool Visible => _wrapper.IsUzoDwgProp;

            #endregion IFilterPropertyProvider Members
        }

        [UsedImplicitly]
        public sealed class ConsumerUserLoadingAssignmentByTechnicalEquipment : IFilterPropertyProvider
        {
            private readonly Equipment.Consumer.IUserLoadingAssignment _userLoadingAssignment;

            public ConsumerUserLoadingAssignmentByTechnicalEquipment(IElConsumer socket)
            {
                // The field is set only if the consumer is also an IElSocket. Any other consumer,
                // or null, leaves it null, and no guard rejects that.
                _userLoadingAssignment = socket as IElSocket;
            }

            public bool Visible
            {
                get
                {
                    // A consumer that is not a socket always shows the property; a socket shows it
                    // only under ByTechnicalEquipment.
                    if (_userLoadingAssignment == null)
                        return true;
                    return _userLoadingAssignment.UserLoadingAssignment == LoadingAssignment.ByTechnicalEquipment;
                }
            }
        }

        [UsedImplicitly]
        public sealed class UserLoadingAssignmentByTechnicalEquipment : IFilterPropertyProvider
        {
            private readonly Equipment.Consumer.IUserLoadingAssignment _userLoadingAssignment;
            public UserLoadingAssignmentByTechnicalEquipment(Equipment.Consumer.IUserLoadingAssignment dataWrp)
            {
                // There is no null guard, so a null dataWrp is stored and every later read of
                // Visible throws NullReferenceException.
                _userLoadingAssignment = dataWrp;
            }

            /// <summary>
            /// Unlike the consumer variant, there is no fallback to visible: the assignment must be
            /// ByTechnicalEquipment.
            /// </summary>
            public bool Visible => _userLoadingAssignment.UserLoadingAssignment == LoadingAssignment.ByTechnicalEquipment;
        }
    }
}
