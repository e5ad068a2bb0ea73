/*
 * Offers the context menu item for replacing every UGO of one type, showing it only when the
 * selection passes ChangeAllUgoCommandSupportChecker. The builder's Support method creates a
 * checker for each call, and GetContextMenuCommands wraps the injected command in one menu entry.
 * The checker accepts a non-empty selection of element nodes that are not building model DWG views
 * and that all resolve to the same UGO type id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Localization;
using static Prisarix.Common.Guard.ThrowIf;
using Prisarix.Platform.Localization;


namespace Prisarix.Acad.CadContextMenu.Commands.ChangeUgo
{
    /// <summary>
    /// Uses the same gating as ChangeUgoCommandBuilder, but produces the replace-all entry.
    /// </summary>
    [CommandBuilder]
    public sealed class ChangeAllUgoCommandBuilder : ICommandBuilder
    {
        private readonly IChangeAllUgoCadCommand _cadCommand;
        private readonly IUgoTypes _ugoTypes;

        public ChangeAllUgoCommandBuilder(IChangeAllUgoCadCommand cadCommand, IUgoTypes ugoTypes)
        {
            Argument.IsNull(cadCommand, nameof(cadCommand));
            Argument.IsNull(ugoTypes, nameof(ugoTypes));

            _cadCommand = cadCommand;
            _ugoTypes = ugoTypes;
        }

        public string Name
        {
            get { return "ChangeAllUgoCommandBuilder"; }
        }

        /// <summary>
        /// Ignores the objects and always returns exactly one command. Visibility is decided only
        /// by Support.
        /// </summary>
        public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
        {
            var group = PlatformLocalizationDictionary.USE_THIS_LOCALIZATION_FIGURE_212_211_41_42_43_44_46_48_52_53_54_55_DRAWING_EDITOR_1_2_FOR_PURCHASE_SUBSECTION_IN_EXECUTIVE_INSTALLATION_FIGURES_PLATFORM_SAVE_IFC_1_2_SAVE_IFC_SEGMENTS_EXPORT_TO_NAVIS_WORKS_MULTIDISCIPLINARY.GetLocalizedString();
            var header = CadToolwareLocalizationDictionary.ЗаменитьВсеУГОДанногоТипа.GetLocalizedString();

            var cmd = new MenuCommand(_cadCommand, header, group);

            return new List<MenuCommand> { cmd };
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            // A new checker is built on every call, so no result is cached between selections.
            var command = new ChangeAllUgoCommandSupportChecker(_ugoTypes);

            return command.Support(objects);
        }
    }

    public sealed class ChangeAllUgoCommandSupportChecker
    {
        private readonly IUgoTypes _ugoTypes;

        public ChangeAllUgoCommandSupportChecker(IUgoTypes ugoTypes)
        {
            Argument.IsNull(ugoTypes, nameof(ugoTypes));

            _ugoTypes = ugoTypes;
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            Argument.IsNull(objects, nameof(objects));

            // An empty selection never shows the command.
            if (objects.Count == 0)
                return false;

            try
            {
                // The reference type id comes from the first object, even before that object is
                // checked to be a node.
                var type =
                    _ugoTypes.GetTypeId(objects[0].GetType());

                // Every object must be an IAcadNode whose WiseObjectType is Element, must not be
                // an IBuildingModelObjectDwgView, and must map to the reference type id. For
                // example, ids 5, 5 and 7 give false.
                return
                    objects
                        .All(x => x is IAcadNode && ((IAcadNode)x).WiseObjectType == WiseObjectType.Element && !(x is IBuildingModelObjectDwgView) &&
                                  _ugoTypes.GetTypeId(x.GetType()) == type);
            }
            catch (ArgumentException)
            {
                //не удалось определить тип УГО одного из переданных WDO
                return false;
            }
        }
    }
}
