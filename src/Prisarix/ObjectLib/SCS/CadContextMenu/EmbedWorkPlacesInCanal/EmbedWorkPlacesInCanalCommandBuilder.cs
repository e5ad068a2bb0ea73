using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Kit;
using Prisarix.ObjectLib.WireCommon.EmbedObjects;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.SCS.CadContextMenu.EmbedWorkPlacesInCanal
{
    /// <summary>
    /// Класс создающий команду на встраивание вилки в каналы и каналообразующие.
    /// </summary>
    [CommandBuilder]
    public sealed class EmbedWorkPlacesInCanalCommandBuilder : ICommandBuilder
    {
        /// <summary>
        /// Команда на встраивание объектов в каналы.
        /// </summary>
        private readonly IEmbedWorkPlacesInCanalCadCommand _cadCommand;

        /// <summary>
        /// Определяет новый экземпляр класса EmbedWorkPlacesInCanalCommandBuilder с указанной реализацией <see cref="IEmbedWorkPlacesInCanalCadCommand"/>.
        /// </summary>
        /// <param name="cadCommand">Команда на встраивание вилки в каналы и каналообразующие.</param>
        public EmbedWorkPlacesInCanalCommandBuilder(IEmbedWorkPlacesInCanalCadCommand cadCommand)
        {
            Guard.ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));

            _cadCommand = cadCommand;
        }

        /// <summary>
        /// Имя провайдера <see cref="INameable.Name"/>.
        /// </summary>
        public string Name => nameof(EmbedWorkPlacesInCanalCommandBuilder);

        /// <summary>
        /// Метод, который создает команду в контекстном меню для указанных объектов АиК <see cref="ICommandBuilder.GetContextMenuCommands"/>.
        /// </summary>
        /// <param name="objects">Объекты АиК.</param>
        /// <returns>Коллекция команд контекстного меню.</returns>
        public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
        {
            // The group label comes from the platform dictionary, so this item shares the
            // context-menu group with other commands.
            var group = LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.ContextMenu);
            var menuItem = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.EmbedWorkPlacesInCanalMenuItem);

            // The menu item wraps the injected command, so choosing it runs
            // EMBED_WORK_PLACES_IN_CANAL with the current selection.
            var context = new MenuCommand(_cadCommand, menuItem, group);

            // Always returns exactly one item; the objects argument does not affect it, because
            // filtering happens in Support.
            return new List<MenuCommand> { context };
        }

        /// <summary>
        /// Метод, который проверяет, поддерживает ли провайдер создание команд для указанных объектов АиК <see cref="ICommandBuilder.Support"/>.
        /// </summary>
        /// <param name="objects">Объекты АиК.</param>
        /// <returns><see langword="true"/>, если создание команд поддерживается, иначе <see langword="false"/>.</returns>
        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            // Whether the menu item appears is decided by the shared embed checker, not by a check
            // written for workplaces.
            return new EmbedObjectsInCanalCommandSupportChecker().Support(objects);
        }
    }
}
