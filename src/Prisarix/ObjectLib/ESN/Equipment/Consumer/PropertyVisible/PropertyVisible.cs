/*
 * Groups filter providers that decide whether a consumer property is visible. Each nested class
 * keeps the object passed to its constructor and computes Visible from that object's current state
 * on every read, so visibility follows later changes without any caching.
 */
using JetBrains.Annotations;
using Prisarix.Electrica;
using Prisarix.Kit.Reflection;

namespace Prisarix.ObjectLib.ESN.Equipment.Consumer.PropertyVisible
{
    public class PropertyVisible
    {
        [UsedImplicitly]
        public sealed class ConsumerAttachedToFider : IFilterPropertyProvider
        {
            private readonly IGetFider _fider;

            public ConsumerAttachedToFider(IGetFider fider)
            {
                Guard.ThrowIf.Argument.IsNull(fider, nameof(fider));
                _fider = fider;
            }

            #region IFilterPropertyProvider Members

            /// <summary>
            /// GetFider is called on every read, and the property shows only while a fider is
            /// returned.
            /// </summary>
            public bool Visible => _fider.GetFider() != null;

            #endregion IFilterPropertyProvider Members
        }

        [UsedImplicitly]
        public sealed class ConsumerNotAttachedToFider : IFilterPropertyProvider
        {
            private readonly IGetFider _fider;

            public ConsumerNotAttachedToFider(IGetFider fider)
            {
                Guard.ThrowIf.Argument.IsNull(fider, nameof(fider));
                _fider = fider;
            }

            #region IFilterPropertyProvider Members

            /// <summary>
            /// This is the exact negation of ConsumerAttachedToFider, so of two properties filtered
            /// by the pair, one is visible at a time.
            /// </summary>
            public bool Visible => _fider.GetFider() == null;

            #endregion IFilterPropertyProvider Members
        }

        public sealed class NotHasGxlSetterOrShowGx : IFilterPropertyProvider
        {
            private readonly IElConsumer _prop;
            private readonly IGxlSetter _setter;

            public NotHasGxlSetterOrShowGx(IElConsumer prop, IGxlSetter setter)
            {
                Guard.ThrowIf.Argument.IsNull(prop, nameof(prop));
                // Unlike prop, the setter is not guarded and may be null; a null setter makes the
                // property visible.
                _setter = setter;
                _prop = prop;
            }

            #region IFilterPropertyProvider Members

            /// <summary>
            /// Visibility depends only on the setter: the property shows when no setter was given
            /// or its ShowGx is true.
            /// </summary>
            public bool Visible => _setter == null || _setter.ShowGx;

            #endregion IFilterPropertyProvider Members
        }

        [UsedImplicitly]
        public sealed class UserLoadingAssignmentByInstalledPower : IFilterPropertyProvider
        {
            private readonly IUserLoadingAssignment _consumer;

            public UserLoadingAssignmentByInstalledPower(IUserLoadingAssignment consumer)
            {
                Guard.ThrowIf.Argument.IsNull(consumer, nameof(consumer));
                _consumer = consumer;
            }

            #region IFilterPropertyProvider Members

            /// <summary>
            /// Shown only for ByInstalledPower; every other assignment hides it.
            /// </summary>
            public bool Visible => _consumer.UserLoadingAssignment == LoadingAssignment.ByInstalledPower;

            #endregion IFilterPropertyProvider Members
        }

        public sealed class UserLoadingAssignmentByInstalledPowerAndShowGxFalse : IFilterPropertyProvider
        {
            private readonly IUserLoadingAssignment _consumer;
            private readonly IGxlSetter _setter;

            public UserLoadingAssignmentByInstalledPowerAndShowGxFalse(IUserLoadingAssignment consumer, IGxlSetter setter)
            {
                // Both arguments are required here, unlike in NotHasGxlSetterOrShowGx, where the
                // setter may be null.
                Guard.ThrowIf.Argument.IsNull(setter, nameof(setter));
                Guard.ThrowIf.Argument.IsNull(consumer, nameof(consumer));
                _consumer = consumer;
                _setter = setter;
            }

            #region IFilterPropertyProvider Members

            public bool Visible
            {
                get
                {
                    // When ShowGx is true, the property is hidden whatever the assignment is. With
                    // the ShowGxTrue class, at most one of the pair is visible, and neither is
                    // visible unless the assignment is ByInstalledPower.
                    if (_setter.ShowGx)
                        return false;
                    return _consumer.UserLoadingAssignment == LoadingAssignment.ByInstalledPower;
                }
            }

            #endregion IFilterPropertyProvider Members
        }

        public sealed class UserLoadingAssignmentByInstalledPowerAndShowGxTrue : IFilterPropertyProvider
        {
            private readonly IUserLoadingAssignment _consumer;
            private readonly IGxlSetter _setter;

            public UserLoadingAssignmentByInstalledPowerAndShowGxTrue(IUserLoadingAssignment consumer, IGxlSetter setter)
            {
                Guard.ThrowIf.Argument.IsNull(setter, nameof(setter));
                Guard.ThrowIf.Argument.IsNull(consumer, nameof(consumer));
                _consumer = consumer;
                _setter = setter;
            }

            #region IFilterPropertyProvider Members

            public bool Visible
            {
                get
                {
                    // This mirrors the ShowGxFalse class: ShowGx false hides the property,
                    // otherwise the assignment decides.
                    if (!_setter.ShowGx)
                        return false;
                    return _consumer.UserLoadingAssignment == LoadingAssignment.ByInstalledPower;
                }
            }

            #endregion IFilterPropertyProvider Members
        }
    }
}
