using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Kit;
using Prisarix.ObjectLib.WireCommon.BuildingModel;

namespace Prisarix.ObjectLib.SCS.CadContextMenu.CreateWorkPlacesEvenly
{
    /// <summary>
    /// Client ICadCommand implementation class
    /// </summary>
    [CadCommand]
    public sealed class CreateWorkPlacesEvenlyCadCommand : ICreateWorkPlacesEvenlyCadCommand
    {
        /// <summary>
        /// Сервис автоматического выбора стандартного ящика из базы данных для установки в произвольно выбранное пространство.
        /// </summary>
        private readonly IAutoPlaceWpService _autoPlaceWpService;

        /// <summary>
        /// Сервис открывающий выбранный агуирующий объект.
        /// </summary>
        private readonly ICadOpenService _openService;

        /// <summary>
        /// Конструктор CreateWorkPlacesEvenlyCadCommand
        /// </summary>
        /// <param name="autoPlaceWpService">Реализация сервиса IAutoPlaceWpService.</param>
        /// <param name="openService">Класс открытия объекта</param>
        public CreateWorkPlacesEvenlyCadCommand(IAutoPlaceWpService autoPlaceWpService, ICadOpenService openService)
        {
            Guard.ThrowIf.Argument.IsNull(openService, nameof(openService));
            Guard.ThrowIf.Argument.IsNull(autoPlaceWpService, nameof(autoPlaceWpService));

            _autoPlaceWpService = autoPlaceWpService;
            _openService = openService;
        }

        /// <summary>
        /// Группа к которой относится эта комада
        /// </summary>
        public string Group => "CONTEXT_MENU_COMMANDS";

        /// <summary>
        /// Имя команды
        /// </summary>
        public string Name => "CREATE_WORK_PLACES_EVENLY";

        /// <summary>
        /// Тип команды
        /// </summary>
        public CadCommandTypeEnum Type => CadCommandTypeEnum.NOT_CHECKED_MODEL_OBJECT_COMMAND;

        /// <summary>
        /// Метод выполнения команды
        /// </summary>
        public void Invoke()
        {
            // The selection is re-read when the command runs and may differ from the objects
            // Support saw.
            var objects = _openService.GetSelectedAcadObjects();

            // Fails at once if the open service returned no selection.
            Guard.ThrowIf.Variable.IsNull(objects, nameof(objects));

            // Non-room objects are dropped here. true selects the evenly mode; the rectangle
            // command passes false for the same service.
            _autoPlaceWpService.AutoPlaceWpsInRoom(objects.OfType<IRoomContour>(), true);
        }
    }
}
