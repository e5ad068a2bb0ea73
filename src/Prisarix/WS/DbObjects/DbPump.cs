using Prisarix.Data;
using Prisarix.PipingDB.Localization;

namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// A pump of the catalogue: the flow it delivers and the head it gives at that flow.
    /// </summary>
    [DataType(Name = "Pump", Text = PipingDBLocalizationDictionary.Pump)]
    public sealed class DbPump : DbPipingDeviceBase
    {
        /// <summary>The empty pump that stands for a reference that could not be read.</summary>
        public static IDbObject EmptyObjRef { get; private set; }

        /// <inheritdoc />
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }

        /// <summary>The flow the pump delivers, m³/h.</summary>
        [DataFieldPrimitive(Name = "Feed", Text = PipingDBLocalizationDictionary.PumpConsumption85)]
        public double Feed { get; set; }

        /// <summary>The head (pressure) the pump gives at <see cref="Feed"/>, m.</summary>
        [DataFieldPrimitive(Name = "Pressure", Text = PipingDBLocalizationDictionary.PumpPressure82)]
        public double Pressure { get; set; }

        /// <summary>The pump's head: the catalogue's <see cref="Pressure"/>.</summary>
        public double Head => Pressure;
    }
}
