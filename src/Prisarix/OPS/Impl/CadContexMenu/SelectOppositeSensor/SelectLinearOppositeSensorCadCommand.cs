/*
 * Binds the generic opposite-sensor selection command to the OpsLinearFpsComplex type, so invoking
 * it asks the complex sensor service for the opposite sensor of a linear complex. The linear
 * sender and receiver menu builders receive it through ISelectLinearOppositeSensorCadCommand.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.OPS.Impl.Devices.FireAlarm;
using Prisarix.OPS.Interfaces.Services;

namespace Prisarix.OPS.Impl.CadContexMenu.SelectOppositeSensor
{
    [CadCommand]
    public sealed class SelectLinearOppositeSensorCadCommand :
        SelectOppositeSensorCadCommandBase<OpsLinearFpsComplex>, ISelectLinearOppositeSensorCadCommand
    {
        public SelectLinearOppositeSensorCadCommand(ICreateComplexSensorService service,
            ICadOpenService openService) : base(service,
            openService)
        {
        }

        /// <summary>
        /// Fixed identifier that fulfils the abstract Name required by the base command.
        /// </summary>
        public override string Name => "SELECT_LINEAR_OPPOSITE_SENSOR";
    }
}
