using System;
using System.Collections.Immutable;
using Prisarix.ASU.ProjectEditor.Nodes;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Nodes;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Spatial;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Источник для строки на плане помещения — то, с какого объекта проекта строка взята и
/// что с ней связано.
/// </summary>
/// <param name="Key">Ключ строки использования на плане.</param>
/// <param name="Record">Строка справочника, на основе которой объект размещён; может быть <c>null</c>.</param>
/// <param name="Images">Картинки дерева, унаследованные от <paramref name="Record"/>.</param>
/// <param name="Devices">
/// Узлы оборудования, которые представляет строка; пусто для шкафов и действий сигналов.
/// </param>
/// <param name="Element">Технологический элемент, в котором оборудование установлено.</param>
internal sealed record PlaceableSource(
    TreeRowKey Key, IDbObject? Record, ImmutableArray<Enum> Images,
    ImmutableArray<NodeDevice> Devices, DbAsuSystemElement Element)
{
    /// <summary>
    /// Читатель источника: раскладывает объект общей модели по своей форме.
    /// </summary>
    public static IAsuPlaceableVisitor<PlaceableSource> Reader { get; } = new SourceReader();

    /// <summary>
    /// Three shapes of placeable map to one source: a device keyed by node and unit, a cabinet
    /// keyed by itself, and a signal action keyed by its project row id.
    /// </summary>
    private sealed class SourceReader : IAsuPlaceableVisitor<PlaceableSource>
    {
        public PlaceableSource Device(DbAsuNodeInstance node, DbAsuNodeTemplateUnit unit)
        {
            Guard.ThrowIf.Argument.IsNull(node);
            Guard.ThrowIf.Argument.IsNull(unit);

            // The catalog record and the tree images both come from the same device object, so the
            // row's name and icons always agree.
            var device = node.DeviceOf(unit);
            return new PlaceableSource(
                NodeRowKeys.Of(node, unit),
                device,
                ImagesOf(device),
                ImmutableArray.Create(new NodeDevice(node, unit)),
                node.Element);
        }

        /// <summary>
        /// A cabinet always gets the fixed cabinet image rather than images from its enclosure
        /// record, and it carries no devices.
        /// </summary>
        public PlaceableSource Cabinet(DbAsuCabinet cabinet)
        {
            Guard.ThrowIf.Argument.IsNull(cabinet);
            return new PlaceableSource(
                cabinet.Key(),
                cabinet.Enclosure,
                ImmutableArray.Create<Enum>(LocationImages.Cabinet),
                ImmutableArray<NodeDevice>.Empty,
                cabinet.Element);
        }

        /// <summary>
        /// Only the action is null-checked; the element is read through the signal's node, so a
        /// signal without a node fails here.
        /// </summary>
        public PlaceableSource Action(DbAsuSignalAction action, DeviceConnection signal)
        {
            Guard.ThrowIf.Argument.IsNull(action);
            var device = action.CatalogObject;
            // The key is built from the action type and its database id, so two actions with the
            // same id never share a row key.
            return new PlaceableSource(
                new ProjectRowKey(typeof(DbAsuSignalAction), action.DbId),
                device,
                ImagesOf(device),
                ImmutableArray<NodeDevice>.Empty,
                signal.Node.Element);
        }

        /// <summary>
        /// Картинки дерева строки: берутся у записи справочника, если она реализует интерфейс дерева.
        /// </summary>
        private static ImmutableArray<Enum> ImagesOf(IDbObject? device) =>
            device is IItem item ? item.Images.ToImmutableArray() : ImmutableArray<Enum>.Empty;
    }
}
