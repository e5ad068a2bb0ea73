/*
 * Turns a spatial key picked on a plan into the editor tree rows that show the same object, each
 * paired with a localized tab title. PlanObjectRows.Of hands the key to PlanContent.Visit with a
 * KeyRows visitor. Plans and rooms yield a single location row. Placed objects that are
 * IAsuPlaceable go on to a PlacedRows visitor, which builds up to four rows for a device, a
 * cabinet or a signal action. Every visitor method ends in Rows, which drops entries whose key
 * lookup came back null and keeps the rest in the order listed.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Guard;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Spatial;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ASU.ProjectEditor.Cabinets;
using Prisarix.ASU.ProjectEditor.Cabling;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Location;
using Prisarix.ASU.ProjectEditor.Nodes;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.ObjectLib.Spatial.Plans;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.ProjectEditor.Composition
{
    /// <summary>
    /// Pairs a localized tab title with the tree row key to show under it; within this code it is
    /// created only by Rows, and only for a non-null key.
    /// </summary>
    public sealed record PlanObjectRow(string TabTitle, TreeRowKey Row);

    public static class PlanObjectRows
    {
        /// <summary>
        /// First-stage visitor over the kinds of plan content. It keeps the model only to pass it
        /// on to PlacedRows, because plan and room rows need nothing beyond the spatial object
        /// itself.
        /// </summary>
        private sealed class KeyRows : IPlanKeyVisitor<ImmutableArray<PlanObjectRow>>
        {
            private readonly AsuProjectModel _model;

            public KeyRows(AsuProjectModel model)
            {
                ThrowIf.Argument.IsNull(model, nameof(model));
                _model = model;
            }

            /// <summary>
            /// A whole plan maps only to its location row; if LocationRowKeys gives no key for it,
            /// Rows returns an empty array.
            /// </summary>
            public ImmutableArray<PlanObjectRow> Base(DbSpatialPlan plan)
            {
                ThrowIf.Argument.IsNull(plan, nameof(plan));
                return Rows
                (
                    (
                        AsuProjectEditorLocalizationDictionary.Расположение,
                        LocationRowKeys.Of(plan)
                    )
                );
            }

            public ImmutableArray<PlanObjectRow> Room(DbSpatialRoom room)
            {
                ThrowIf.Argument.IsNull(room, nameof(room));
                return Rows
                (
                    (
                        AsuProjectEditorLocalizationDictionary.Расположение,
                        LocationRowKeys.Of(room)
                    )
                );
            }

            /// <summary>
            /// The place argument is discarded, so only the placed object matters. Objects that are
            /// not IAsuPlaceable yield an empty array rather than an error. ASU ones dispatch to
            /// the PlacedRows method that matches their kind.
            /// </summary>
            public ImmutableArray<PlanObjectRow> Place(IPlaceable placeable, DbSpatialPlace _)
            {
                ThrowIf.Argument.IsNull(placeable, nameof(placeable));
                return placeable is IAsuPlaceable asu ? asu.Accept(new PlacedRows(_model, asu)) : ImmutableArray<PlanObjectRow>.Empty;
            }
        }

        /// <summary>
        /// Second-stage visitor that builds rows for one ASU placed object. The object itself is
        /// kept as a field because the location and cable lookups need it, while each visit method
        /// receives only its kind-specific parts.
        /// </summary>
        private sealed class PlacedRows : IAsuPlaceableVisitor<ImmutableArray<PlanObjectRow>>
        {
            private readonly AsuProjectModel _model;
            private readonly IAsuPlaceable _placeable;

            public PlacedRows(AsuProjectModel model, IAsuPlaceable placeable)
            {
                ThrowIf.Argument.IsNull(model, nameof(model));
                ThrowIf.Argument.IsNull(placeable, nameof(placeable));
                _model = model;
                _placeable = placeable;
            }

            /// <summary>
            /// A device can appear under four tabs. The cabinet layout is computed once and shared
            /// by the cabinet and cable lookups, so both work from the same layout. The device's
            /// connections pick the first matching cabinet and cable line. If either OfFirst lookup
            /// returns null, Rows drops that tab, leaving for example just the Системы and
            /// Расположение rows.
            /// </summary>
            public ImmutableArray<PlanObjectRow> Device(DbAsuNodeInstance node, DbAsuNodeTemplateUnit unit)
            {
                ThrowIf.Argument.IsNull(node, nameof(node));
                ThrowIf.Argument.IsNull(unit, nameof(unit));
                CabinetLayout layout = _model.Cabinets.Layout();
                var signals = _placeable.Connections;
                return Rows
                (
                    (
                        AsuProjectEditorLocalizationDictionary.Системы,
                        NodeRowKeys.Of(node, unit)
                    ),
                    (
                        AsuProjectEditorLocalizationDictionary.Шкафы,
                        CabinetRowKeys.OfFirst(layout, signals)
                    ),
                    (
                        AsuProjectEditorLocalizationDictionary.Расположение,
                        LocationRowKeys.Of(_placeable)
                    ),
                    (
                        AsuProjectEditorLocalizationDictionary.Кабели,
                        CableRowKeys.OfFirst(_model.Cables.Lines(layout), signals)
                    )
                );
            }
            /// <summary>
            /// The cabinet's own key is converted explicitly to a tree row key for the Шкафы tab.
            /// Cable lines are taken without a layout argument and matched by this placeable's key,
            /// not through signal connections as for devices.
            /// </summary>
            public ImmutableArray<PlanObjectRow> Cabinet(DbAsuCabinet cabinet)
            {
                ThrowIf.Argument.IsNull(cabinet, nameof(cabinet));
                return Rows
                (
                    (
                        AsuProjectEditorLocalizationDictionary.Шкафы,
                        (TreeRowKey)cabinet.Key()
                    ),
                    (
                        AsuProjectEditorLocalizationDictionary.Расположение,
                        LocationRowKeys.Of(_placeable)
                    ),
                    (
                        AsuProjectEditorLocalizationDictionary.Кабели,
                        CableRowKeys.From(_model.Cables.Lines(), _placeable.Key)
                    )
                );
            }

            /// <summary>
            /// The action argument is ignored, and the rows come from the one signal connection.
            /// Wrapping it in a single-element array lets the same first-cabinet lookup used for
            /// devices apply. Actions get no Кабели tab.
            /// </summary>
            public ImmutableArray<PlanObjectRow> Action(DbAsuSignalAction _, DeviceConnection signal) =>
                Rows
                (
                    (
                        AsuProjectEditorLocalizationDictionary.Системы,
                        NodeRowKeys.Of(signal.Node, signal.Unit)
                    ),
                    (
                        AsuProjectEditorLocalizationDictionary.Шкафы,
                        CabinetRowKeys.OfFirst
                        (
                            _model.Cabinets.Layout(),
                            ImmutableArray.Create(signal)
                        )
                    ),
                    (
                        AsuProjectEditorLocalizationDictionary.Расположение,
                        LocationRowKeys.Of(_placeable)
                    )
                );
        }

        /// <summary>
        /// Entry point that resolves the key against the model's spatial data, with an empty array
        /// passed as the fallback result of the visit.
        /// </summary>
        public static ImmutableArray<PlanObjectRow> Of(AsuProjectModel model, SpatialKey key)
        {
            ThrowIf.Argument.IsNull(model, nameof(model));
            return PlanContent.Visit
            (
                model.Spatial,
                key,
                new KeyRows(model),
                ImmutableArray<PlanObjectRow>.Empty
            );
        }

        /// <summary>
        /// Builds rows from (dictionary entry, key) pairs in the order given, titling each one by
        /// that entry's localized string. A pair whose key is null produces null, and OfType then
        /// filters it out. For example, pairs with keys k1, null and k3 give two rows, for k1 and
        /// k3.
        /// </summary>
        private static ImmutableArray<PlanObjectRow> Rows
        (
            params (AsuProjectEditorLocalizationDictionary dictionary, TreeRowKey? key)[] rows
        ) => rows
            .Select
            (
                row => row.key is { } key
                    ? new PlanObjectRow(row.dictionary.GetLocalizedString(), key)
                    : null
            )
            .OfType<PlanObjectRow>()
            .ToImmutableArray();
    }
}
