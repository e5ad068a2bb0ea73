/*
 * Groups IFilterPropertyProvider implementations that decide whether a property is shown, each
 * wrapping one heating object. Every constructor rejects a null argument through ThrowIf. Every
 * Visible getter re-reads the wrapped object on each access, so visibility follows later changes
 * to that object without rebuilding the provider. Several providers are pairs or combinations of
 * the same flag: the bypass pair, the two choke checks, and the two resistance-type checks.
 */
using Prisarix.Acad;
using Prisarix.Kit.Reflection;
using Prisarix.WS.DbObjects;
using Prisarix.Common.Guard;
using Prisarix.PipingDB.Valves;

namespace Prisarix.Heating.Nets.Radiators.PropertyVisible;

public class PropertyVisible
{
    /// <summary>
    /// Inverse of the choke's IsRightOrLeftChoke flag. ParentIsRadiatorAndChokeIsRightOrLeft is
    /// true only when the same flag is set.
    /// </summary>
    public sealed class ChokeIsNotRightOrLeft : IFilterPropertyProvider
    {
        private readonly IChoke _choke;

        public ChokeIsNotRightOrLeft(IChoke choke)
        {
            ThrowIf.Argument.IsNull(choke, "choke");
            _choke = choke;
        }

        public bool Visible => !_choke.IsRightOrLeftChoke;
    }

    public sealed class IsNotOnBypass : IFilterPropertyProvider
    {
        private readonly IHtRadiatorFixtures _fixtures;

        public IsNotOnBypass(IHtRadiatorFixtures fixtures)
        {
            ThrowIf.Argument.IsNull(fixtures, "fixtures");
            _fixtures = fixtures;
        }

        /// <summary>
        /// IsNotOnBypass and IsOnBypass read the same IsOnBypass flag, so at any moment exactly one
        /// of them reports visible for a given fixture set.
        /// </summary>
        public bool Visible => !_fixtures.IsOnBypass;
    }

    public sealed class IsOnBypass : IFilterPropertyProvider
    {
        private readonly IHtRadiatorFixtures _fixtures;

        public IsOnBypass(IHtRadiatorFixtures fixtures)
        {
            ThrowIf.Argument.IsNull(fixtures, "fixtures");
            _fixtures = fixtures;
        }

        public bool Visible => _fixtures.IsOnBypass;
    }

    public sealed class IsPresentBypass : IFilterPropertyProvider
    {
        private readonly BrineRiaPresentBypassProvider _device;

        public IsPresentBypass(BrineRiaPresentBypassProvider device)
        {
            ThrowIf.Argument.IsNull(device, "device");
            _device = device;
        }

        /// <summary>
        /// Reads the bypass flag from the concrete BrineRiaPresentBypassProvider rather than from
        /// an interface.
        /// </summary>
        public bool Visible => _device.IsPresentBypass;
    }

    public sealed class IsPresentMaevskiTap : IFilterPropertyProvider
    {
        private readonly IRadiator _radiator;

        public IsPresentMaevskiTap(IRadiator radiator)
        {
            ThrowIf.Argument.IsNull(radiator, "radiator");
            _radiator = radiator;
        }

        public bool Visible => _radiator.IsPresentMaevskiTap;
    }

    public sealed class IsSectionRadiator : IFilterPropertyProvider
    {
        private readonly IRadiator _radiator;

        public IsSectionRadiator(IRadiator radiator)
        {
            ThrowIf.Argument.IsNull(radiator, "radiator");
            _radiator = radiator;
        }

        public bool Visible => _radiator.IsSectionRadiator;
    }

    public sealed class IsThreeWayTapPreset : IFilterPropertyProvider
    {
        private readonly Bypass _bypass;

        public IsThreeWayTapPreset(Bypass bypass)
        {
            ThrowIf.Argument.IsNull(bypass, "bypass");
            _bypass = bypass;
        }

        /// <summary>
        /// Visible only for a positive TapId; a TapId of 0 or a negative value hides the property.
        /// </summary>
        public bool Visible => _bypass.TapId > 0;
    }

    public sealed class ParentIsRadiator : IFilterPropertyProvider
    {
        private readonly IAcadObject _radiatorProvider;

        public ParentIsRadiator(IAcadObject radiatorProvider)
        {
            ThrowIf.Argument.IsNull(radiatorProvider, "radiatorProvider");
            _radiatorProvider = radiatorProvider;
        }

        /// <summary>
        /// True only when the parent object implements IRadiator; a null parent fails the type test
        /// and hides the property.
        /// </summary>
        public bool Visible => _radiatorProvider.ParentObject is IRadiator;
    }

    public sealed class ParentIsRadiatorAndChokeIsRightOrLeft : IFilterPropertyProvider
    {
        private readonly IChoke _choke;

        public ParentIsRadiatorAndChokeIsRightOrLeft(IChoke choke)
        {
            ThrowIf.Argument.IsNull(choke, "choke");
            _choke = choke;
        }

        /// <summary>
        /// Both conditions must hold. If the choke is not also an IAcadObject, the as-cast yields
        /// null, the type test fails, and the property stays hidden even for a right or left choke.
        /// </summary>
        public bool Visible => _choke?.IsRightOrLeftChoke == true && (_choke as IAcadObject)?.ParentObject is IRadiator;
    }

    public sealed class ResistanceTypeIsVariable : IFilterPropertyProvider
    {
        private readonly IHtRadiatorFixtures _fixtures;

        public ResistanceTypeIsVariable(IHtRadiatorFixtures fixtures)
        {
            ThrowIf.Argument.IsNull(fixtures, "fixtures");
            _fixtures = fixtures;
        }

        /// <summary>
        /// Checks only the resistance type. The provider below also requires IsEnable.
        /// </summary>
        public bool Visible => _fixtures.ResistanceType == LocalResistanceType.Variable;
    }

    public sealed class ResistanceTypeIsVariableAndIsEnable : IFilterPropertyProvider
    {
        private readonly IHtRadiatorFixtures _fixtures;

        public ResistanceTypeIsVariableAndIsEnable(IHtRadiatorFixtures fixtures)
        {
            ThrowIf.Argument.IsNull(fixtures, "fixtures");
            _fixtures = fixtures;
        }

        /// <summary>
        /// A variable resistance type alone is not enough; IsEnable must be true as well, so a
        /// disabled fixture keeps the property hidden.
        /// </summary>
        public bool Visible =>
            _fixtures?.ResistanceType == LocalResistanceType.Variable && _fixtures.IsEnable;
    }
}
