using Prisarix.CAE;

namespace Prisarix.ObjectLib.ESN
{
    /// <summary>
    /// Wire on the schema with cable data and calculated values.
    /// </summary>
    public interface ISchemaWire : ISchemaNetWireValues, ILabeledObject
    {
        /// <summary>
        /// Core composition of the cable, as text.
        /// </summary>
        string CableThreads { get; }

        /// <summary>
        ///     Обозначение кабеля
        /// </summary>
        string CableName { get; }

        /// <summary>
        ///     Допустимая токовая нагрузка
        /// </summary>
        string CableIlong { get; }

        /// <summary>
        ///     Потеря напряжения, ΔU,%
        /// </summary>
        double DeltaU { get; }

        /// <summary>
        ///     Расчетный ток, Iр, А
        /// </summary>
        double ICalc { get; }
    }
}
