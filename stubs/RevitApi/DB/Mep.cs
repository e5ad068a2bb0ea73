// A stand-in for the Revit API, written from the callers in the Revit parts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.Electrical;

namespace Autodesk.Revit.DB
{
    /// <summary>The MEP side of a family instance: its connectors and the electrical systems it belongs to or feeds.</summary>
    public abstract class MEPModel
    {
        protected MEPModel(FamilyInstance owner)
        {
            Owner = owner;
            ConnectorManager = new ConnectorManager(owner);
        }

        internal FamilyInstance Owner { get; }
        public ConnectorManager ConnectorManager { get; }

        /// <summary>The MEP model the instance's category calls for: electrical equipment, lighting fixtures and devices; others have none.</summary>
        internal static MEPModel For(FamilyInstance instance)
        {
            switch ((BuiltInCategory)(instance.Category?.Id.IntegerValue ?? -1))
            {
                case BuiltInCategory.OST_ElectricalEquipment:
                    return new ElectricalEquipment(instance);
                case BuiltInCategory.OST_LightingFixtures:
                    return new LightingFixture(instance);
                case BuiltInCategory.OST_LightingDevices:
                    return new LightingDevice(instance);
                case BuiltInCategory.OST_ElectricalFixtures:
                case BuiltInCategory.OST_FireAlarmDevices:
                case BuiltInCategory.OST_CommunicationDevices:
                case BuiltInCategory.OST_DataDevices:
                case BuiltInCategory.OST_SecurityDevices:
                // Mechanical equipment gets the same load model here as the electrical categories
                // above, while Revit gives it a MechanicalEquipment model from the Mechanical
                // namespace.
                case BuiltInCategory.OST_MechanicalEquipment:
                    return new ElectricalConsumer(instance);
                default:
                    return null;
            }
        }

        private IEnumerable<ElectricalSystem> Systems => Owner.Document?.Elements.OfType<ElectricalSystem>() ?? Enumerable.Empty<ElectricalSystem>();

        /// <summary>The systems the element is a load of.</summary>
        public ElectricalSystemSet AssignedElectricalSystems => ToSet(Systems.Where(s => s.HasElement(Owner)));

        /// <summary>The systems the element is a load of or feeds as their panel.</summary>
        public ElectricalSystemSet ElectricalSystems => ToSet(Systems.Where(s => s.HasElement(Owner) || s.BaseEquipment == Owner));

        public ISet<ElectricalSystem> GetAssignedElectricalSystems() => new HashSet<ElectricalSystem>(Systems.Where(s => s.HasElement(Owner)));
        public ISet<ElectricalSystem> GetElectricalSystems() => new HashSet<ElectricalSystem>(Systems.Where(s => s.HasElement(Owner) || s.BaseEquipment == Owner));

        private static ElectricalSystemSet ToSet(IEnumerable<ElectricalSystem> systems)
        {
            var set = new ElectricalSystemSet();
            foreach (var system in systems)
                set.Insert(system);
            return set;
        }
    }

    /// <summary>The connectors of an element; the stand-in's families define none, so the set holds those added to it.</summary>
    public class ConnectorManager
    {
        internal ConnectorManager(Element owner) { Owner = owner; }
        public Element Owner { get; }
        public ConnectorSet Connectors { get; } = new ConnectorSet();
        /// <summary>
        /// Every connector counts as unused in this stub, since nothing here connects them, while
        /// Revit lists only the connectors that are not connected.
        /// </summary>
        public ConnectorSet UnusedConnectors => Connectors;
        public Connector Lookup(int index) => Connectors.Cast<Connector>().FirstOrDefault(c => c.Id == index);
    }

    public enum Domain { DomainUndefined, DomainHvac, DomainElectrical, DomainPiping, DomainCableTrayConduit }

    public class Connector
    {
        internal Connector(ConnectorManager manager, int id, XYZ origin, Domain domain)
        {
            ConnectorManager = manager;
            Id = id;
            Origin = origin;
            Domain = domain;
        }

        public int Id { get; }
        public XYZ Origin { get; }
        public Domain Domain { get; }
        public ConnectorManager ConnectorManager { get; }
        public Element Owner => ConnectorManager.Owner;
    }

    public class ConnectorSet : IEnumerable
    {
        private readonly List<Connector> _items = new List<Connector>();
        public int Size => _items.Count;
        public bool IsEmpty => _items.Count == 0;
        public bool Insert(Connector item) { if (_items.Contains(item)) return false; _items.Add(item); return true; }
        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }
}

namespace Autodesk.Revit.DB.Electrical
{
    public enum ElectricalSystemType
    {
        UndefinedSystemType = 0,
        Data = 5,
        PowerCircuit = 6,
        Telephone = 9,
        Security = 10,
        FireAlarm = 11,
        NurseCall = 12,
        Controls = 13,
        Communication = 14,
        PowerBalanced = 30,
        PowerUnBalanced = 31,
    }

    /// <summary>An electrical equipment's MEP model (a panel).</summary>
    public class ElectricalEquipment : MEPModel
    {
        internal ElectricalEquipment(FamilyInstance owner) : base(owner) { }
        public string PanelName => Owner.get_Parameter(BuiltInParameter.RBS_ELEC_PANEL_NAME).AsString() ?? string.Empty;
    }

    /// <summary>
    /// A circuit: the loads it holds and the panel that feeds it. Its electrical values are its built-in parameters
    /// (the host computes them; in the stand-in they are the values set on those parameters).
    /// </summary>
    public class ElectricalSystem : Element
    {
        private readonly List<ElementId> _elementIds = new List<ElementId>();
        private FamilyInstance _baseEquipment;

        private ElectricalSystem(ElectricalSystemType systemType)
        {
            SystemType = systemType;
            Category = Category.Of(BuiltInCategory.OST_ElectricalCircuit);
        }

        public static ElectricalSystem Create(Document document, IList<ElementId> electricalComponents, ElectricalSystemType electricalSystemType)
        {
            if (electricalComponents == null || electricalComponents.Count == 0)
                throw new ArgumentException("A circuit needs at least one element.", nameof(electricalComponents));
            var system = new ElectricalSystem(electricalSystemType);
            document.AddElement(system);
            foreach (var id in electricalComponents)
            {
                if (!(document.GetElement(id) is FamilyInstance instance) || instance.MEPModel == null)
                    throw new ArgumentException("Only electrical family instances go into a circuit.", nameof(electricalComponents));
                system._elementIds.Add(id);
            }
            system.Name = (system.Document.Elements.OfType<ElectricalSystem>().Count()).ToString();
            system.get_Parameter(BuiltInParameter.RBS_ELEC_CIRCUIT_NUMBER).Set(system.Name);
            return system;
        }

        public ElectricalSystemType SystemType { get; }

        internal bool HasElement(Element element) => _elementIds.Contains(element.Id);

        public ElementSet Elements
        {
            get
            {
                var set = new ElementSet();
                foreach (var element in _elementIds.Select(Document.GetElement).Where(e => e != null))
                    set.Insert(element);
                return set;
            }
        }

        public bool AddToCircuit(ElementSet components)
        {
            foreach (Element element in components)
                if (!_elementIds.Contains(element.Id))
                {
                    var id = element.Id;
                    RecordChange(() => _elementIds.Remove(id));
                    _elementIds.Add(id);
                }
            return true;
        }

        public void RemoveFromCircuit(ElementSet components)
        {
            foreach (Element element in components)
            {
                int index = _elementIds.IndexOf(element.Id);
                if (index < 0)
                    continue;
                var id = element.Id;
                RecordChange(() => _elementIds.Insert(index, id));
                _elementIds.RemoveAt(index);
            }
        }

        public FamilyInstance BaseEquipment => _baseEquipment;

        public void SelectPanel(FamilyInstance panel)
        {
            if (!(panel?.MEPModel is ElectricalEquipment))
                throw new ArgumentException("The panel must be electrical equipment.", nameof(panel));
            var old = _baseEquipment;
            RecordChange(() => _baseEquipment = old);
            _baseEquipment = panel;
            get_Parameter(BuiltInParameter.RBS_ELEC_CIRCUIT_PANEL_PARAM).Set(((ElectricalEquipment)panel.MEPModel).PanelName);
        }

        public void DisconnectPanel()
        {
            var old = _baseEquipment;
            RecordChange(() => _baseEquipment = old);
            _baseEquipment = null;
        }

        private double D(BuiltInParameter p) => get_Parameter(p).AsDouble();
        private string S(BuiltInParameter p) => get_Parameter(p).AsString() ?? string.Empty;
        private int I(BuiltInParameter p) => get_Parameter(p).AsInteger();

        public string CircuitNumber => S(BuiltInParameter.RBS_ELEC_CIRCUIT_NUMBER);
        public string LoadName { get => S(BuiltInParameter.RBS_ELEC_CIRCUIT_NAME); set => get_Parameter(BuiltInParameter.RBS_ELEC_CIRCUIT_NAME).Set(value); }
        public string PanelName => _baseEquipment != null ? ((ElectricalEquipment)_baseEquipment.MEPModel).PanelName : S(BuiltInParameter.RBS_ELEC_CIRCUIT_PANEL_PARAM);
        public string WireSizeString => S(BuiltInParameter.RBS_ELEC_CIRCUIT_WIRE_SIZE_PARAM);
        public string LoadClassifications => S(BuiltInParameter.RBS_WIRE_CIRCUIT_LOAD_NAME);
        public WireType WireType => Document.GetElement(get_Parameter(BuiltInParameter.RBS_ELEC_CIRCUIT_WIRE_TYPE_PARAM).AsElementId()) as WireType;
        public bool BalancedLoad => SystemType == ElectricalSystemType.PowerBalanced || I(BuiltInParameter.RBS_ELEC_BALANCED_LOAD) == 1;
        public double PowerFactor => D(BuiltInParameter.RBS_ELEC_POWER_FACTOR);
        public double VoltageDrop => D(BuiltInParameter.RBS_ELEC_VOLTAGE_DROP_PARAM);
        public double Voltage => D(BuiltInParameter.RBS_ELEC_VOLTAGE);
        public double Rating => D(BuiltInParameter.RBS_ELEC_CIRCUIT_RATING_PARAM);
        public double Length => D(BuiltInParameter.RBS_ELEC_CIRCUIT_LENGTH_PARAM);
        public int StartSlot => I(BuiltInParameter.RBS_ELEC_CIRCUIT_START_SLOT);
        public int PolesNumber => I(BuiltInParameter.RBS_ELEC_NUMBER_OF_POLES);
        public int RunsNumber { get; set; } = 1;
        public int HotConductorsNumber { get; set; } = 1;
        public int NeutralConductorsNumber { get; set; } = 1;
        public int GroundConductorsNumber { get; set; } = 1;
        public double TrueCurrent => D(BuiltInParameter.RBS_ELEC_TRUE_CURRENT_PARAM);
        /// <summary>
        /// Each phase current returns the whole circuit's true current in this stub, while Revit
        /// reports the current on that phase.
        /// </summary>
        public double TrueCurrentPhaseA => TrueCurrent;
        public double TrueCurrentPhaseB => TrueCurrent;
        public double TrueCurrentPhaseC => TrueCurrent;
        public double TrueLoad => D(BuiltInParameter.RBS_ELEC_TRUE_LOAD);
        public double TrueLoadPhaseA => D(BuiltInParameter.RBS_ELEC_TRUE_LOAD_PHASE_A);
        public double TrueLoadPhaseB => D(BuiltInParameter.RBS_ELEC_TRUE_LOAD_PHASE_B);
        public double TrueLoadPhaseC => D(BuiltInParameter.RBS_ELEC_TRUE_LOAD_PHASE_C);
        public double ApparentCurrent => D(BuiltInParameter.RBS_ELEC_APPARENT_CURRENT_PARAM);
        public double ApparentCurrentPhaseA => D(BuiltInParameter.RBS_ELEC_APPARENT_CURRENT_PHASE_A_PARAM);
        public double ApparentCurrentPhaseB => D(BuiltInParameter.RBS_ELEC_APPARENT_CURRENT_PHASE_B_PARAM);
        public double ApparentCurrentPhaseC => D(BuiltInParameter.RBS_ELEC_APPARENT_CURRENT_PHASE_C_PARAM);
        public double ApparentLoad => D(BuiltInParameter.RBS_ELEC_APPARENT_LOAD);
        /// <summary>
        /// Each phase apparent load returns the whole circuit's apparent load in this stub, while
        /// Revit reports the load on that phase; the true loads above do read their own per-phase
        /// parameters.
        /// </summary>
        public double ApparentLoadPhaseA => ApparentLoad;
        public double ApparentLoadPhaseB => ApparentLoad;
        public double ApparentLoadPhaseC => ApparentLoad;
    }

    public class ElectricalSystemSet : IEnumerable
    {
        private readonly List<ElectricalSystem> _items = new List<ElectricalSystem>();
        public int Size => _items.Count;
        public bool IsEmpty => _items.Count == 0;
        public bool Insert(ElectricalSystem item) { if (_items.Contains(item)) return false; _items.Add(item); return true; }
        public bool Contains(ElectricalSystem item) => _items.Contains(item);
        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }

    /// <summary>The MEP model of a lighting fixture.</summary>
    public class LightingFixture : MEPModel
    {
        internal LightingFixture(FamilyInstance owner) : base(owner) { }
    }

    /// <summary>The MEP model of a lighting device (switch, sensor).</summary>
    public class LightingDevice : MEPModel
    {
        internal LightingDevice(FamilyInstance owner) : base(owner) { }
    }

    /// <summary>The MEP model of other electrical loads (fixtures, devices, mechanical equipment).</summary>
    public class ElectricalConsumer : MEPModel
    {
        internal ElectricalConsumer(FamilyInstance owner) : base(owner) { }
    }

    /// <summary>A wire type: its material's temperature rating gives the sizes it comes in.</summary>
    public class WireType : ElementType
    {
        private WireTemperatureRatingType _temperatureRating;

        public WireTemperatureRatingType TemperatureRating
        {
            get => _temperatureRating;
            set
            {
                var old = _temperatureRating;
                RecordChange(() => _temperatureRating = old);
                _temperatureRating = value;
            }
        }

        public static WireType Create(Document document, string name)
        {
            var type = new WireType { Category = Category.Of(BuiltInCategory.OST_Wire) };
            document.AddElement(type);
            type.Name = name;
            return type;
        }
    }

    /// <summary>A temperature rating of a wire material, with the wire sizes of that rating.</summary>
    public class WireTemperatureRatingType : ElementType
    {
        private readonly List<WireSize> _sizes = new List<WireSize>();

        public static WireTemperatureRatingType Create(Document document, string name)
        {
            var type = document.AddElement(new WireTemperatureRatingType());
            type.Name = name;
            return type;
        }

        public WireSizeSet WireSizes => new WireSizeSet(_sizes);

        public WireSize AddWireSize(double ampacity, string size, double diameter, bool usedByService)
        {
            if (_sizes.Any(w => w.Size == size))
                throw new Exceptions.ArgumentException($"The rating already has the size {size}.");
            var wireSize = new WireSize(ampacity, diameter, size, usedByService);
            RecordChange(() => _sizes.Remove(wireSize));
            _sizes.Add(wireSize);
            return wireSize;
        }
    }

    public class WireSize
    {
        internal WireSize(double ampacity, double diameter, string size, bool inUse)
        {
            Ampacity = ampacity;
            Diameter = diameter;
            Size = size;
            InUse = inUse;
        }

        public double Ampacity { get; }
        public double Diameter { get; }
        public string Size { get; }
        public bool InUse { get; }
    }

    public class WireSizeSet : IEnumerable
    {
        private readonly List<WireSize> _items;
        internal WireSizeSet(IEnumerable<WireSize> items) { _items = items.ToList(); }
        public int Size => _items.Count;
        public bool IsEmpty => _items.Count == 0;
        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }
}

namespace Autodesk.Revit.DB.Lighting
{
    public abstract class InitialIntensity
    {
        protected InitialIntensity(double value) { InitialIntensityValue = value; }
        public double InitialIntensityValue { get; }
    }

    public class InitialFluxIntensity : InitialIntensity
    {
        public InitialFluxIntensity(double flux) : base(flux) { Flux = flux; }
        public double Flux { get; }
    }

    public class LossFactor
    {
        public LossFactor(double value) { LossFactorValue = value; }
        public double LossFactorValue { get; }
    }

    /// <summary>The photometric data of a lighting type, kept per family symbol.</summary>
    public class LightType
    {
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<FamilySymbol, LightType> Types =
            new System.Runtime.CompilerServices.ConditionalWeakTable<FamilySymbol, LightType>();

        private InitialIntensity _initialIntensity = new InitialFluxIntensity(0);
        private LossFactor _lossFactor = new LossFactor(1);

        /// <summary>The light type of a lighting fixture instance's symbol, or null for other elements.</summary>
        public static LightType GetLightTypeFromInstance(Document document, ElementId instanceId)
        {
            if (!(document.GetElement(instanceId) is FamilyInstance instance) || !(instance.MEPModel is Electrical.LightingFixture))
                return null;
            return Types.GetValue(instance.Symbol, _ => new LightType());
        }

        public static LightType GetLightType(Document document, ElementId typeId) =>
            document.GetElement(typeId) is FamilySymbol symbol ? Types.GetValue(symbol, _ => new LightType()) : null;

        public InitialIntensity GetInitialIntensity() => _initialIntensity;
        public void SetInitialIntensity(InitialIntensity initialIntensity) => _initialIntensity = initialIntensity ?? throw new ArgumentNullException(nameof(initialIntensity));
        public LossFactor GetLossFactor() => _lossFactor;
        public void SetLossFactor(LossFactor lossFactor) => _lossFactor = lossFactor ?? throw new ArgumentNullException(nameof(lossFactor));
    }

    /// <summary>The light source of a lighting family document.</summary>
    public class LightFamily
    {
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Document, LightFamily> Families =
            new System.Runtime.CompilerServices.ConditionalWeakTable<Document, LightFamily>();

        private Transform _lightSourceTransform = Transform.Identity;

        public static LightFamily GetLightFamily(Document document)
        {
            if (document == null || !document.IsFamilyDocument)
                throw new ArgumentException("A light family comes from a family document.", nameof(document));
            return Families.GetValue(document, _ => new LightFamily());
        }

        public Transform GetLightSourceTransform() => new Transform(_lightSourceTransform);
        public void SetLightSourceTransform(Transform transform) => _lightSourceTransform = transform ?? throw new ArgumentNullException(nameof(transform));
    }
}
