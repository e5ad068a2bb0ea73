using Prisarix.WS.DbObjects;
using Prisarix.PipingDB.Valves;

namespace Prisarix.Piping.Common.Equipment
{
    /// <summary>
    /// Провайдер типа сопротивления
    /// </summary>
    public interface IResistanceTypeAndIsEnableProvider
    {
        /// <summary>
        /// Тип сопротивления
        /// </summary>
        LocalResistanceType ResistanceType { get; }

        /// <summary>
        /// Учитывать в гидравлическом расчете
        /// </summary>
        bool IsEnable { get; set; }
    }
}
