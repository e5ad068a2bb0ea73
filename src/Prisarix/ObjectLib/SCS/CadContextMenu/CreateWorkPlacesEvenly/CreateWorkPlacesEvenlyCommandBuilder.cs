using Prisarix.Acad.CadCommand;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Extensions;
using Prisarix.Kit;
using System.Linq;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.SCS.CadContextMenu.CreateWorkPlacesEvenly
{
    /// <summary>
    /// Класс создающий команду на размещения ящиков в выбранных комнатах равномерно.
    /// </summary>
    [CommandBuilder]
    public sealed class CreateWorkPlacesEvenlyCommandBuilder : ICommandBuilder
    {

        /// <summary>
        /// Команда на размещение ящиков в выбранных комнатах равномерно.
        /// </summary>
        private readonly ICreateWorkPlacesEvenlyCadCommand _cadCommand;

        /// <summary>
        /// Определяет новый экземпляр класса CreateWorkPlacesEvenlyCommandBuilder с указанной реализацией <see cref="ICreateWorkPlacesEvenlyCadCommand"/>.
        /// </summary>
        /// <param name="cadCommand">Команда на размещение ящиков в выбранных комнатах равномерно.</param>
        public CreateWorkPlacesEvenlyCommandBuilder(ICreateWorkPlacesEvenlyCadCommand cadCommand)
        {
            Guard.ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));
            _cadCommand = cadCommand;
        }

        /// <summary>
        /// Имя провайдера <see cref="INameable.Name"/>.
        /// </summary>
        public string Name => nameof(CreateWorkPlacesEvenlyCommandBuilder);

        /// <summary>
        /// Метод, который создает команду в контекстном меню для указанных объектов АиК <see cref="ICommandBuilder.GetContextMenuCommands(ReadOnlyCollection{IAcadObject})"/>.
        /// </summary>
        /// <param name="objects">Объекты АиК.</param>
        /// <returns>Коллекция команд контекстного меню.</returns>
        public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
        {
            // Labels are localized on every call, so they follow the current UI language.
            var commandLabel = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.CreateWorkPlacesEvenlyMenuItem);
            var groupLabel = LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.ContextMenu);
            
            // Wraps the injected evenly command; the objects argument does not affect the item
            // built.
            var context = new MenuCommand(_cadCommand, commandLabel, groupLabel);
            return new List<MenuCommand> { context };
        }

        /// <summary>
        /// Метод, который проверяет, поддерживает ли провайдер создание команд для указанных объектов АиК <see cref="ICommandBuilder.Support(ReadOnlyCollection{IAcadObject})"/>.
        /// </summary>
        /// <param name="objects">Объекты АиК.</param>
        /// <returns><see langword="true"/>, если создание команд поддерживается, иначе <see langword="false"/>.</returns>
        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));

            // Unlike the rectangle builder, any room shape is accepted here. The item appears only
            // for a non-empty selection made up entirely of room contours, so a single extra
            // object hides it.
            return !objects.IsEmpty() && objects.All(o => o is IRoomContour);
        }
    }
}
