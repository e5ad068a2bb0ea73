/*
 * Finds the stage-tree element that owns a plan object by passing a shared visitor to Accept.
 * Devices and cabinets give their own element, and actions give the element of their connection's
 * node.
 */
using Prisarix.ObjectLib.ASU.Db.Project;
using static Guard.ThrowIf;

namespace Prisarix.ASU.Core.ProjectModel.Spatial;

/// <summary>
/// Чтение объекта плана АСУ.
/// </summary>
public static class AsuPlaceableExtensions
{
    /// <summary>
    /// One reader serves every call; it holds no state between visits.
    /// </summary>
    private static readonly IAsuPlaceableVisitor<DbAsuSystemElement> TreeElement = new TreeElementReader();

    /// <summary>
    /// Находит владельца объекта в дереве этапов.
    /// </summary>
    /// <param name="placeable">Объект плана.</param>
    /// <returns>Владелец объекта.</returns>
    public static DbAsuSystemElement TreeElementOf(this IAsuPlaceable placeable)
    {
        Argument.IsNull(placeable);
        return placeable.Accept(TreeElement);
    }

    private sealed class TreeElementReader : IAsuPlaceableVisitor<DbAsuSystemElement>
    {
        public DbAsuSystemElement Device(DbAsuNodeInstance node, Prisarix.ObjectLib.ASU.Db.Catalog.Templates.DbAsuNodeTemplateUnit _)
        {
            Argument.IsNull(node);
            return node.Element;
        }

        public DbAsuSystemElement Cabinet(DbAsuCabinet cabinet)
        {
            Argument.IsNull(cabinet);
            return cabinet.Element;
        }

        /// <summary>
        /// The action row is ignored; the owner is taken from the node of the connection.
        /// </summary>
        public DbAsuSystemElement Action(DbAsuSignalAction _, Signals.DeviceConnection signal) => signal.Node.Element;
    }
}
