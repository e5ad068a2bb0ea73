/*
 * Replaces the UGO of a group of selected nodes and offers that as a context menu item. The
 * checker allows the item only for a non-empty selection of element nodes that share one UGO type
 * id and are not building model DWG views. The action then uses the first node's type to open the
 * UGO base and applies the chosen data to every node in the selection.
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
    /// Carries out the replacement on objects that the checker has normally already validated.
    /// </summary>
    public sealed class ChangeUgoCommandAction
    {
        private readonly IUgoBaseComponent _ugoBaseComponent;
        private readonly IUgoTypes _ugoTypes;

        public ChangeUgoCommandAction(IUgoBaseComponent ugoBaseComponent, IUgoTypes ugoTypes)
        {
            Argument.IsNull(ugoBaseComponent, nameof(ugoBaseComponent));
            Argument.IsNull(ugoTypes, nameof(ugoTypes));

            _ugoBaseComponent = ugoBaseComponent;
            _ugoTypes = ugoTypes;
        }

        public void Invoke(IReadOnlyList<IAcadObject> objects)
        {
            Argument.IsNull(objects, nameof(objects));

            // The first object decides the UGO type. If it is not an IAcadNode, nothing happens.
            var destObject = objects.FirstOrDefault() as IAcadNode;

            if (destObject == null)
                return;

            // Only the first node's type is used, which relies on the checker having ensured that
            // all nodes share it.
            int ugoType = _ugoTypes.GetTypeId(destObject.GetType());

            WoUgoData data;
            // Shows the UGO base for that type with both flags off. The data is valid only when
            // the call returns true.
            var result = _ugoBaseComponent.ShowUgoBase(out data
                , ugoType
                , false
                , false);

            // If ShowUgoBase returns false, nothing is changed.
            if (!result)
                return;

            // Applies the chosen data to every IAcadNode in the selection and silently skips other
            // objects.
            _ugoBaseComponent.ChangeUgoForElementGroup(data, objects.OfType<IAcadNode>());
        }
    }

    /// <summary>
    /// Builds the single-UGO replace entry and gates it with ChangeUgoCommandSupportChecker.
    /// </summary>
    [CommandBuilder]
    public sealed class ChangeUgoCommandBuilder : ICommandBuilder
    {
        private readonly IChangeUgoCadCommand _cadCommand;
        private readonly IUgoTypes _ugoTypes;

        public ChangeUgoCommandBuilder(IChangeUgoCadCommand cadCommand, IUgoTypes ugoTypes)
        {
            Argument.IsNull(cadCommand, nameof(cadCommand));
            Argument.IsNull(ugoTypes, nameof(ugoTypes));

            _cadCommand = cadCommand;
            _ugoTypes = ugoTypes;
        }

        public string Name
        {
            get { return "ChangeUgoCommandBuilder"; }
        }

        /// <summary>
        /// Always returns one command whatever the objects are. The localized ЗаменитьУГО text goes
        /// in the second MenuCommand argument and the platform text in the third.
        /// </summary>
        public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
        {
            string header = PlatformLocalizationDictionary.USE_THIS_LOCALIZATION_FIGURE_212_211_41_42_43_44_46_48_52_53_54_55_DRAWING_EDITOR_1_2_FOR_PURCHASE_SUBSECTION_IN_EXECUTIVE_INSTALLATION_FIGURES_PLATFORM_SAVE_IFC_1_2_SAVE_IFC_SEGMENTS_EXPORT_TO_NAVIS_WORKS_MULTIDISCIPLINARY
                .GetLocalizedString();

            string group = CadToolwareLocalizationDictionary.ЗаменитьУГО.GetLocalizedString();

            var cmd = new MenuCommand(_cadCommand, group, header);

            return new List<MenuCommand> { cmd };
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            // A new checker is created on each call.
            var command = new ChangeUgoCommandSupportChecker(_ugoTypes);
            return command.Support(objects);
        }
    }

    public sealed class ChangeUgoCommandSupportChecker
    {
        private readonly IUgoTypes _ugoTypes;

        public ChangeUgoCommandSupportChecker(IUgoTypes ugoTypes)
        {
            Argument.IsNull(ugoTypes, nameof(ugoTypes));

            _ugoTypes = ugoTypes;
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            Argument.IsNull(objects, nameof(objects));

            // An empty selection is rejected before any type lookup.
            if (objects.Count == 0)
                return false;

            try
            {
                // The reference type id comes from the first object. An ArgumentException here
                // also leads to false.
                var type =
                    _ugoTypes.GetTypeId(objects[0].GetType());

                // All objects must be Element nodes, must not be building model DWG views, and
                // must share the first object's type id. A single mismatch hides the command.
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
