using Prisarix.Kit.Reflection;
using Prisarix.WS.DbObjects;

namespace Prisarix.Heating.Nets.Calc;

using Prisarix.CAE.Model.Markers;
using Prisarix.Data;

/// <summary> Содержит методы расчета только данных расчета помещения. </summary>
public interface IHeatingRoomExtension
{
    /// <summary>Рассчитывает тепловую мощность нагревательных приборов,
    /// лежащих на тепловой сети.</summary>
    void CalcHeatForHeatingDevices();
}
