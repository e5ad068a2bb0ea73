using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Model;
using Prisarix.ObjectLib.ESN.Db.Model.FiderGadgets;

using Prisarix.ObjectLib.ESN.Db.LightingsFromIes;
using Prisarix.Common.Guard;
// ReSharper disable CheckNamespace

namespace Prisarix.ObjectLib.ESN.Db.PropertyVisible;

/// <summary>
/// Each nested class wraps one design object, taken in the constructor, and exposes Visible. The
/// editor reads Visible to decide whether a property is shown. Visible is recomputed on every read
/// and never cached, so it follows the object's current state. A null object is rejected at
/// construction, so Visible never sees a null field.
/// </summary>
public static class PropertyVisible
{
    /// <summary>
    /// Свойство отображается для Автомата/Охранной линии, только если у него есть УЗО
    /// </summary>
    public sealed class AutomatIsUzoGuard : IFilterPropertyProvider
    {
        private readonly IElAutomatVisibilityProvider _automat;

        public AutomatIsUzoGuard(IElAutomatVisibilityProvider automat)
        {
            Guard.ThrowIf.Argument.IsNull(automat, nameof(automat));

            _automat = automat;
        }

        public bool Visible => _automat.IsUzoGuard;
    }
    
    /// <summary>
    /// DbElAutomat
    /// </summary>
    public sealed class DbElAutomatHasUzo : IFilterPropertyProvider
    {
        private readonly IDbElAutomat _automat;

        public DbElAutomatHasUzo(IDbElAutomat automat)
        {
            Guard.ThrowIf.Argument.IsNull(automat, nameof(automat));

            _automat = automat;
        }

        public bool Visible => _automat.HasUzo;
    }

    public sealed class DbElAutomatIsHeatGuard : IFilterPropertyProvider
    {
        private readonly IDbElAutomat _automat;

        public DbElAutomatIsHeatGuard(IDbElAutomat automat)
        {
            Guard.ThrowIf.Argument.IsNull(automat, nameof(automat));

            _automat = automat;
        }

        /// <summary>
        /// IDbElAutomat is cast to IGuardAndCurrentChoiceProvider without a type check. Passing an
        /// implementation that lacks that interface throws InvalidCastException here, when Visible
        /// is read, not in the constructor.
        /// </summary>
        public bool Visible => ((IGuardAndCurrentChoiceProvider)_automat).IsHeatGuard;
    }

    public sealed class DbElAutomatIsElectronicR : IFilterPropertyProvider
    {
        private readonly IDbElAutomat _automat;

        public DbElAutomatIsElectronicR(IDbElAutomat automat)
        {
            Guard.ThrowIf.Argument.IsNull(automat, nameof(automat));

            _automat = automat;
        }

        public bool Visible => _automat.IsElectronicR;
    }

    public sealed class DbElAutomatIsElectronicRAndInstantCurrentChoiseIsByCurrent : IFilterPropertyProvider
    {
        private readonly IDbElAutomat _automat;

        public DbElAutomatIsElectronicRAndInstantCurrentChoiseIsByCurrent(IDbElAutomat automat)
        {
            Guard.ThrowIf.Argument.IsNull(automat, nameof(automat));

            _automat = automat;
        }

        /// <summary>
        /// The property pattern is checked first, and &amp;&amp; short-circuits. So the cast to
        /// IGuardAndCurrentChoiceProvider only runs for an automat with IsElectronicR set. For any
        /// other automat the result is false without the cast.
        /// </summary>
        public bool Visible => _automat is { IsElectronicR: true } && ((IGuardAndCurrentChoiceProvider)_automat).InstantCurrentChoice == ElInstantKzCurrentChoiseEnum.BY_CURRENT;
    }

    public sealed class DbElAutomatIsElectronicAndInstantCurrentChoiceIsMultiplicity : IFilterPropertyProvider
    {
        private readonly IDbElAutomat _automat;

        public DbElAutomatIsElectronicAndInstantCurrentChoiceIsMultiplicity(IDbElAutomat automat)
        {
            Guard.ThrowIf.Argument.IsNull(automat, nameof(automat));

            _automat = automat;
        }

        /// <summary>
        /// Same order as the BY_CURRENT rule. The two rules differ only in the instant current
        /// choice value, so for any one automat at most one of them is true.
        /// </summary>
        public bool Visible => _automat is { IsElectronicR: true } && ((IGuardAndCurrentChoiceProvider)_automat).InstantCurrentChoice == ElInstantKzCurrentChoiseEnum.BY_MULTIPLICITY;
    }

    public sealed class DbElAutomatIsElectronicRAndIsMultiplicityOfCurrentForTmTime : IFilterPropertyProvider
    {
        private readonly IDbElAutomat _automat;

        public DbElAutomatIsElectronicRAndIsMultiplicityOfCurrentForTmTime(IDbElAutomat automat)
        {
            Guard.ThrowIf.Argument.IsNull(automat, nameof(automat));

            _automat = automat;
        }

        /// <summary>
        /// Both flags must be true. A non-electronic automat hides the property even when
        /// IsMultiplicityOfCurrentForTmTime is set.
        /// </summary>
        public bool Visible => _automat is { IsElectronicR: true, IsMultiplicityOfCurrentForTmTime: true };
    }

    /// <summary>
    /// Свойство отображается для Автомата/Охранной линии, только если охранная линия - тепловая
    /// </summary>
    public sealed class AutomatIsHeatGuard : IFilterPropertyProvider
    {
        private readonly IGuardAndCurrentChoiceProvider _automat;

        public AutomatIsHeatGuard(IGuardAndCurrentChoiceProvider automat)
        {
            Guard.ThrowIf.Argument.IsNull(automat, nameof(automat));

            _automat = automat;
        }

        public bool Visible => _automat.IsHeatGuard;
    }

    /// <summary>
    /// Свойство отображается для Автомата/Охранной линии, только если охранная линия - кз
    /// </summary>
    public sealed class AutomatIsKzGuard : IFilterPropertyProvider
    {
        private readonly IGuardAndCurrentChoiceProvider _automat;

        public AutomatIsKzGuard(IGuardAndCurrentChoiceProvider automat)
        {
            Guard.ThrowIf.Argument.IsNull(automat, nameof(automat));

            _automat = automat;
        }

        public bool Visible => _automat.IsKzGuard;
    }

    /// <summary>
    /// Свойство отображается для Автомата/Охранной линии, только если охранная линия - кз И выбор тока = "По току срабатывания" или "По кратности уставки"
    /// </summary>
    public sealed class AutomatIsKzGuardAndCurrentChoiceIsByMultiplicityOrByCurrent : IFilterPropertyProvider
    {
        private readonly IGuardAndCurrentChoiceProvider _guardAndCurrentChoice;

        public AutomatIsKzGuardAndCurrentChoiceIsByMultiplicityOrByCurrent(IGuardAndCurrentChoiceProvider guardAndCurrentChoice)
        {
            Guard.ThrowIf.Argument.IsNull(guardAndCurrentChoice, nameof(guardAndCurrentChoice));

            _guardAndCurrentChoice = guardAndCurrentChoice;
        }

        /// <summary>
        /// This is the union of the BY_CURRENT and BY_MULTIPLICITY rules below. BY_CURVE and any
        /// other choice hide the property, and so does a guard that is not a KZ guard.
        /// </summary>
        public bool Visible => _guardAndCurrentChoice.IsKzGuard && (_guardAndCurrentChoice.CurrentChoice is ElCurrentChoiseEnum.BY_CURRENT or ElCurrentChoiseEnum.BY_MULTIPLICITY);
    }

    /// <summary>
    /// Свойство отображается для Автомата/Охранной линии, только если охранная линия - кз И выбор тока 1 для тм = "По току срабатывания"
    /// </summary>
    public sealed class IsKzGuardCurrentChoiceByCurrent: IFilterPropertyProvider
    {
        private readonly IGuardAndCurrentChoiceProvider _automat;
        public IsKzGuardCurrentChoiceByCurrent(IGuardAndCurrentChoiceProvider automat)
        {
            Guard.ThrowIf.Argument.IsNull(automat, nameof(automat));

            _automat = automat;
        }

        /// <summary>
        /// Both the KZ guard and the current choice must match. A heat guard with CurrentChoice
        /// BY_CURRENT still hides the property.
        /// </summary>
        public bool Visible => _automat is { IsKzGuard: true, CurrentChoice: ElCurrentChoiseEnum.BY_CURRENT };
    }

    /// <summary>
    /// Свойство отображается для Автомата/Охранной линии, только если охранная линия - кз И выбор тока 1 для тм = "По кратности уставки"
    /// </summary>
    public sealed class IsKzGuardCurrentChoiceByMultiplicity: IFilterPropertyProvider
    {
        private readonly IGuardAndCurrentChoiceProvider _automat;
        public IsKzGuardCurrentChoiceByMultiplicity(IGuardAndCurrentChoiceProvider automat)
        {
            Guard.ThrowIf.Argument.IsNull(automat, nameof(automat));

            _automat = automat;
        }

        public bool Visible => _automat is { IsKzGuard: true, CurrentChoice: ElCurrentChoiseEnum.BY_MULTIPLICITY };
    }

    /// <summary>
    /// Свойство отображается для Автомата/Охранной линии, только если охранная линия - кз И выбор тока 1 для тм = "По кривой"
    /// </summary>
    public sealed class IsKzGuardCurrentChoiceByCurve: IFilterPropertyProvider
    {
        private readonly IGuardAndCurrentChoiceProvider _automat;
        public IsKzGuardCurrentChoiceByCurve(IGuardAndCurrentChoiceProvider automat)
        {
            Guard.ThrowIf.Argument.IsNull(automat, nameof(automat));

            _automat = automat;
        }

        public bool Visible =>  _automat is { IsKzGuard: true, CurrentChoice: ElCurrentChoiseEnum.BY_CURVE };
    }

    /// <summary>
    /// Свойство отображается для где Ток ЭР - "по току срабатывания"
    /// </summary>
    public sealed class IsErGuardInstantCurrentChoiceByCurrent: IFilterPropertyProvider
    {
        private readonly IElAutomatVisibilityProvider _automat;
        public IsErGuardInstantCurrentChoiceByCurrent(IElAutomatVisibilityProvider automat)
        {
            Guard.ThrowIf.Argument.IsNull(automat, nameof(automat));

            _automat = automat;
        }

        /// <summary>
        /// This works on IElAutomatVisibilityProvider and ElInstantKzCurrentChoiseEnum. That is a
        /// different interface and enum from the KZ rules above, which use CurrentChoice.
        /// </summary>
        public bool Visible => _automat is { IsErGuard: true, InstantCurrentChoice: ElInstantKzCurrentChoiseEnum.BY_CURRENT };
    }

    /// <summary>
    /// Свойство отображается для где Ток ЭР - "по кратности уставки" 
    /// </summary>
    public sealed class IsErGuardInstantCurrentChoiceByMultiplicity: IFilterPropertyProvider
    {
        private readonly IElAutomatVisibilityProvider _automat;
        public IsErGuardInstantCurrentChoiceByMultiplicity(IElAutomatVisibilityProvider automat)
        {
            Guard.ThrowIf.Argument.IsNull(automat, nameof(automat));

            _automat = automat;
        }

        public bool Visible => _automat is { IsErGuard: true, InstantCurrentChoice: ElInstantKzCurrentChoiseEnum.BY_MULTIPLICITY };
    }

    /// <summary>
    /// Свойство отображается для Автомата/Охранной линии, только если тип автомата или автомат внутри УЗО = Пускатель
    /// </summary>
    public sealed class IsStarter : IFilterPropertyProvider
    {
        private readonly IDbElFider _fider;

        public IsStarter(IDbElFider fider)
        {
            Guard.ThrowIf.Argument.IsNull(fider, nameof(fider));

            _fider = fider;
        }

        /// <summary>
        /// The decision belongs entirely to the fider's IsStarter. This class does not check the
        /// device type itself.
        /// </summary>
        public bool Visible => _fider.IsStarter;
    }

    /// <summary>
    /// Свойство отображается для Автомата/Охранной линии, только если тип автомата или автомат внутри УЗО = "Предохранитель"
    /// </summary>
    public sealed class IsSafeFuse : IFilterPropertyProvider
    {
        private readonly IDbElFider _fider;

        public IsSafeFuse(IDbElFider fider)
        {
            Guard.ThrowIf.Argument.IsNull(fider, nameof(fider));

            _fider = fider;
        }

        public bool Visible => _fider.IsSafeFuse;
    }

    /// <summary>
    /// Свойство отображается для Автомата/Охранной линии, только если тип автомата или автомат внутри УЗО = "Трансформатор частоты"
    /// </summary>
    public sealed class IsFrequenceTransformer : IFilterPropertyProvider
    {
        private readonly IDbElFider _fider;

        public IsFrequenceTransformer(IDbElFider fider)
        {
            Guard.ThrowIf.Argument.IsNull(fider, nameof(fider));

            _fider = fider;
        }

        public bool Visible => _fider.IsFrequenceTransformer;
    }
    
    /// <summary>
    /// Свойство отображается для Автомата/Охранной линии, только если тип автомата или автомат внутри УЗО = "Рубильник"
    /// </summary>
    public sealed class IsKnifeSwitch : IFilterPropertyProvider
    {
        private readonly IDbElFider _fider;

        public IsKnifeSwitch(IDbElFider fider)
        {
            Guard.ThrowIf.Argument.IsNull(fider, nameof(fider));

            _fider = fider;
        }

        public bool Visible => _fider.IsKnifeSwitch;
    }

    /// <summary>
    /// Свойство отображается для Автомата/Охранной линии, только если тип автомата или автомат внутри УЗО = "Автомат"
    /// </summary>
    public sealed class IsSafeAutomat : IFilterPropertyProvider
    {
        private readonly IDbElFider _fider;

        public IsSafeAutomat(IDbElFider fider)
        {
            Guard.ThrowIf.Argument.IsNull(fider, nameof(fider));

            _fider = fider;
        }

        public bool Visible => _fider.IsSafeAutomat;
    }

    /// <summary>
    /// Свойство отображается для фидера/Охранной линии, только если у фидера есть УЗО
    /// </summary>
    public sealed class DbElFiderUzo : IFilterPropertyProvider
    {
        private readonly IDbElFider _fider;

        public DbElFiderUzo(IDbElFider fider)
        {
            Guard.ThrowIf.Argument.IsNull(fider, nameof(fider));

            _fider = fider;
        }

        public bool Visible => _fider.IsUzo;
    }

    /// <summary>
    /// Свойство отображается для Автомата/Охранной линии, только если IDbElAutomat.DbDeviceType != ElDeviceTypeEnum.RELAY
    /// </summary>
    public sealed class DbDeviceTypeIsNotRelay : IFilterPropertyProvider
    {
        private readonly IDbDeviceTypeProvider _deviceTypeProvider;

        public DbDeviceTypeIsNotRelay(IDbDeviceTypeProvider deviceTypeProvider)
        {
            Guard.ThrowIf.Argument.IsNull(deviceTypeProvider, nameof(deviceTypeProvider));

            _deviceTypeProvider = deviceTypeProvider;
        }

        /// <summary>
        /// This is the negation of DbDeviceTypeRelay. For the same provider exactly one of the two
        /// rules is true.
        /// </summary>
        public bool Visible => _deviceTypeProvider.DbDeviceType != ElDeviceTypeEnum.RELAY;
    }

    /// <summary>
    /// Свойство отображается для Автомата/Охранной линии, только если IDbElAutomat.DbDeviceType == ElDeviceTypeEnum.STARTER
    /// </summary>
    public sealed class DbDeviceTypeStarter : IFilterPropertyProvider
    {
        private readonly IDbDeviceTypeProvider _starter;

        public DbDeviceTypeStarter(IDbDeviceTypeProvider starter)
        {
            Guard.ThrowIf.Argument.IsNull(starter, nameof(starter));

            _starter = starter;
        }

        public bool Visible => _starter.DbDeviceType == ElDeviceTypeEnum.STARTER;
    }

    /// <summary>
    /// Свойство отображается для Автомата/Охранной линии, только если IDbElAutomat.DbDeviceType == ElDeviceTypeEnum.RELAY
    /// </summary>
    public sealed class DbDeviceTypeRelay : IFilterPropertyProvider
    {
        private readonly IDbDeviceTypeProvider _starter;

        public DbDeviceTypeRelay(IDbDeviceTypeProvider starter)
        {
            Guard.ThrowIf.Argument.IsNull(starter, nameof(starter));

            _starter = starter;
        }

        public bool Visible => _starter.DbDeviceType == ElDeviceTypeEnum.RELAY;
    }

    /// <summary>
    /// Свойство отображается для какого либо устройства, только если устройство является составной частью прибора
    /// </summary>
    public sealed class DbIsModule : IFilterPropertyProvider
    {
        private readonly IDbIsModuleProvider _isModule;

        public DbIsModule(IDbIsModuleProvider isModule)
        {
            Guard.ThrowIf.Argument.IsNull(isModule, nameof(isModule));

            _isModule = isModule;
        }

        public bool Visible => _isModule.DbIsModule;
    }

    /// <summary>
    /// Свойство отображается для какого либо устройства, только если DbIsModule = true && InstallationType = INSIDE_SHELL
    /// </summary>
    public sealed class DbIsModuleAndInstallationTypeInsideShell : IFilterPropertyProvider
    {
        private readonly IDbElDevice _utilities;

        public DbIsModuleAndInstallationTypeInsideShell(IDbElDevice utilities)
        {
            Guard.ThrowIf.Argument.IsNull(utilities, nameof(utilities));

            _utilities = utilities;
        }

        /// <summary>
        /// Both conditions must hold. A module mounted on the facade, or a non-module inside the
        /// shell, hides the property.
        /// </summary>
        public bool Visible => _utilities.InstallationType == ElInstallationType.InsideShell && _utilities.DbIsModule;
    }

    /// <summary>
    /// Свойство отображается для какого либо вспомогательного устройства, только если InstallationType = HIDDEN
    /// </summary>
    public sealed class InstallationTypeInsideShell : IFilterPropertyProvider
    {
        private readonly IInstallationTypeProvider _utilities;

        public InstallationTypeInsideShell(IInstallationTypeProvider utilities)
        {
            Guard.ThrowIf.Argument.IsNull(utilities, nameof(utilities));

            _utilities = utilities;
        }

        /// <summary>
        /// The doc comment says HIDDEN, but the code compares with ElInstallationType.InsideShell.
        /// </summary>
        public bool Visible => _utilities.InstallationType == ElInstallationType.InsideShell;
    }

    /// <summary>
    /// Свойство отображается для какого либо вспомогательного устройства, только если InstallationType = TO_FACADE
    /// </summary>
    public sealed class InstallationTypeToFacade : IFilterPropertyProvider
    {
        private readonly IInstallationTypeProvider _utilities;

        public InstallationTypeToFacade(IInstallationTypeProvider utilities)
        {
            Guard.ThrowIf.Argument.IsNull(utilities, nameof(utilities));

            _utilities = utilities;
        }

        public bool Visible => _utilities.InstallationType == ElInstallationType.ToFacade;
    }

    /// <summary>
    /// Свойство отображается для какого либо прибора, только если InstallationType == INSIDE_SHELL, DimensionType == PARALLEPIPED
    /// </summary>
    public sealed class DimensionTypeParallepipedInsideShell : IFilterPropertyProvider
    {
        private readonly IDbElDevice _utilities;

        public DimensionTypeParallepipedInsideShell(IDbElDevice utilities)
        {
            Guard.ThrowIf.Argument.IsNull(utilities, nameof(utilities));

            _utilities = utilities;
        }

        /// <summary>
        /// This rule reads DimensionType, while the facade rules below read InnerDimensionType or
        /// FacadeDimensionType. Each pair of rules checks a different shape property.
        /// </summary>
        public bool Visible => _utilities.InstallationType == ElInstallationType.InsideShell && _utilities.DimensionType == ElDimensionType.Parallelepiped;
    }

    /// <summary>
    /// Свойство отображается для какого либо прибора, только если InstallationType == INSIDE_SHELL, DimensionType == CYLINDER
    /// </summary>
    public sealed class DimensionTypeCylinderInsideShell : IFilterPropertyProvider
    {
        private readonly IDbElDevice _utilities;

        public DimensionTypeCylinderInsideShell(IDbElDevice utilities)
        {
            Guard.ThrowIf.Argument.IsNull(utilities, nameof(utilities));

            _utilities = utilities;
        }

        public bool Visible => _utilities.InstallationType == ElInstallationType.InsideShell && _utilities.DimensionType == ElDimensionType.Cylinder;
    }

    /// <summary>
    /// Свойство отображается для какого либо прибора, только если InstallationType == TO_FACADE, InnerDimensionType == Parallelepiped
    /// </summary>
    public sealed class InnerDimensionTypeParallepipedInstalledToFacade : IFilterPropertyProvider
    {
        private readonly IDbElDevice _utilities;

        public InnerDimensionTypeParallepipedInstalledToFacade(IDbElDevice utilities)
        {
            Guard.ThrowIf.Argument.IsNull(utilities, nameof(utilities));

            _utilities = utilities;
        }

        /// <summary>
        /// InnerDimensionType is used only with ToFacade. A device inside the shell hides the
        /// property whatever its inner shape.
        /// </summary>
        public bool Visible => _utilities.InstallationType == ElInstallationType.ToFacade && _utilities.InnerDimensionType == ElDimensionType.Parallelepiped;
    }

    /// <summary>
    /// Свойство отображается для какого либо прибора, только если InstallationType == TO_FACADE, InnerDimensionType == CYLINDER
    /// </summary>
    public sealed class InnerDimensionTypeCylinderInstalledToFacade : IFilterPropertyProvider
    {
        private readonly IDbElDevice _utilities;

        public InnerDimensionTypeCylinderInstalledToFacade(IDbElDevice utilities)
        {
            Guard.ThrowIf.Argument.IsNull(utilities, nameof(utilities));

            _utilities = utilities;
        }

        public bool Visible => _utilities.InstallationType == ElInstallationType.ToFacade && _utilities.InnerDimensionType == ElDimensionType.Cylinder;
    }

    /// <summary>
    /// Свойство отображается для какого либо прибора, только если InstallationType == TO_FACADE, DimensionType == PARALLEPIPED
    /// </summary>
    public sealed class InstallationTypeToFacadeDimensionTypeParallepiped : IFilterPropertyProvider
    {
        private readonly IDbElDevice _utilities;

        public InstallationTypeToFacadeDimensionTypeParallepiped(IDbElDevice utilities)
        {
            Guard.ThrowIf.Argument.IsNull(utilities, nameof(utilities));

            _utilities = utilities;
        }

        /// <summary>
        /// The doc comment says DimensionType, but the code checks FacadeDimensionType.
        /// </summary>
        public bool Visible => _utilities.InstallationType == ElInstallationType.ToFacade && _utilities.FacadeDimensionType == ElDimensionType.Parallelepiped;
    }

    /// <summary>
    /// Свойство отображается для какого либо прибора, только если InstallationType == TO_FACADE, DimensionType == CYLINDER
    /// </summary>
    public sealed class InstallationTypeToFacadeDimensionTypeCylinder : IFilterPropertyProvider
    {
        private readonly IDbElDevice _utilities;

        public InstallationTypeToFacadeDimensionTypeCylinder(IDbElDevice utilities)
        {
            Guard.ThrowIf.Argument.IsNull(utilities, nameof(utilities));

            _utilities = utilities;
        }

        public bool Visible => _utilities.InstallationType == ElInstallationType.ToFacade && _utilities.FacadeDimensionType == ElDimensionType.Cylinder;
    }
    
    /// <summary>
    /// Свойство отображается для какого либо вспомогательного устройства, только если FiderUtilityType = UTIL_OTHER
    /// </summary>
    public sealed class FiderUtiltyTypeOther : IFilterPropertyProvider
    {
        private readonly IDbElFiderUtilities _utilities;

        public FiderUtiltyTypeOther(IDbElFiderUtilities utilities)
        {
            Guard.ThrowIf.Argument.IsNull(utilities, nameof(utilities));

            _utilities = utilities;
        }

        public bool Visible => _utilities.FiderUtilityType == ElFiderUtilityTypeEnum.UTIL_OTHER;
    }

    /// <summary>
    /// Свойство отображается для какого либо вспомогательного устройства, только если фидер гаджета - не электросчетчик, а пускатель
    /// </summary>
    public sealed class HasDbObjectAndDbDeviceTypeStarter : IFilterPropertyProvider
    {
        private readonly IDbObjectProvider _gadget;

        public HasDbObjectAndDbDeviceTypeStarter(IDbObjectProvider gadget)
        {
            Guard.ThrowIf.Argument.IsNull(gadget, nameof(gadget));

            _gadget = gadget;
        }

        /// <summary>
        /// The 'is' pattern also fails when DbObject is null or does not implement
        /// IDbDeviceTypeProvider. In both cases the property is hidden rather than an exception
        /// being thrown.
        /// </summary>
        public bool Visible => _gadget.DbObject is IDbDeviceTypeProvider { DbDeviceType: ElDeviceTypeEnum.STARTER };
    }
    
    /// <summary>
    /// Свойство отображается для какого либо вспомогательного устройства, только если SocketUtilityType = OTHER
    /// </summary>
    public sealed class SocketUtilityTypeOther : IFilterPropertyProvider
    {
        private readonly IDbElSocketUtility _utility;

        public SocketUtilityTypeOther(IDbElSocketUtility utility)
        {
            Guard.ThrowIf.Argument.IsNull(utility, nameof(utility));

            _utility = utility;
        }

        public bool Visible => _utility.SocketUtilityType == ElSocketUtilityTypeEnum.OTHER;
    }
    
    /// <summary>
    /// Свойство отображается для какого либо вспомогательного устройства, только если SocketUtilityType = INSTALL_CASE
    /// </summary>
    public sealed class SocketUtilityTypeInstallCase : IFilterPropertyProvider
    {
        private readonly IDbElSocketUtility _utility;

        public SocketUtilityTypeInstallCase(IDbElSocketUtility utility)
        {
            Guard.ThrowIf.Argument.IsNull(utility, nameof(utility));

            _utility = utility;
        }

        public bool Visible => _utility.SocketUtilityType == ElSocketUtilityTypeEnum.INSTALL_CASE;
    }

    /// <summary>
    /// Свойство отображается для какого либо щита, только если DbInstType = INST_FLUSH
    /// </summary>
    public sealed class DbInstTypeFlush : IFilterPropertyProvider
    {
        private readonly IDbElBoard _board;

        public DbInstTypeFlush(IDbElBoard board)
        {
            Guard.ThrowIf.Argument.IsNull(board, nameof(board));

            _board = board;
        }

        public bool Visible => _board.DbInstType == InstBoxEnum.INST_FLUSH;
    }

    /// <summary>
    /// Свойство отображается для какого либо щита, только если DbInstType = INST_FLOOR или INST_MOUNTED
    /// </summary>
    public sealed class DbInstTypeFloorOrMounted : IFilterPropertyProvider
    {
        private readonly IDbElBoard _board;

        public DbInstTypeFloorOrMounted(IDbElBoard board)
        {
            Guard.ThrowIf.Argument.IsNull(board, nameof(board));

            _board = board;
        }

        /// <summary>
        /// Any DbInstType other than INST_FLOOR or INST_MOUNTED hides the property, INST_FLUSH
        /// included. So this rule and DbInstTypeFlush are never both true.
        /// </summary>
        public bool Visible => _board.DbInstType is InstBoxEnum.INST_FLOOR or InstBoxEnum.INST_MOUNTED;
    }

    /// <summary>
    /// Свойство отображается для какого либо вспомогательного устройства, только если StructureType == GANGED
    /// </summary>
    public sealed class StructureTypeGanged : IFilterPropertyProvider
    {
        private readonly IDbElBoard _board;

        public StructureTypeGanged(IDbElBoard board)
        {
            Guard.ThrowIf.Argument.IsNull(board, nameof(board));

            _board = board;
        }

        public bool Visible => _board.StructureType == BoardStructureType.GANGED;
    }

    /// <summary>
    /// Свойство отображается для какого либо щита, только если StructureType == NOT_GANGED
    /// </summary>
    public sealed class StructureTypeNotGanged : IFilterPropertyProvider
    {
        private readonly IDbElBoard _board;

        public StructureTypeNotGanged(IDbElBoard board)
        {
            Guard.ThrowIf.Argument.IsNull(board, nameof(board));

            _board = board;
        }

        public bool Visible => _board.StructureType == BoardStructureType.NOT_GANGED;
    }

    /// <summary>
    /// Свойство отображается для какого либо вспомогательного устройства, только если BoardType == MODULAR
    /// </summary>
    public sealed class BoardTypeModularAndStructureTypeNotGanged : IFilterPropertyProvider
    {
        private readonly IDbElBoard _board;

        public BoardTypeModularAndStructureTypeNotGanged(IDbElBoard board)
        {
            Guard.ThrowIf.Argument.IsNull(board, nameof(board));

            _board = board;
        }

        /// <summary>
        /// The doc comment names only BoardType, but the code also requires StructureType
        /// NOT_GANGED. A ganged modular board hides the property.
        /// </summary>
        public bool Visible => _board is { StructureType: BoardStructureType.NOT_GANGED, BoardType: BoardType.MODULAR };
    }

    /// <summary>
    /// Свойство отображается для какого либо вспомогательного устройства, только если BoardType == UNIVERSAL, StructureType == NOT_GANGED
    /// </summary>
    public sealed class BoardTypeUniversalAndStructureTypeNotGanged : IFilterPropertyProvider
    {
        private readonly IDbElBoard _board;

        public BoardTypeUniversalAndStructureTypeNotGanged(IDbElBoard board)
        {
            Guard.ThrowIf.Argument.IsNull(board, nameof(board));

            _board = board;
        }

        public bool Visible => _board is { StructureType: BoardStructureType.NOT_GANGED, BoardType: BoardType.UNIVERSAL };
    }

    /// <summary>
    /// Свойство отображается для какого либо вспомогательного устройства, только если MountType != ELControlRegisterDeviceMountType.MOUNT_BOARD 
    /// </summary>
    public sealed class MountTypeRail : IFilterPropertyProvider
    {
        private readonly IMountTypeProvider _type;

        public MountTypeRail(IMountTypeProvider type)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));

            _type = type;
        }

        /// <summary>
        /// The class name says Rail, but any value other than MOUNT_BOARD passes,
        /// MOUNT_RAIL_OR_BOARD included.
        /// </summary>
        public bool Visible => _type.MountType is not ElControlRegisterDeviceMountType.MOUNT_BOARD;
    }

    /// <summary>
    /// Свойство отображается для какого либо вспомогательного устройства, только если InstallationType = INSIDE_SHELL MountType == ELControlRegisterDeviceMountType.MOUNT_RAIL || ELControlRegisterDeviceMountType.MOUNT_RAIL_OR_BOARD 
    /// </summary>
    public sealed class MountTypeIsRailInstalledInsideShell : IFilterPropertyProvider
    {
        private readonly IInstallationMountTypeProvider _utilities;

        public MountTypeIsRailInstalledInsideShell(IInstallationMountTypeProvider utilities)
        {
            Guard.ThrowIf.Argument.IsNull(utilities, nameof(utilities));

            _utilities = utilities;
        }

        /// <summary>
        /// The InstallationType pattern is evaluated before the MountType check. A rail-mounted
        /// device on the facade hides the property.
        /// </summary>
        public bool Visible => 
            _utilities is { InstallationType: ElInstallationType.InsideShell } 
                          && _utilities.MountType is ElControlRegisterDeviceMountType.MOUNT_RAIL or ElControlRegisterDeviceMountType.MOUNT_RAIL_OR_BOARD;
    }

    /// <summary>
    /// Свойство отображается для какого либо ИУ, только если InstallType == DIRECT_INTO_LINE 
    /// </summary>
    public sealed class InstallTypeDirectIntoLine : IFilterPropertyProvider
    {
        private readonly IInstallTypeProvider _type;

        public InstallTypeDirectIntoLine(IInstallTypeProvider type)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));

            _type = type;
        }

        public bool Visible => _type.InstallType == ElControlMeasureDeviceInstallType.DIRECT_INTO_LINE;
    }

    /// <summary>
    /// Свойство отображается для какого либо ИУ, только если InstallType == THROUGH_TRANSFORMATOR
    /// </summary>
    public sealed class InstallTypeThroughTransformator : IFilterPropertyProvider
    {
        private readonly IInstallTypeProvider _type;

        public InstallTypeThroughTransformator(IInstallTypeProvider type)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));

            _type = type;
        }

        public bool Visible => _type.InstallType == ElControlMeasureDeviceInstallType.THROUGH_TRANSFORMATOR;
    }

    /// <summary>
    /// Свойство отображается для какого либо осветительного устройства, только если DimensionType != Parallelepiped
    /// </summary>
    public sealed class DimensionTypeNotParallepiped: IFilterPropertyProvider
    {
        private readonly IDbElLighting _lighting;

        public DimensionTypeNotParallepiped(IDbElLighting lighting)
        {
            Guard.ThrowIf.Argument.IsNull(lighting, nameof(lighting));

            _lighting = lighting;
        }

        /// <summary>
        /// This is the negation of DimensionTypeParallepiped on the same lighting.
        /// </summary>
        public bool Visible => _lighting.DimensionType != ElLightingDimensionType.Parallelepiped;
    }

    /// <summary>
    /// Свойство отображается для какого либо осветительного устройства, только если DimensionType != Sphere
    /// </summary>
    public sealed class DimensionTypeNotSphere : IFilterPropertyProvider
    {
        private readonly IDbElLighting _lighting;

        public DimensionTypeNotSphere(IDbElLighting lighting)
        {
            Guard.ThrowIf.Argument.IsNull(lighting, nameof(lighting));

            _lighting = lighting;
        }

        public bool Visible => _lighting.DimensionType != ElLightingDimensionType.Sphere;
    }

    /// <summary>
    /// Свойство отображается для какого либо осветительного устройства, только если DimensionType = Parallelepiped
    /// </summary>
    public sealed class DimensionTypeParallepiped: IFilterPropertyProvider
    {
        private readonly IDbElLighting _lighting;

        public DimensionTypeParallepiped(IDbElLighting lighting)
        {
            Guard.ThrowIf.Argument.IsNull(lighting, nameof(lighting));

            _lighting = lighting;
        }

        public bool Visible => _lighting.DimensionType == ElLightingDimensionType.Parallelepiped;
    }

    /// <summary>
    /// Свойство отображается для какого либо осветительного устройства, только если размер лампы существует и сокол G5, G13, 2G13, Fa6 или W4
    /// </summary>
    public sealed class IsLampSize : IFilterPropertyProvider
    {
        private readonly IDbElLighting _lighting;

        public IsLampSize(IDbElLighting lighting)
        {
            Guard.ThrowIf.Argument.IsNull(lighting, nameof(lighting));

            _lighting = lighting;
        }

        /// <summary>
        /// Both a listed socle and an existing lamp are required. A listed socle with LampExistance
        /// UNEXIST hides the property.
        /// </summary>
        public bool Visible => 
            _lighting.Socle is ElLampSocleEnum.SOCLE_G5 or ElLampSocleEnum.SOCLE_G13 or ElLampSocleEnum.SOCLE_2G13 or ElLampSocleEnum.SOCLE_Fa6 or ElLampSocleEnum.SOCLE_W4_3 
                               && _lighting.LampExistance == LampExistance.EXIST;
    }

    /// <summary>
    /// Свойство отображается для какого либо осветительного устройства, только если LampExistance == LampExistance.EXIST 
    /// </summary>
    public sealed class LampExist : IFilterPropertyProvider
    {
        private readonly IDbElLighting _lighting;

        public LampExist(IDbElLighting lighting)
        {
            Guard.ThrowIf.Argument.IsNull(lighting, nameof(lighting));

            _lighting = lighting;
        }

        public bool Visible => _lighting.LampExistance == LampExistance.EXIST;
    }

    /// <summary>
    /// Свойство отображается для какого либо осветительного устройства, только если LampExistance == LampExistance.UNEXIST 
    /// </summary>
    public sealed class UnexistLamp : IFilterPropertyProvider
    {
        private readonly IDbElLighting _lighting;

        public UnexistLamp(IDbElLighting lighting)
        {
            Guard.ThrowIf.Argument.IsNull(lighting, nameof(lighting));

            _lighting = lighting;
        }

        public bool Visible => _lighting.LampExistance == LampExistance.UNEXIST;
    }
    
    /// <summary>
    /// Свойство отображается, если назначение освещения = не световой знак 
    /// </summary>
    public sealed class LightingPurpouseNotSign : IFilterPropertyProvider
    {
        private readonly IDbElLighting _lighting;

        public LightingPurpouseNotSign(IDbElLighting lighting)
        {
            Guard.ThrowIf.Argument.IsNull(lighting, nameof(lighting));

            _lighting = lighting;
        }

        /// <summary>
        /// This is the negation of LightingPurpouseSign. For any lighting exactly one of the two is
        /// visible.
        /// </summary>
        public bool Visible => _lighting.LightingPurpouse != ElLightingPurpouse.LT_LIGHT_SIGN;
    }
    
    /// <summary>
    /// Свойство отображается, если назначение освещения = световой знак 
    /// </summary>
    public sealed class LightingPurpouseSign : IFilterPropertyProvider
    {
        private readonly IDbElLighting _lighting;

        public LightingPurpouseSign(IDbElLighting lighting)
        {
            Guard.ThrowIf.Argument.IsNull(lighting, nameof(lighting));

            _lighting = lighting;
        }

        public bool Visible => _lighting.LightingPurpouse == ElLightingPurpouse.LT_LIGHT_SIGN;
    }
    
    /// <summary>
    /// Свойство отображается, если назначение освещения = аварийное освещение или световой знак 
    /// </summary>
    public sealed class LightPurpouseEmergencyOrSign : IFilterPropertyProvider
    {
        private readonly IDbElLighting _lighting;

        public LightPurpouseEmergencyOrSign(IDbElLighting lighting)
        {
            Guard.ThrowIf.Argument.IsNull(lighting, nameof(lighting));

            _lighting = lighting;
        }

        /// <summary>
        /// This is visible for either of two purposes. It overlaps LightingPurpouseSign when the
        /// purpose is a light sign.
        /// </summary>
        public bool Visible => _lighting.LightingPurpouse is ElLightingPurpouse.LT_EMERGENCY_LIGHT or ElLightingPurpouse.LT_LIGHT_SIGN;
    }
    
    /// <summary>
    /// Свойство отображается, если лампа есть, а назначение освещения = Аварийное освещение 
    /// </summary>
    public sealed class LampExistAndLightingPurpouseEmergencyLight : IFilterPropertyProvider
    {
        private readonly IDbElLighting _lighting;

        public LampExistAndLightingPurpouseEmergencyLight(IDbElLighting lighting)
        {
            Guard.ThrowIf.Argument.IsNull(lighting, nameof(lighting));

            _lighting = lighting;
        }

        /// <summary>
        /// This rule and LampUnexistAndLightingPurpouseEmergencyLight differ only in LampExistance.
        /// Emergency lighting shows at most one of the two.
        /// </summary>
        public bool Visible => _lighting is { LampExistance: LampExistance.EXIST, LightingPurpouse: ElLightingPurpouse.LT_EMERGENCY_LIGHT};
    }
    
    /// <summary>
    /// Свойство отображается, если лампы нет, а назначение освещения = Аварийное освещение 
    /// </summary>
    public sealed class LampUnexistAndLightingPurpouseEmergencyLight : IFilterPropertyProvider
    {
        private readonly IDbElLighting _lighting;

        public LampUnexistAndLightingPurpouseEmergencyLight(IDbElLighting lighting)
        {
            Guard.ThrowIf.Argument.IsNull(lighting, nameof(lighting));

            _lighting = lighting;
        }

        public bool Visible => _lighting is { LampExistance: LampExistance.UNEXIST, LightingPurpouse: ElLightingPurpouse.LT_EMERGENCY_LIGHT};
    }

    /// <summary>
    /// Свойство отображается, только если тип напряжения включает 380/220 
    /// </summary>
    public sealed class VoltageType380220 : IFilterPropertyProvider
    {
        private readonly IVoltageTypeProvider _automat;

        public VoltageType380220(IVoltageTypeProvider automat)
        {
            Guard.ThrowIf.Argument.IsNull(automat, nameof(automat));

            _automat = automat;
        }

        /// <summary>
        /// HasFlag tests bits, so a VoltageType with both flags set shows the properties of this
        /// rule and of VoltageType660380.
        /// </summary>
        public bool Visible => _automat.VoltageType.HasFlag(RatedNetVoltageType.Voltage380220);
    }
    
    /// <summary>
    /// Свойство отображается, только если тип напряжения включает 660/380 
    /// </summary>
    public sealed class VoltageType660380 : IFilterPropertyProvider
    {
        private readonly IVoltageTypeProvider _automat;

        public VoltageType660380(IVoltageTypeProvider automat)
        {
            Guard.ThrowIf.Argument.IsNull(automat, nameof(automat));

            _automat = automat;
        }

        /// <summary>
        /// HasFlag tests bits. With both voltage flags set, this rule and VoltageType380220 are
        /// both visible.
        /// </summary>
        public bool Visible => _automat.VoltageType.HasFlag(RatedNetVoltageType.Voltage660380);
    }

    /// <summary>
    /// Свойство отображается для ограничителя перенапряжения, только если он модульный
    /// </summary>
    public sealed class IsModular : IFilterPropertyProvider
    {
        private readonly IDbElOvervoltageSuppressor _suppressor;

        public IsModular(IDbElOvervoltageSuppressor suppressor)
        {
            Guard.ThrowIf.Argument.IsNull(suppressor, nameof(suppressor));

            _suppressor = suppressor;
        }

        public bool Visible => _suppressor.IsModular;
    }

    /// <summary>
    /// Свойство отображается для элемента папки, только если он не корневой
    /// </summary>
    public sealed class IsNotRoot: IFilterPropertyProvider
    {
        private readonly ILightingsFromIesFolderItem _item;

        public IsNotRoot(ILightingsFromIesFolderItem item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));

            _item = item;
        }

        /// <summary>
        /// Root items hide the property, and every non-root item shows it.
        /// </summary>
        public bool Visible => !_item.IsRoot;
    }

}
