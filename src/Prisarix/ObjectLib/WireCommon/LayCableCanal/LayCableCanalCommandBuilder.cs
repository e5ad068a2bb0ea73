/*
 * Supplies the cable canal entry for the CAD context menu. Support asks
 * LayCableCanalCommandSupportChecker whether the entry applies to the selected objects.
 * GetContextMenuCommands wraps the injected CAD command in a single MenuCommand with localized
 * captions.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.WireCommon.LayCableCanal
{
    using Acad.CadContextMenu;
    using Acad.CadCommand;

    [CommandBuilder]
    public sealed class LayCableCanalCommandBuilder : ICommandBuilder
    {
        private readonly ILayCableCanalCadCommand _cadCommand;

        public LayCableCanalCommandBuilder(ILayCableCanalCadCommand cadCommand)
        {
            Guard.ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));
            _cadCommand = cadCommand;
        }

        public string Name => nameof(LayCableCanalCommandBuilder);

        public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
        {
            // Both captions are looked up on each call, so they follow the current localization.
            // The owner name comes from the platform dictionary and the command name from the
            // WireCommon one.
            var ownerName = LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.LOCALIZATION_DICTIONARY_TEXT_pgohkcpsalvwrlvgmgluzgazumcfmfolhqcmcozl);
            var commandName = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.LOCALIZATION_DICTIONARY_TEXT_gpxszauhfjzgqrzvtoonvanoqzmpmgrfzuwmrtkegbeoqhqdjcjepqlurflkdiooerilvtjnqgtljfhmm);
            var command = new MenuCommand(_cadCommand, commandName, ownerName);
            return new List<MenuCommand>() { command };
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            var checker = new LayCableCanalCommandSupportChecker();
            return checker.Support(objects);
        }
    }
}
