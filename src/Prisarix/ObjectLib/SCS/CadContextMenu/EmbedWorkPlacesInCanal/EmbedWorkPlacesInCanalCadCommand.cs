using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.Kit;
using Prisarix.ObjectLib.WireCommon.EmbedObjects;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.SCS.CadContextMenu.EmbedWorkPlacesInCanal
{
    /// <summary>
    /// Команда на встраивание вилки в каналы и каналообразующие элементы.
    /// </summary>
    [CadCommand]
    public sealed class EmbedWorkPlacesInCanalCadCommand : IEmbedWorkPlacesInCanalCadCommand
    {
        /// <summary>
        /// Сервис встраивания вилки в каналы и каналообразующие элементы.
        /// </summary>
        private readonly IEmbedObjectInCanalService _embedObjectInCanalService;

        /// <summary>
        /// Сервис открывающий выбранный агуирующий объект.
        /// </summary>
        private readonly ICadOpenService _openService;

        /// <summary>
        /// Определяет новый экземпляр класса EmbedWorkPlacesInCanalCadCommand с указанной реализацией <see cref="ICadOpenService"/> и <see cref="IEmbedObjectInCanalService"/>.
        /// </summary>
        /// <param name="embedObjectInCanalService">Сервис встраивания объектов в каналы.</param>
        /// <param name="openService">Сервис открывающий выбранный агуирующий объект.</param>
        public EmbedWorkPlacesInCanalCadCommand(IEmbedObjectInCanalService embedObjectInCanalService, ICadOpenService openService)
        {
            Guard.ThrowIf.Argument.IsNull(openService, nameof(openService));
            Guard.ThrowIf.Argument.IsNull(embedObjectInCanalService, nameof(embedObjectInCanalService));

            _embedObjectInCanalService = embedObjectInCanalService;
            _openService = openService;
        }

        /// <summary>
        /// Группа команд, к которой относится команда, <see cref="ICadCommand.Group" />.
        /// </summary>
        public string Group => "CONTEXT_MENU_COMMANDS";

        /// <summary>
        /// Имя команды, <see cref="ICadCommand.Name" />.
        /// </summary>
        public string Name => "EMBED_WORK_PLACES_IN_CANAL";

        /// <summary>
        /// Тип команды, <see cref="ICadCommand.Type" />.
        /// </summary>
        public CadCommandTypeEnum Type => CadCommandTypeEnum.NOT_CHECKED_MODEL_OBJECT_COMMAND;

        /// <summary>
        /// Метод исполняющий команду, <see cref="ICadCommand.Invoke" />.
        /// </summary>
        public void Invoke()
        {
            // Receives the whole current selection; filtering for ScsWorkPlace is left to the
            // action's type argument.
            var objList = _openService.GetSelectedAcadObjects();
            // The generic argument limits embedding to workplace boxes; the same action type
            // serves other embeddable objects.
            var action = new EmbedObjectsInCanalCommandAction<ScsWorkPlace>(_embedObjectInCanalService);
            // Canal lookup and the embedding itself are done by the injected embed service through
            // this action.
            action.Invoke(objList);
        }
    }
}
