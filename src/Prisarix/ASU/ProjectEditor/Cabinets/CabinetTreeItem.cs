/*
 * A project-editor tree row for one cabinet. It wraps a CabinetContents snapshot and the project
 * model, and builds its label from the cabinet position, element title and controller summary. It
 * also exposes the module and controller places tied to the cabinet. Deleting hands the cabinet to
 * the model's cabinet collection, and DeleteQuestion first composes a localized warning that names
 * the affected node controllers and devices. The menu, dialogs and property panel all come from
 * the services passed to the constructor.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Nodes;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ASU.ProjectEditor.Location;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Cabinets
{
    public sealed class CabinetTreeItem : ItemComposite, ICabinetRow
    {
        private const string NameSeparator = ", ";
        private readonly string _elementTitle;
        private readonly ASU.Core.ProjectModel.AsuProjectModel _model;
        private readonly ICabinetDialogs _dialogs;
        private readonly CommandMenu _menu;

        /// <summary>
        /// Title reads _elementTitle, so _elementTitle must be assigned before ControllerPlace is
        /// built from Title.
        /// </summary>
        public CabinetTreeItem(CabinetContents contents, CabinetRowServices services)
        {
            ThrowIf.Argument.IsNull(contents, nameof(contents));
            ThrowIf.Argument.IsNull(services, nameof(services));
            Contents = contents;
            _model = services.Rows.Model;
            _elementTitle = CabinetNames.ElementTitle(_model, contents.Element);
            _dialogs = services.Dialogs;
            _menu = services.Rows.Menu;
            ModulePlace = _model.CabinetDevices.PlaceIn(contents.Cabinet);
            ControllerPlace = new ControllerPlace(_model, contents.Cabinet, Title, CabinetImages.Cabinet);
        }

        public CabinetContents Contents { get; }

        public override string Text
        {
            get
            {
                var summary = Contents.ControllersSummary();
                // A null or empty summary leaves the plain title; a summary "A1" turns "K1 Pump"
                // into "K1 Pump (A1)".
                return summary is null or { Length: 0 } ? Title : $"{Title} ({summary})";
            }
        }

        /// <summary>
        /// Trim drops the stray space when either part is empty, so a blank position with element
        /// "Pump" gives "Pump", not " Pump".
        /// </summary>
        public string Title => $"{Contents.Cabinet.Position} {_elementTitle}".Trim();

        public override IEnumerable<System.Enum> Images => new List<System.Enum> { CabinetImages.Cabinet };

        public TreeRowKey Key => (TreeRowKey)Contents.Key;

        /// <summary>
        /// Always null, so every cabinet row sits at the tree root.
        /// </summary>
        public TreeRowKey? ParentKey => null;

        public DbAsuCabinet Cabinet => Contents.Cabinet;

        public DbAsuSystemElement ElementForCabinet => Cabinet.Element;

        public IModulePlace ModulePlace { get; }

        public ControllerPlace ControllerPlace { get; }

        public ImmutableArray<ASU.Core.ProjectModel.Signals.DeviceConnection> Signals => Contents.Signals;

        public SpatialKey? Placeable => PlacedRows.PlaceableOf(_model, AsuSpatialKeys.Of(Cabinet));

        public DbSpatialLevel? Level => PlacedRows.LevelOf(_model, Placeable);

        public bool ExpandedByDefault => true;

        public bool CanDelete => true;

        public string DeleteQuestion
        {
            get
            {
                // The wording depends on whether any devices stand in the cabinet, and the cabinet
                // position is formatted into it.
                var head = string.Format((Contents.Standing.IsEmpty
                        ? AsuProjectEditorLocalizationDictionary.ШкафБудетУдален
                        : AsuProjectEditorLocalizationDictionary.ШкафБудетУдаленСтоящиеВНемПриборыОстанутся).GetLocalizedString(),
                    Contents.Cabinet.Position);
                // Nodes are deduplicated by DbId, so a node with several controllers in this
                // cabinet is listed once.
                var withNodes = ImmutableArray.ToImmutableArray(Contents.NodeControllers.Select(controller => controller.Node).DistinctBy(node => node.DbId).Select(node => node.InstanceName));
                // Only mounted devices whose own cabinet has this cabinet's DbId are listed, each
                // tagged with the project's marking masks.
                var withModules = ImmutableArray.ToImmutableArray(Contents.Mounted
                    .Where(device => UnitInstallation.OwnCabinet(device.Node)?.DbId == Contents.Cabinet.DbId)
                    .Select(device => device.TagBy(_model.Marking.Masks)));
                var sentences = new[]
                {
                    head,
                    Named(AsuProjectEditorLocalizationDictionary.КонтроллерыКомплексовВернутсяВЧерныйЯщик, withNodes),
                    Named(AsuProjectEditorLocalizationDictionary.ПриборыОстанутсяВПроекте, withModules)
                };
                // Empty sentences are skipped, so a cabinet with no nodes or devices yields only
                // the head sentence and no doubled spaces.
                return string.Join(" ", sentences.Where(sentence => sentence.Length > 0));
            }
        }

        public object? CreateProperties() => new CabinetProperties(Contents, _model, _dialogs);

        public bool Delete() => _model.Cabinets.Delete(Contents.Cabinet);

        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly) => _menu.Of(this, isReadOnly);

        /// <summary>
        /// Returns an empty string when there are no names, which drops the sentence at the join;
        /// otherwise the names are joined with ", ".
        /// </summary>
        private static string Named(AsuProjectEditorLocalizationDictionary sentence,
            ImmutableArray<string> names) => names.IsEmpty ? string.Empty : string.Format(sentence.GetLocalizedString(), string.Join(NameSeparator, names));
    }
}
