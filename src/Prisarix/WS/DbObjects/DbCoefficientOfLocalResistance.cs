using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.Studio.Reflection;

namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// A catalogue table of a pipe series' local resistance coefficients (ζ): for each kind of junction
    /// (elbow, tee, widening ...) and nominal diameter, the coefficient. The rows are the table's children
    /// (<see cref="DbCoefficientOfLocalResistanceRow"/>).
    /// </summary>
    [ItemSerializable]
    [DataType(Name = "CoefficientOfLocalResistance", Text = PipingDBLocalizationDictionary.КоэффициентМестныхСопротивлений)]
    public sealed class DbCoefficientOfLocalResistance : DbKit
    {
        /// <summary>The table's name in the catalogue.</summary>
        [DataFieldPrimitive(Name = "DbName", Main = true)]
        public override string DbName { get; set; } = string.Empty;

        /// <summary>The text shown for the table: its name.</summary>
        public override string Text
        {
            get => DbName;
            set => DbName = value ?? string.Empty;
        }

        /// <summary>The rows of the table.</summary>
        public IReadOnlyList<DbCoefficientOfLocalResistanceRow> Rows => GetChildren<DbCoefficientOfLocalResistanceRow>();

        /// <summary>
        /// The coefficient of the junction kind for the pipe: the row of that kind (matched by the member's
        /// name) whose diameter is nearest the pipe's nominal diameter; 0 when the table has no row of that kind.
        /// </summary>
        public double GetCoefficientOfLocalResistance(IDbPipe pipe, Enum connectionType)
        {
            if (connectionType == null)
                return 0;

            var name = connectionType.ToString();
            var diameter = pipe?.Diameter ?? 0;
            var row = Rows
                .Where(r => string.Equals(r.ConnectionType, name, StringComparison.OrdinalIgnoreCase))
                .OrderBy(r => Math.Abs(r.Diameter - diameter))
                .FirstOrDefault();
            return row?.Coefficient ?? 0;
        }
    }
}
