using System;
using Prisarix.Data;
using Prisarix.PipingDB.Localization;

namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// A pipe insulation of the catalogue: how it is made, the pipe diameter a serial shell is made for and,
    /// where the catalogue fixes it, its thickness, in millimetres.
    /// </summary>
    [DataType(Name = "Insulation", Text = PipingDBLocalizationDictionary.Insulation)]
    public sealed class Insulation : DbObject
    {
        /// <summary>The empty insulation that stands for a reference that could not be read.</summary>
        public static IDbObject EmptyObjRef { get; private set; }

        /// <inheritdoc />
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }

        /// <inheritdoc />
        [DataFieldPrimitive(Name = "DbName", Main = true)]
        public override string DbName { get; set; } = string.Empty;

        /// <summary>The sort (series) of the insulation.</summary>
        [DataFieldPrimitive(Name = "Sort")]
        public string Sort { get; set; } = string.Empty;

        /// <summary>How the insulation is made.</summary>
        [DataFieldPrimitive(Name = "InsulationStructureType")]
        public InsulationType InsulationStructureType { get; set; }

        /// <summary>The outer pipe diameter a serial shell is made for.</summary>
        [DataFieldPrimitive(Name = "InsulationNominalDiameter")]
        public double InsulationNominalDiameter { get; set; }

        /// <summary>Whether the catalogue fixes the thickness; else the thickness is set on the pipe.</summary>
        [DataFieldPrimitive(Name = "IsInsulationThickness")]
        public bool IsInsulationThickness { get; set; }

        /// <summary>The thickness fixed by the catalogue.</summary>
        [DataFieldPrimitive(Name = "InsulationThickness", Text = PipingDBLocalizationDictionary.Тепловая_изоляция)]
        public double InsulationThickness { get; set; }

        /// <summary>
        /// The volume, m³, of an insulation layer of <paramref name="thickness"/> around a pipe of outer
        /// diameter <paramref name="outDiameter"/> and <paramref name="length"/>, all in millimetres.
        /// </summary>
        public static double GetCylinderVolume(double outDiameter, double thickness, double length)
        {
            if (outDiameter < 0 || thickness <= 0 || length <= 0)
                return 0;

            var outer = outDiameter + 2 * thickness;
            var area = Math.PI / 4 * (outer * outer - outDiameter * outDiameter);
            return area * length / 1e9;
        }
    }
}
