// Stand-in for Xbim, written from the callers: unit factors read from the project's units.
using System.Linq;
using Xbim.Common;
using Xbim.Ifc4.Interfaces;

namespace Xbim.Ifc
{
    internal sealed class ModelFactors : IModelFactors
    {
        private readonly IfcStore _store;

        public ModelFactors(IfcStore store)
        {
            _store = store;
        }

        /// <summary>
        /// From the SI length unit of the project, e.g. 0.001 for MILLI METRE; 1 when the model has
        /// no project or no SI length unit.
        /// </summary>
        public double LengthToMetresConversionFactor
        {
            get
            {
                var project = _store.Instances.FirstOrDefault<IIfcProject>();
                var lengthUnit = project?.UnitsInContext?.Units.OfType<IIfcSIUnit>()
                    .FirstOrDefault(u => u.UnitType == IfcUnitEnum.LENGTHUNIT);
                if (lengthUnit == null)
                    return 1.0;
                return lengthUnit.Prefix.HasValue ? PrefixFactor(lengthUnit.Prefix.Value) : 1.0;
            }
        }

        private static double PrefixFactor(IfcSIPrefix prefix)
        {
            switch (prefix)
            {
                case IfcSIPrefix.EXA: return 1e18;
                case IfcSIPrefix.PETA: return 1e15;
                case IfcSIPrefix.TERA: return 1e12;
                case IfcSIPrefix.GIGA: return 1e9;
                case IfcSIPrefix.MEGA: return 1e6;
                case IfcSIPrefix.KILO: return 1e3;
                case IfcSIPrefix.HECTO: return 1e2;
                case IfcSIPrefix.DECA: return 1e1;
                case IfcSIPrefix.DECI: return 1e-1;
                case IfcSIPrefix.CENTI: return 1e-2;
                case IfcSIPrefix.MILLI: return 1e-3;
                case IfcSIPrefix.MICRO: return 1e-6;
                case IfcSIPrefix.NANO: return 1e-9;
                case IfcSIPrefix.PICO: return 1e-12;
                case IfcSIPrefix.FEMTO: return 1e-15;
                default: return 1e-18;
            }
        }
    }
}
