/*
 * Decides whether feeder-related properties are shown in the property grid. Each nested provider
 * takes an IEsnFiderProvider, or the richer IElConnGroupFiderWrapper, in its constructor and keeps
 * it in a readonly field. Visible then reads EsnFider's device flags, settings or check results on
 * every call and caches nothing. Composite providers build a new FiderWrapperIsSafeAutomat or
 * FiderWrapperIsUzo on each read and join it with &&. The second operand is therefore read only
 * when the device test passes. No provider holds state beyond its provider reference, so instances
 * can be built in any order and read any number of times.
 */
using System;
using Prisarix.Electrica.Calc;
using Prisarix.Kit.Reflection;
using Prisarix.Utils;
using Prisarix.ObjectLib.ESN;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Platform;
using Prisarix.Studio.Localization;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

#nullable disable

namespace Prisarix.Electrica.ElAppAddIn.PropertyVisible;

/// <summary>
/// Container for property-grid visibility filters; each nested provider answers Visible from the
/// feeder's current state, so it is re-read whenever the grid asks.
/// </summary>
public class PropertyVisible
{
    /// <summary>
    /// The outer instance carries no state. The nested providers are separate types and are created
    /// without an instance of this class.
    /// </summary>
    public PropertyVisible()
    {
    }

    /// <summary>
    /// Shows a property only when the feeder is marked as a frequency transformer.
    /// </summary>
    public sealed class FiderWrapperIsFrequenceTransformer :
        IFilterPropertyProvider
    {
        /// <summary>
        /// Holds the provider rather than the feeder it returns. A feeder swapped behind the
        /// provider is picked up on the next Visible read.
        /// </summary>
        private readonly IEsnFiderProvider _fiderProvider;

        public FiderWrapperIsFrequenceTransformer(IEsnFiderProvider fiderProvider)
        {
            // The guard runs at construction, so a null provider is caught when the filter is
            // built, not later when the grid first asks for visibility.
            Guard.ThrowIf.Argument.IsNull(fiderProvider, nameof(fiderProvider));
            _fiderProvider = fiderProvider;
        }

        /// <summary>
        /// EsnFider is dereferenced without a null check, so the provider must return a feeder
        /// whenever the grid evaluates this filter.
        /// </summary>
        public bool Visible => _fiderProvider.EsnFider.IsFrequenceTransformer;
    }

    /// <summary>
    /// The cast assumes every EsnFider also implements IFiderTypeProvider; a feeder that does not
    /// throws InvalidCastException here.
    /// </summary>
    public sealed class EsnFiderTypeIsOutputFider : IFilterPropertyProvider
    {
        private readonly IEsnFiderProvider _fiderProvider;

        public EsnFiderTypeIsOutputFider(IEsnFiderProvider fiderProvider)
        {
            Guard.ThrowIf.Argument.IsNull(fiderProvider, nameof(fiderProvider));
            _fiderProvider = fiderProvider;
        }

        /// <summary>
        /// Any FiderType other than OUTPUT_FIDER gives false.
        /// </summary>
        public bool Visible =>
            ((IFiderTypeProvider)_fiderProvider.EsnFider).FiderType == DbFider.FiderTypeEnum.OUTPUT_FIDER;
    }


    public sealed class FiderWrapperIsStarter : IFilterPropertyProvider
    {
        /// <summary>
        /// This field is named _wrapper but has the same IEsnFiderProvider type as the
        /// _fiderProvider fields in the other providers.
        /// </summary>
        private readonly IEsnFiderProvider _wrapper;

        public FiderWrapperIsStarter(IEsnFiderProvider wrapper)
        {
            Guard.ThrowIf.Argument.IsNull(wrapper, nameof(wrapper));
            _wrapper = wrapper;
        }

        /// <summary>
        /// Reads the starter flag directly; no other condition is combined with it.
        /// </summary>
        public bool Visible => _wrapper.EsnFider.IsStarter;
    }

    public sealed class FiderWrapperIsFuse : IFilterPropertyProvider
    {
        private readonly IEsnFiderProvider _fiderProvider;

        public FiderWrapperIsFuse(IEsnFiderProvider fiderProvider)
        {
            Guard.ThrowIf.Argument.IsNull(fiderProvider, nameof(fiderProvider));
            _fiderProvider = fiderProvider;
        }

        /// <summary>
        /// Reads IsSafeFuse, the same flag ElConnGroupFiderWrapperIsSafeFuse reads.
        /// </summary>
        public bool Visible => _fiderProvider.EsnFider.IsSafeFuse;
    }

    public sealed class FiderWrapperIsUzo : IFilterPropertyProvider
    {
        private readonly IEsnFiderProvider _wrapper;

        public FiderWrapperIsUzo(IEsnFiderProvider wrapper)
        {
            Guard.ThrowIf.Argument.IsNull(wrapper, nameof(wrapper));
            _wrapper = wrapper;
        }

        /// <summary>
        /// FiderWrapperIsUzoAndIsUzoLeakICheck reuses this test as its first operand.
        /// </summary>
        public bool Visible => _wrapper.EsnFider.IsUzo;
    }

    /// <summary>
    /// Needs the richer IElConnGroupFiderWrapper because the check result lives on the wrapper, not
    /// on EsnFider; a null check result hides the property even for a residual-current device.
    /// </summary>
    public sealed class FiderWrapperIsUzoAndIsUzoLeakICheck : IFilterPropertyProvider
    {
        /// <summary>
        /// Typed as IElConnGroupFiderWrapper because UzoLeakICheck exists only on that interface.
        /// It still passes as an IEsnFiderProvider to FiderWrapperIsUzo.
        /// </summary>
        private readonly IElConnGroupFiderWrapper _wrapper;

        public FiderWrapperIsUzoAndIsUzoLeakICheck(IElConnGroupFiderWrapper wrapper)
        {
            Guard.ThrowIf.Argument.IsNull(wrapper, nameof(wrapper));
            _wrapper = wrapper;
        }

        /// <summary>
        /// If the feeder is not a residual-current device, UzoLeakICheck is not read at all. If it
        /// is one and the check is null, the result is false.
        /// </summary>
        public bool Visible => new FiderWrapperIsUzo(_wrapper).Visible && _wrapper.UzoLeakICheck != null;
    }

    public sealed class FiderWrapperIsUzdp : IFilterPropertyProvider
    {
        private readonly IEsnFiderProvider _wrapper;

        public FiderWrapperIsUzdp(IEsnFiderProvider wrapper)
        {
            Guard.ThrowIf.Argument.IsNull(wrapper, nameof(wrapper));
            _wrapper = wrapper;
        }

        /// <summary>
        /// Reads IsUzdp, a flag separate from IsUzo, so the two filters can disagree for the same
        /// feeder.
        /// </summary>
        public bool Visible => _wrapper.EsnFider.IsUzdp;
    }


    /// <summary>
    /// Reads SafeAutomat.Db only after the automat test passes, because &amp;&amp; short-circuits;
    /// without that order a feeder with no automat would dereference a null SafeAutomat.
    /// </summary>
    public sealed class SafeAutomatDbIsHeatR : IFilterPropertyProvider
    {
        private readonly IEsnFiderProvider _fiderProvider;

        public SafeAutomatDbIsHeatR(IEsnFiderProvider fiderProvider)
        {
            Guard.ThrowIf.Argument.IsNull(fiderProvider, nameof(fiderProvider));
            _fiderProvider = fiderProvider;
        }

        public bool Visible =>
            (new FiderWrapperIsSafeAutomat(_fiderProvider)).Visible && _fiderProvider.EsnFider.SafeAutomat.Db.IsHeatR;
    }

    public sealed class FiderWrapperIsSafeAutomat : IFilterPropertyProvider
    {
        private readonly IEsnFiderProvider _wrapper;

        public FiderWrapperIsSafeAutomat(IEsnFiderProvider wrapper)
        {
            Guard.ThrowIf.Argument.IsNull(wrapper, nameof(wrapper));
            _wrapper = wrapper;
        }

        /// <summary>
        /// The automat gate used by every composite automat provider in this class. Each of them
        /// builds a fresh instance per read, so they all see the same current flag.
        /// </summary>
        public bool Visible => _wrapper.EsnFider.IsSafeAutomat;
    }

    /// <summary>
    /// The following "AndIs...Check" providers share one rule: the feeder must be an automat and
    /// the named check result must be non-null.
    /// </summary>
    public sealed class FiderWrapperIsSafeAutomatAndIsAutCurrentCheck : IFilterPropertyProvider
    {
        private readonly IElConnGroupFiderWrapper _wrapper;

        public FiderWrapperIsSafeAutomatAndIsAutCurrentCheck(IElConnGroupFiderWrapper wrapper)
        {
            Guard.ThrowIf.Argument.IsNull(wrapper, nameof(wrapper));
            _wrapper = wrapper;
        }

        /// <summary>
        /// Example: an automat with AutCurrentCheck null gives true &amp;&amp; false, so the
        /// property is hidden. A non-automat is hidden without reading the check.
        /// </summary>
        public bool Visible => new FiderWrapperIsSafeAutomat(_wrapper).Visible && _wrapper.AutCurrentCheck != null;
    }

    public sealed class FiderWrapperIsSafeAutomatAndIsAutMinKzCheck : IFilterPropertyProvider
    {
        private readonly IElConnGroupFiderWrapper _wrapper;

        public FiderWrapperIsSafeAutomatAndIsAutMinKzCheck(IElConnGroupFiderWrapper wrapper)
        {
            Guard.ThrowIf.Argument.IsNull(wrapper, nameof(wrapper));
            _wrapper = wrapper;
        }

        /// <summary>
        /// Same shape as the current-check filter, using the minimum short-circuit check result.
        /// </summary>
        public bool Visible => new FiderWrapperIsSafeAutomat(_wrapper).Visible && _wrapper.AutMinKzCheck != null;
    }

    public sealed class FiderWrapperIsSafeAutomatAndIsAutLeakICheck : IFilterPropertyProvider
    {
        private readonly IElConnGroupFiderWrapper _wrapper;

        public FiderWrapperIsSafeAutomatAndIsAutLeakICheck(IElConnGroupFiderWrapper wrapper)
        {
            Guard.ThrowIf.Argument.IsNull(wrapper, nameof(wrapper));
            _wrapper = wrapper;
        }

        /// <summary>
        /// Reads AutLeakICheck, the automat's leak check, not the UZO one tested by
        /// FiderWrapperIsUzoAndIsUzoLeakICheck.
        /// </summary>
        public bool Visible => new FiderWrapperIsSafeAutomat(_wrapper).Visible && _wrapper.AutLeakICheck != null;
    }

    public sealed class FiderWrapperIsSafeAutomatAndIsAutMaxKzCheck : IFilterPropertyProvider
    {
        private readonly IElConnGroupFiderWrapper _wrapper;

        public FiderWrapperIsSafeAutomatAndIsAutMaxKzCheck(IElConnGroupFiderWrapper wrapper)
        {
            Guard.ThrowIf.Argument.IsNull(wrapper, nameof(wrapper));
            _wrapper = wrapper;
        }

        /// <summary>
        /// Uses the maximum short-circuit check result. The minimum and maximum filters are
        /// independent, so either may show alone.
        /// </summary>
        public bool Visible => new FiderWrapperIsSafeAutomat(_wrapper).Visible && _wrapper.AutMaxKzCheck != null;
    }

    public sealed class FiderWrapperIsSafeFiderWrapperIsAutomatAndIsAutStartCurrentCheck : IFilterPropertyProvider
    {
        private readonly IElConnGroupFiderWrapper _wrapper;

        public FiderWrapperIsSafeFiderWrapperIsAutomatAndIsAutStartCurrentCheck(IElConnGroupFiderWrapper wrapper)
        {
            Guard.ThrowIf.Argument.IsNull(wrapper, nameof(wrapper));
            _wrapper = wrapper;
        }

        /// <summary>
        /// Despite its longer name, it applies the same automat gate followed by a null test on
        /// AutStartCurrentCheck.
        /// </summary>
        public bool Visible => new FiderWrapperIsSafeAutomat(_wrapper).Visible && _wrapper.AutStartCurrentCheck != null;
    }

    public sealed class FiderWrapperIsSafeAutomatAndIsAutDynResCheck : IFilterPropertyProvider
    {
        private readonly IElConnGroupFiderWrapper _wrapper;

        public FiderWrapperIsSafeAutomatAndIsAutDynResCheck(IElConnGroupFiderWrapper wrapper)
        {
            Guard.ThrowIf.Argument.IsNull(wrapper, nameof(wrapper));
            _wrapper = wrapper;
        }

        /// <summary>
        /// Hidden when the dynamic-resistance check result is null, even for an automat.
        /// </summary>
        public bool Visible => new FiderWrapperIsSafeAutomat(_wrapper).Visible && _wrapper.AutDynResCheck != null;
    }

    public sealed class FiderWrapperIsKnifeSwitch : IFilterPropertyProvider
    {
        private readonly IEsnFiderProvider _wrapper;

        public FiderWrapperIsKnifeSwitch(IEsnFiderProvider wrapper)
        {
            Guard.ThrowIf.Argument.IsNull(wrapper, nameof(wrapper));
            _wrapper = wrapper;
        }

        /// <summary>
        /// Same test as ElConnGroupFiderWrapperIsKnifeSwitch, taking the narrower
        /// IEsnFiderProvider.
        /// </summary>
        public bool Visible => _wrapper.EsnFider.IsKnifeSwitch;
    }

    /// <summary>
    /// Visible only for an automat whose current release scale is chosen by multiplicity.
    /// </summary>
    public sealed class HasCurrentReleaseScaleIsByMultiplicity : IFilterPropertyProvider
    {
        private readonly IEsnFiderProvider _fiderProvider;

        public HasCurrentReleaseScaleIsByMultiplicity(IEsnFiderProvider fiderProvider)
        {
            Guard.ThrowIf.Argument.IsNull(fiderProvider, nameof(fiderProvider));
            _fiderProvider = fiderProvider;
        }

        /// <summary>
        /// HasCurrentReleaseScale is read only after the automat test passes. For a non-automat its
        /// value does not matter.
        /// </summary>
        public bool Visible =>
            (new FiderWrapperIsSafeAutomat(_fiderProvider)).Visible &&
            _fiderProvider.EsnFider.HasCurrentReleaseScale == ElCurrentChoiseEnum.BY_MULTIPLICITY;
    }


    /// <summary>
    /// Every ElFiderFillingEnum value must be listed; a new filling value not added here makes
    /// Visible throw ArgumentOutOfRangeException when the grid evaluates it.
    /// </summary>
    public sealed class IsCableInstCurrentCheck : IFilterPropertyProvider
    {
        private readonly IEsnFiderProvider _fiderProvider;

        public IsCableInstCurrentCheck(IEsnFiderProvider fiderProvider)
        {
            Guard.ThrowIf.Argument.IsNull(fiderProvider, nameof(fiderProvider));
            _fiderProvider = fiderProvider;
        }

        /// <summary>
        /// Breaker-like fillings show the property only for output feeders whose automat has a
        /// thermal release; the null-conditional chain turns a missing automat or Db into false.
        /// </summary>
        public bool Visible =>
            _fiderProvider.EsnFider.FiderFilling switch
            {
                ElFiderFillingEnum.ReleaseBreaker or
                    ElFiderFillingEnum.AUTOMAT or
                    ElFiderFillingEnum.Contactor or
                    ElFiderFillingEnum.OverloadBreaker or
                    ElFiderFillingEnum.AlphaOverloadBreaker or
                    ElFiderFillingEnum.Push or
                    ElFiderFillingEnum.AlphaPush => (_fiderProvider.EsnFider?.SafeAutomat?.Db?.IsHeatR ?? false) &&
                                                    ((IFiderTypeProvider)_fiderProvider.EsnFider).FiderType ==
                                                    DbFider.FiderTypeEnum.OUTPUT_FIDER,
                ElFiderFillingEnum.KNIFE => false,
                ElFiderFillingEnum.HighVoltageBreaker => false,
                ElFiderFillingEnum.VacuumBreaker => false,
                ElFiderFillingEnum.GasBreaker => false,
                ElFiderFillingEnum.SF6Breaker => false,
                ElFiderFillingEnum.IndoorSwitchGear => false,
                ElFiderFillingEnum.ShellTransformer => false,
                _ => throw new ArgumentOutOfRangeException(),
            };
    }

    /// <summary>
    /// Exactly one of this filter and HasCurrentReleaseScaleIsByMultiplicity can be true for a
    /// given ElCurrentChoiseEnum value.
    /// </summary>
    public sealed class IsAutReleaseCurrent : IFilterPropertyProvider
    {
        private readonly IEsnFiderProvider _wrapper;

        public IsAutReleaseCurrent(IEsnFiderProvider wrapper)
        {
            Guard.ThrowIf.Argument.IsNull(wrapper, nameof(wrapper));
            _wrapper = wrapper;
        }

        /// <summary>
        /// Complements HasCurrentReleaseScaleIsByMultiplicity: this one is for automats whose
        /// release is chosen by scale.
        /// </summary>
        public bool Visible =>
            (new FiderWrapperIsSafeAutomat(_wrapper)).Visible &&
            _wrapper.EsnFider.HasCurrentReleaseScale == ElCurrentChoiseEnum.byReleaseScale;
    }

    public sealed class IsAutInstUzoCurrent : IFilterPropertyProvider
    {
        private readonly IEsnFiderProvider _fiderProvider;

        public IsAutInstUzoCurrent(IEsnFiderProvider fiderProvider)
        {
            Guard.ThrowIf.Argument.IsNull(fiderProvider, nameof(fiderProvider));
            // Shares the automat gate with the other automat filters; the HasUzo flag comes from
            // the automat's Db record.
            _fiderProvider = fiderProvider;
        }

        /// <summary>
        /// Unlike the IsCableInstCurrentCheck branch, Db is read without null checks, so an automat
        /// with no Db record throws here.
        /// </summary>
        public bool Visible =>
            (new FiderWrapperIsSafeAutomat(_fiderProvider)).Visible &&
            _fiderProvider.EsnFider.SafeAutomat.Db.HasUzo;
    }


    /// <summary>
    /// Example: an automat with BY_MULTIPLICITY and IsReleaseBreaker true is shown. The same
    /// automat with byReleaseScale is hidden because the second test fails. A non-automat is hidden
    /// by the first test.
    /// </summary>
    public sealed class IsAutUnlinkCurrent : IFilterPropertyProvider
    {
        private readonly IEsnFiderProvider _fiderProvider;

        public IsAutUnlinkCurrent(IEsnFiderProvider fiderProvider)
        {
            Guard.ThrowIf.Argument.IsNull(fiderProvider, nameof(fiderProvider));
            _fiderProvider = fiderProvider;
        }

        /// <summary>
        /// Shown for automats not set by release scale that also count as release breakers.
        /// </summary>
        public bool Visible =>
            (new FiderWrapperIsSafeAutomat(_fiderProvider)).Visible &&
            _fiderProvider.EsnFider.HasCurrentReleaseScale != ElCurrentChoiseEnum.byReleaseScale &&
            _fiderProvider.EsnFider.IsReleaseBreaker;
    }

    /// <summary>
    /// Same test as FiderWrapperIsFuse, kept for callers that only hold an
    /// IElConnGroupFiderWrapper.
    /// </summary>
    public sealed class ElConnGroupFiderWrapperIsSafeFuse : IFilterPropertyProvider
    {
        /// <summary>
        /// Typed as IElConnGroupFiderWrapper only; it reads nothing beyond EsnFider.
        /// </summary>
        private readonly IElConnGroupFiderWrapper _wrapper;

        public ElConnGroupFiderWrapperIsSafeFuse(IElConnGroupFiderWrapper wrapper)
        {
            Guard.ThrowIf.Argument.IsNull(wrapper, nameof(wrapper));
            _wrapper = wrapper;
        }

        /// <summary>
        /// Reads the same IsSafeFuse flag as FiderWrapperIsFuse, so the two always agree for the
        /// same feeder.
        /// </summary>
        public bool Visible => _wrapper.EsnFider.IsSafeFuse;
    }

    public sealed class ElConnGroupFiderWrapperIsKnifeSwitch : IFilterPropertyProvider
    {
        private readonly IElConnGroupFiderWrapper _wrapper;

        public ElConnGroupFiderWrapperIsKnifeSwitch(IElConnGroupFiderWrapper wrapper)
        {
            Guard.ThrowIf.Argument.IsNull(wrapper, nameof(wrapper));
            _wrapper = wrapper;
        }

        /// <summary>
        /// Gives the same result as FiderWrapperIsKnifeSwitch for the same feeder.
        /// </summary>
        public bool Visible => _wrapper.EsnFider.IsKnifeSwitch;
    }
}
