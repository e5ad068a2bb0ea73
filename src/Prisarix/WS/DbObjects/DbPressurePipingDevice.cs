using Prisarix.Data;
using Prisarix.PipingDB.Localization;

namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// A catalogue item of a pipe line rated for pressure (a fixture): its nominal and operating pressures.
    /// </summary>
    public abstract class DbPressurePipingDevice : DbSizedPipingDevice
    {
        /// <summary>The nominal (conventional) pressure, kgf/cm².</summary>
        [DataFieldPrimitive(Name = "ConventionalPressure", Text = PipingDBLocalizationDictionary.Условное_давление_кгс_см2)]
        public double ConventionalPressure { get; set; }

        /// <summary>The operating pressure, kgf/cm².</summary>
        [DataFieldPrimitive(Name = "OperatingPressure", Text = PipingDBLocalizationDictionary.Рабочее_давление_кгс_см2)]
        public double OperatingPressure { get; set; }
    }
}
