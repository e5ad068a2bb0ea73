/*
 * Extension helper for walking building-model nodes that yields the link points attached to a node
 * other than the one it was entered through.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.BuildingModel.ModelObjects;

namespace Prisarix.Heating.Nets.Calc
{
    internal static class BuildingModelObjectExtenstion
    {
        /// <summary>
        /// Исходящие соединения привязок подключений
        /// </summary>
        internal static IEnumerable<LinkPointModel> OutSideConnections(this IBuildingModelObject node, int beginCpInd)
        {
            // A connector, or a node with more than one connection point, drops the connection
            // keyed by beginCpInd; a node with a single point returns all its connections whatever
            // the index.
            return (node is ConnectorModel || node.CpPoints.Count > 1) ?
                node.Connections.Where(connection => connection.Key != beginCpInd).Select(pair => pair.Value)
                :
                node.Connections.Values;
        }
    }
}
