using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.Studio.Reflection;

namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// A catalogue table of a pipe series' friction losses and coolant velocities: for each nominal
    /// diameter and coolant temperature, the loss per metre and the velocity at given coolant flows. The
    /// rows are the table's children (<see cref="DbPipePreassureLossRow"/>).
    /// </summary>
    [ItemSerializable]
    [DataType(Name = "PipePreassureLoss", Text = PipingDBLocalizationDictionary.ГидравлическоеСопротивлениеМетра)]
    public sealed class DbPipePreassureLoss : DbKit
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
        public IReadOnlyList<DbPipePreassureLossRow> Rows => GetChildren<DbPipePreassureLossRow>();

        /// <summary>
        /// The friction loss per metre (Pa/m) of the coolant flow (kg/h) in the pipe at the feed temperature;
        /// 0 when the table has no row for the pipe's diameter.
        /// </summary>
        public double GetPreassureLossForFriction(IDbPipe pipe, double coolantFlow, double feedTemperature)
        {
            // Friction loss grows with the square of the flow outside the table's range.
            return Interpolate(pipe, coolantFlow, feedTemperature, row => row.PreassureLoss, 2);
        }

        /// <summary>
        /// The coolant velocity (m/s) of the flow (kg/h) in the pipe at the feed temperature; 0 when the table
        /// has no row for the pipe's diameter.
        /// </summary>
        public double GetVelocity(IDbPipe pipe, double coolantFlow, double feedTemperature)
        {
            // Velocity is proportional to the flow outside the table's range.
            return Interpolate(pipe, coolantFlow, feedTemperature, row => row.Velocity, 1);
        }

        /// <summary>
        /// Takes the rows of the pipe's nominal diameter at the tabulated temperature nearest the feed
        /// temperature and interpolates the value linearly between the two flows around the given one; past
        /// either end the nearest row is scaled by the flow ratio raised to <paramref name="power"/>.
        /// </summary>
        private double Interpolate(IDbPipe pipe, double coolantFlow, double feedTemperature,
                                   Func<DbPipePreassureLossRow, double> value, int power)
        {
            if (pipe == null || coolantFlow <= 0)
                return 0;

            var pipeRows = Rows.Where(r => Math.Abs(r.Diameter - pipe.Diameter) < 1e-6 && r.CoolantFlow > 0).ToList();
            if (pipeRows.Count == 0)
                return 0;

            var temperature = pipeRows
                .Select(r => r.Temperature)
                .OrderBy(t => Math.Abs(t - feedTemperature))
                .First();
            var rows = pipeRows
                .Where(r => Math.Abs(r.Temperature - temperature) < 1e-6)
                .OrderBy(r => r.CoolantFlow)
                .ToList();

            var first = rows[0];
            if (coolantFlow <= first.CoolantFlow)
                return value(first) * Math.Pow(coolantFlow / first.CoolantFlow, power);

            var last = rows[rows.Count - 1];
            if (coolantFlow >= last.CoolantFlow)
                return value(last) * Math.Pow(coolantFlow / last.CoolantFlow, power);

            for (var i = 1; i < rows.Count; i++)
            {
                var upper = rows[i];
                if (coolantFlow > upper.CoolantFlow)
                    continue;

                var lower = rows[i - 1];
                var span = upper.CoolantFlow - lower.CoolantFlow;
                if (span <= 0)
                    return value(upper);
                return value(lower) + (value(upper) - value(lower)) * (coolantFlow - lower.CoolantFlow) / span;
            }

            return value(last);
        }
    }
}
