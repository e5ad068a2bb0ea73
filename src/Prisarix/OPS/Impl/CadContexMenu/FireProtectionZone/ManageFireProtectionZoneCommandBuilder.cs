/*
 * Builds fire protection zone menu items for a selection of contours. Support admits a selection
 * only when every object carries an IOpsFireProtectionZoneExtension. GetContextMenuCommands then
 * joins three lazily evaluated groups: one add item per zone type from the provider, one delete
 * item per distinct zone type found on the selection, and one highlight item per distinct zone
 * found there. The four injected collaborators are fixed at construction and shared by every call,
 * and no other state is kept.
 */
using JetBrains.Annotations;

using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.CAE.Localization;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Module.FireProtectionZone;
using Prisarix.OPS.OpsContours;
using Prisarix.Platform.Localization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Prisarix.OPS.Impl.CadContexMenu.FireProtectionZone
{
    /// <summary>
    /// Строитель команд контекстного меню управления зонами противопожарной защиты
    /// </summary>
    [CommandBuilder]
    [UsedImplicitly]
    public sealed class ManageFireProtectionZoneCommandBuilder : ICommandBuilder
    {
        /// <summary>
        /// Every add item carries this same command and differs only by the zone type passed with
        /// it.
        /// </summary>
        private readonly ICreateFireProtectionZoneCommand _createFireProtectionZoneCommand;
        private readonly IDeleteFireProtectionZoneCommand _deleteFireProtectionZoneCommand;
        /// <summary>
        /// The Select over it is deferred, so the provider is queried each time the add items are
        /// enumerated, not when GetContextMenuCommands returns.
        /// </summary>
        private readonly IFireProtectionZoneTypesProvider _fireProtectionZoneTypesProvider;
        private readonly IHighlightFireProtectionZoneCommand _highlightFireProtectionZoneCommand;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="createFireProtectionZoneCommand">Команда отрисовки/создания зоны противопожарной защиты</param>
        /// <param name="deleteFireProtectionZoneCommand">Команда удаления зоны противопожарной защиты</param>
        /// <param name="highlightFireProtectionZoneCommand">Команда выделения зоны противопожарной защиты</param>
        /// <param name="fireProtectionZoneTypesProvider">Провайдер с зонами противопожарной защиты</param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="createFireProtectionZoneCommand"/> - <see langword="null"/></para>
        /// <para>- или -</para>
        /// <para><paramref name="deleteFireProtectionZoneCommand"/> - <see langword="null"/></para>
        /// <para>- или -</para>
        /// <para><paramref name="highlightFireProtectionZoneCommand"/> - <see langword="null"/></para>
        /// <para>- или -</para>
        /// <para><paramref name="fireProtectionZoneTypesProvider"/> - <see langword="null"/></para>
        /// </exception>
        public ManageFireProtectionZoneCommandBuilder(ICreateFireProtectionZoneCommand createFireProtectionZoneCommand, IDeleteFireProtectionZoneCommand deleteFireProtectionZoneCommand, IHighlightFireProtectionZoneCommand highlightFireProtectionZoneCommand, IFireProtectionZoneTypesProvider fireProtectionZoneTypesProvider)
        {
            // Each collaborator is checked before any assignment, and a null one throws and stops
            // construction.
            Guard.ThrowIf.Argument.IsNull(createFireProtectionZoneCommand, nameof(createFireProtectionZoneCommand));
            Guard.ThrowIf.Argument.IsNull(deleteFireProtectionZoneCommand, nameof(deleteFireProtectionZoneCommand));
            Guard.ThrowIf.Argument.IsNull(highlightFireProtectionZoneCommand, nameof(highlightFireProtectionZoneCommand));
            Guard.ThrowIf.Argument.IsNull(fireProtectionZoneTypesProvider, nameof(fireProtectionZoneTypesProvider));

            _createFireProtectionZoneCommand = createFireProtectionZoneCommand;
            _deleteFireProtectionZoneCommand = deleteFireProtectionZoneCommand;
            _highlightFireProtectionZoneCommand = highlightFireProtectionZoneCommand;
            _fireProtectionZoneTypesProvider = fireProtectionZoneTypesProvider;
        }

        #region INameable Members - Свойства

        /// <inheritdoc/>
        [NotNull]
        public string Name => nameof(ManageFireProtectionZoneCommandBuilder);

        /// <inheritdoc/>
        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            // An empty selection passes because the loop never runs. A null entry, or any object
            // without the extension, rejects the whole selection at once.
            foreach (var o in objects)
            {
                if (o?.GetExtension<IOpsFireProtectionZoneExtension>() == null)
                {
                    return false;
                }
            }

            return true;
        }
        #endregion

        #region ICommandBuilder Members - Методы

        /// <inheritdoc/>
        public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
        {
            // Only the argument is checked eagerly. The joined sequence is deferred, so extensions
            // and zone types are read when the caller enumerates it, in the order add, delete,
            // highlight.
            Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));

            return GetCreateContextMenuCommands()
                .Concat(GetDeleteContextMenuCommands(objects))
                .Concat(GetHighlightContextMenuCommands(objects));
        }
        #endregion

        #region Private Methods - Закрытые методы

        private IEnumerable<MenuCommand> GetCreateContextMenuCommands()
        {
            // The zone type serves both as the header and as the trailing argument. The group text
            // joins the localized zone and add strings with a slash, in the same form as the
            // delete and highlight groups.
            var result = _fireProtectionZoneTypesProvider.GetZoneTypes().Select(zoneType=> new MenuCommand(_createFireProtectionZoneCommand, zoneType, LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.OPS_FIRE_PROTECTION_ZONE) + "/" + LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.ADD), zoneType));
            return result;
        }

        private IEnumerable<MenuCommand> GetDeleteContextMenuCommands(IEnumerable<IAcadObject> objects)
        {
            return GetDeleteFireProtectionZoneData(objects).Select(zone => new MenuCommand(_deleteFireProtectionZoneCommand, zone, LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.OPS_FIRE_PROTECTION_ZONE) + "/" + LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.DELETE), zone));
        }

        /// <summary>
        /// Gathers zone types across every selected extension. Objects without an extension are
        /// dropped by SelectNotNull, duplicates collapse, and blank types are removed last. For
        /// example, types A and B on one contour plus B and a blank type on another yield A and B,
        /// so there are two delete items.
        /// </summary>
        private IEnumerable<string> GetDeleteFireProtectionZoneData(IEnumerable<IAcadObject> objects)
        {
            IEnumerable<string> result = objects.SelectNotNull(contour => contour?.GetExtension<IOpsFireProtectionZoneExtension>())
                                                .SelectMany(extension => extension.FireZones.Select(fireZone => fireZone.ZoneType))
                                                .Distinct()
                                                .Where(zoneType => !string.IsNullOrWhiteSpace(zoneType));
            return result;
        }

        /// <summary>
        /// FireProtectionZoneComparer serves both for deduplication and for ordering, so the items
        /// come out sorted by its rules. Null zones and zones with a blank type or name are
        /// filtered after that. Each remaining zone's ToString becomes the header, and its type and
        /// name are passed on with it.
        /// </summary>
        private IEnumerable<MenuCommand> GetHighlightContextMenuCommands(IEnumerable<IAcadObject> objects)
        {
            IEnumerable<MenuCommand> result = objects.SelectNotNull(contour => contour?.GetExtension<IOpsFireProtectionZoneExtension>())
                                                            .SelectMany(extension => extension.FireZones.Select(fireZone => fireZone))
                                                            .Distinct(new FireProtectionZoneComparer())
                                                            .OrderBy(z => z, new FireProtectionZoneComparer())
                                                            .Where(zoneType => zoneType != null && !string.IsNullOrWhiteSpace(zoneType.ZoneType) && !string.IsNullOrWhiteSpace(zoneType.ZoneName))
                                                            .Select(zone => new MenuCommand(_highlightFireProtectionZoneCommand, zone.ToString(), LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.OPS_FIRE_PROTECTION_ZONE) + "/" + LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.HIGHLIGHT_IN_CAD), zone.ZoneType, zone.ZoneName));
            return result;
        }
        #endregion
    }
}
