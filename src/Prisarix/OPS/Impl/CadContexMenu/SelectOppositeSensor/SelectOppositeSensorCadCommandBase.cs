/*
 * Holds the shared behaviour of the opposite-sensor selection commands. Invoke reads the current
 * selection from the open-document service and takes its first object. It passes that object to
 * the complex sensor service together with the complex type TComplex. Subclasses supply only Name;
 * Group and Type are the same for every subclass.
 */
using System.Linq;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.Acad.Objects;
using Prisarix.Guard;
using Prisarix.OPS.Impl.Devices.FireAlarm;
using Prisarix.OPS.Impl.Devices.GuardAlarm;
using Prisarix.OPS.Interfaces.Services;

namespace Prisarix.OPS.Impl.CadContexMenu.SelectOppositeSensor
{
    ///<summary>
    ///  Универсальная команда для выделения сенсоров всех комплексных устройств
    ///</summary>
    ///<typeparam name="TComplex">Тип комплексного устройства</typeparam>
    public abstract class SelectOppositeSensorCadCommandBase<TComplex> : ISelectOppositeSensorCadCommandBase
        where TComplex : AcadComplex
    {
        public abstract string Name { get; }

        protected SelectOppositeSensorCadCommandBase(ICreateComplexSensorService service, ICadOpenService openService)
        {
            // Both dependencies are checked once here, so Invoke can use the fields without
            // further null checks.
            ThrowIf.Argument.IsNull(openService, nameof(openService));
            ThrowIf.Argument.IsNull(service, nameof(service));

            _service = service;
            _openService = openService;
        }

        public string Group => "CONTEXT_MENU_COMMANDS";

        public CadCommandTypeEnum Type => CadCommandTypeEnum.CommandSet;

        /// <summary>
        /// Returns without calling the service when nothing is selected, and throws when the open
        /// service returns a null collection.
        /// </summary>
        public void Invoke()
        {
            var objects = _openService.GetSelectedAcadObjects();
            ThrowIf.Variable.IsNull(objects, nameof(objects));
            // When several objects are selected only the first is used. An empty selection yields
            // null and the command ends quietly.
            var targetObject = objects.FirstOrDefault(); //для удобства выберем первый
            if (targetObject == null)
                return;
            _service.SelectOppositeSensor<TComplex>(targetObject);
        }

        private readonly ICadOpenService _openService;
        private readonly ICreateComplexSensorService _service;
    }
}
