/*
 * Property-grid visibility filters for the canal settings of vertical structure segments and canal
 * trace wrappers. Each nested class holds one object and computes Visible on every read; several
 * do so by building other filters from this file. The canal-count filter needs a database canal of
 * cable or tube type, and the restriction filters add a BY_NUMBER cable restriction. Segment
 * filters inspect the canal returned by GetSelfCanalOrCopyFromParent, and the last filter also
 * depends on the application type.
 */
using DbWireCanals = Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.Acad;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Studio.Utils;

namespace Prisarix.ObjectLib.WireCommon.Traces.Trace.PropertyVisible;

/// <summary>
/// Serves only as a container; all behaviour lives in the nested filters.
/// </summary>
public class PropertyVisible
{
    /// <summary>
    /// Visible whenever the segment yields a canal of any type, whether its own or copied from the
    /// parent.
    /// </summary>
    public sealed class IsVerticalSegmentWithSelfCanalPropertyFilter : IFilterPropertyProvider
    {
        private readonly ScsVerticalStructSegment _segment;

        public IsVerticalSegmentWithSelfCanalPropertyFilter(ScsVerticalStructSegment segment)
        {
            Guard.ThrowIf.Argument.IsNull(segment, nameof(segment));

            _segment = segment;
        }

        /// <inheritdoc />
        public bool Visible => !(_segment.GetSelfCanalOrCopyFromParent() == null);
    }

    /// <summary>
    /// Unlike the filter above, a canal marked simple hides the property; a missing canal hides it
    /// too.
    /// </summary>
    public sealed class IsNotSimpleSelfCanalPropertyFilter : IFilterPropertyProvider
    {
        private readonly ScsVerticalStructSegment _segment;

        public IsNotSimpleSelfCanalPropertyFilter(ScsVerticalStructSegment segment)
        {
            Guard.ThrowIf.Argument.IsNull(segment, nameof(segment));

            _segment = segment;
        }

        /// <inheritdoc />
        public bool Visible
        {
            get
            {
                // The canal is fetched once and reused for both the null check and the
                // IsSimpleCanal read.
                var canal = _segment.GetSelfCanalOrCopyFromParent();
                return canal != null && !canal.IsSimpleCanal;
            }
        }
    }

    /// <summary>
    /// Visible only when the wrapper has a database canal and that canal is a cable or a tube. Both
    /// sub-filters are recreated on each read, so every read reflects the wrapper's current state.
    /// </summary>
    public sealed class IsScsCanalTraceWrapperCanalCount : IFilterPropertyProvider
    {
        private readonly IScsCanalTraceWrapper _wrapper;

        public IsScsCanalTraceWrapperCanalCount(IScsCanalTraceWrapper wrapper)
        {
            Guard.ThrowIf.Argument.IsNull(wrapper, nameof(wrapper));

            _wrapper = wrapper;
        }

        /// <inheritdoc />
        public bool Visible
        {
            get
            {
                var dbCanal = new IsScsCanalTraceWrapperDbCanal(_wrapper);
                var areCableOrTube = new IsCanalTypeAreCableOrTube(_wrapper);
                return dbCanal.Visible && areCableOrTube.Visible;
            }
        }
    }

    /// <summary>
    /// Requires a cable or tube canal with cables restricted BY_NUMBER; unlike the canal-count
    /// filter, it does not check IsDbCanal.
    /// </summary>
    public sealed class IsScsCanalTraceWrapperRestrictCablesCount : IFilterPropertyProvider
    {
        private readonly IScsCanalTraceWrapper _wrapper;

        public IsScsCanalTraceWrapperRestrictCablesCount(IScsCanalTraceWrapper wrapper)
        {
            Guard.ThrowIf.Argument.IsNull(wrapper, nameof(wrapper));

            _wrapper = wrapper;
        }

        /// <inheritdoc />
        public bool Visible
        {
            get
            {
                var areCableOrTube = new IsCanalTypeAreCableOrTube(_wrapper);
                return areCableOrTube.Visible && _wrapper.RestrictCablesType == ScsRestrictionCablesInCanalEnum.BY_NUMBER;
            }
        }
    }

    public sealed class IsCanalTypeAreCableOrTube : IFilterPropertyProvider
    {
        private readonly IScsCanalTraceWrapper _wrapper;

        public IsCanalTypeAreCableOrTube(IScsCanalTraceWrapper wrapper)
        {
            Guard.ThrowIf.Argument.IsNull(wrapper, nameof(wrapper));

            _wrapper = wrapper;
        }

        /// <inheritdoc />
        public bool Visible
        {
            get
            {
                // A wrapper without a trace canal hides the property instead of failing on the
                // CanalType read.
                if (_wrapper.TraceCanal == null)
                {
                    return false;
                }

                var canalType = _wrapper.TraceCanal.CanalType;
                return canalType is DbWireCanals.ScsCanalTypeEnum.CABLE or DbWireCanals.ScsCanalTypeEnum.TUBE;
            }
        }
    }

    /// <summary>
    /// Mirrors IsDbCanal directly and serves as one of the two conditions of the canal-count
    /// filter.
    /// </summary>
    public sealed class IsScsCanalTraceWrapperDbCanal : IFilterPropertyProvider
    {
        private readonly IScsCanalTraceWrapper _wrapper;

        public IsScsCanalTraceWrapperDbCanal(IScsCanalTraceWrapper wrapper)
        {
            Guard.ThrowIf.Argument.IsNull(wrapper, nameof(wrapper));

            _wrapper = wrapper;
        }

        /// <inheritdoc />
        public bool Visible => _wrapper.IsDbCanal;
    }

    /// <summary>
    /// Segment counterpart of the wrapper restriction filter: the canal must be present, of cable
    /// or tube type, and restricted BY_NUMBER.
    /// </summary>
    public sealed class IsSelfCanalRestrictCablesByNumber : IFilterPropertyProvider
    {
        private readonly ScsVerticalStructSegment _segment;

        public IsSelfCanalRestrictCablesByNumber(ScsVerticalStructSegment segment)
        {
            Guard.ThrowIf.Argument.IsNull(segment, nameof(segment));

            _segment = segment;
        }

        /// <inheritdoc />
        public bool Visible
        {
            get
            {
                var canal = _segment.GetSelfCanalOrCopyFromParent();
                // Builds a cable-or-tube filter on the same segment, which fetches the canal a
                // second time.
                var isCanalCableOrTube = new IsSelfCanalCableOrTube(_segment).Visible;
                return canal != null && isCanalCableOrTube && canal.RestrictCablesType == ScsRestrictionCablesInCanalEnum.BY_NUMBER;
            }
        }
    }

    public sealed class IsSelfCanalCableOrTube : IFilterPropertyProvider
    {
        private readonly ScsVerticalStructSegment _segment;

        public IsSelfCanalCableOrTube(ScsVerticalStructSegment segment)
        {
            Guard.ThrowIf.Argument.IsNull(segment, nameof(segment));

            _segment = segment;
        }

        /// <inheritdoc />
        public bool Visible
        {
            get
            {
                // A missing canal leaves canalType null, which matches neither enum value, so the
                // result is false.
                var canalType = _segment.GetSelfCanalOrCopyFromParent()?.CanalType;
                return canalType is DbWireCanals.ScsCanalTypeEnum.CABLE or DbWireCanals.ScsCanalTypeEnum.TUBE;
            }
        }
    }

    /// <summary>
    /// Определяет тип приложения
    /// — ЭТМ или просмотрщик
    /// — И является ли простым каналом.
    /// </summary>
    public sealed class AppTypeIsElectricaAndIsSimpleCanal : IFilterPropertyProvider
    {
        private readonly IScsTrace _trace;
        private readonly IApplicationInformation _appInfo;

        /// <summary>
        /// Свойство видимо
        /// — если канал не простой
        /// — если это ЭТМ.
        /// </summary>
        public AppTypeIsElectricaAndIsSimpleCanal(IScsTrace trace, IApplicationInformation appInfo)
        {
            Guard.ThrowIf.Argument.IsNull(trace, nameof(trace));
            Guard.ThrowIf.Argument.IsNull(appInfo, nameof(appInfo));

            _trace = trace;
            _appInfo = appInfo;
        }

        /// <inheritdoc />
        public bool Visible
        {
            get
            {
                var canal = _trace.TraceCanal;
                // Shown only in Electrica, and only for a present canal that is not simple; every
                // other application type hides the property.
                if (_appInfo.ApplicationType == ApplicationTypeEnum.Electrica)
                {
                    return canal != null && !canal.IsSimpleCanal;
                }

                return false;
            }
        }
    }
}
