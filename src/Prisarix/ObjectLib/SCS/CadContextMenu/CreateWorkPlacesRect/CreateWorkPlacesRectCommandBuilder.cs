using Prisarix.Acad.CadCommand;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Extensions;
using Prisarix.Kit;
using Prisarix.Platform.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using System.Linq;

namespace Prisarix.ObjectLib.SCS.CadContextMenu.CreateWorkPlacesRect
{
    /// <summary>
    /// Класс создающий команду на размещения ящиков в выбранных комнатах прямогольной формы.
    /// </summary>
    [CommandBuilder]
    public sealed class CreateWorkPlacesRectCommandBuilder : ICommandBuilder
    {

        /// <summary>
        /// Команда на размещение ящиков в выбранных комнатах прямоугольной формы.
        /// </summary>
        private readonly ICreateWorkPlacesRectCadCommand _cadCommand;

        /// <summary>
        /// Определяет новый экземпляр класса CreateWorkPlacesRectCommandBuilder с указанной реализацией <see cref="ICreateWorkPlacesRectCadCommand"/>.
        /// </summary>
        /// <param name="cadCommand">Команда на размещение ящиков в выбранных комнатах прямоугольной формы.</param>
        public CreateWorkPlacesRectCommandBuilder(ICreateWorkPlacesRectCadCommand cadCommand)
        {
            Guard.ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));
            _cadCommand = cadCommand;
        }

        /// <summary>
        /// Имя провайдера <see cref="INameable.Name"/>.
        /// </summary>
        public string Name => nameof(CreateWorkPlacesRectCommandBuilder);

        /// <summary>
        /// Метод, который создает команду в контекстном меню для указанных объектов АиК <see cref="ICommandBuilder.GetContextMenuCommands(ReadOnlyCollection{IAcadObject})"/>.
        /// </summary>
        /// <param name="objects">Объекты АиК.</param>
        /// <returns>Коллекция команд контекстного меню.</returns>
        public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
        {
            // Labels are localized on every call, so a change of UI language shows in the next
            // menu that opens.
            var commandLabel = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.CreateWorkPlacesRectangleMenuItem);
            var groupLabel = LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.ContextMenu);
            
            // Wraps the injected rectangle command; the objects argument does not affect the item
            // built.
            var context = new MenuCommand(_cadCommand, commandLabel, groupLabel);
            
            return new List<MenuCommand> { context };
        }

        /// <summary>
        /// Метод, который проверяет, поддерживает ли провайдер создание команд для указанных объектов АиК <see cref="ICommandBuilder.Support(ReadOnlyCollection{IAcadObject})"/>.
        /// </summary>
        /// <param name="objects">Объекты АиК.</param>
        /// <returns><see langword="true"/>, если создание команд поддерживается, иначе <see langword="false"/>.</returns>
        /// <remarks><see langword="false" />, если не выбрано ни одной <see cref="IRoomContour"/> или контур одной из <see cref="IRoomContour"/> состоит не из одного прямоугольника.</remarks>
        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));

            // The item is offered only when the selection is non-empty, every object is a room
            // contour, and each contour consists of exactly one rectangle. For example, an
            // L-shaped room made of two rectangles hides the item for the whole selection.
            return !objects.IsEmpty() && objects.All(o => o is IRoomContour) && objects.OfType<IRoomContour>().All(r => r.CountourRectArray.Count().Equals(1));
        }
    }
}
