/*
 * Keeps a collector object's water-flow connection points in step with its parameters. Two inputs
 * sit at plus and minus InputCpOffset in X as user indices 0 and 1. Outputs follow from user index
 * FirstOutputIndex at FirstOutputPosition plus i times DistanceBetweenOutputs. Each update handles
 * the inputs first and then the outputs: it removes surplus output points after unlinking their
 * nodes, adds missing ones, moves every output with a matching CollectorOutput and copies that X
 * into the outlet.
 */
using Prisarix.Acad;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Extensions;
using Prisarix.Guard;
using Prisarix.Utils.Point3d;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Heating.Nets.Collector
{
    public sealed class ConnectionPointsUpdater
    {
        private readonly ConnectionPointsUpdaterParams _parameters;
        private readonly IAcadWoLinker _acadServicesLinkService;

        /// <summary>
        /// Конструктор класса 
        /// </summary>
        /// <param name="parameters">Параметры для обновления кп</param>
        /// <param name="acadServicesLinkService">Сервис для перевязки AcadNode</param>
        public ConnectionPointsUpdater(ConnectionPointsUpdaterParams parameters, IAcadWoLinker acadServicesLinkService)
        {
            _parameters = parameters;
            _acadServicesLinkService = acadServicesLinkService;
        }

        /// <summary>
        /// Обновить точки подключения для отводов и объекта
        /// </summary>
        /// <param name="cadObject">Объект</param>
        public void UpdateConnectionPoints(IAcadObject cadObject)
        {
            // The data access is disposed at the end of the method. The connection-point list is
            // read once, before the inputs are touched.
            using var wo = cadObject.GetDataAccess();
            var conPointList = wo.WoLinks.GetConnPointList(ConnectionType.WaterFlow);
            RefershInputCpPoints(conPointList, wo);
            RefreshOutputCpPoints(cadObject.AcId, conPointList, wo);
        }

        private void RefreshOutputCpPoints(GlobalId acId, IReadOnlyCollection<int> conPointList, IObjectData wo)
        {
            // Points beyond FirstOutputIndex count as old outputs. With 6 points and
            // FirstOutputIndex 2 there are 4. OutputCount 3 gives delta -1 and removes user index
            // 5, while OutputCount 6 adds user indices 6 and 7.
            var oldOutputCount = Math.Max(conPointList.Count - _parameters.FirstOutputIndex, 0);
            var delta = _parameters.OutputCount - oldOutputCount;
            if (delta < 0)
            {
                DeleteAdditionalCp(acId, wo, oldOutputCount);
            }

            if (delta > 0)
            {
                AddNewCp(wo, oldOutputCount);
            }
            
            for (var i = 0; i < _parameters.OutputCount; i++)
            {
                // When no outlet carries this index, its point is neither moved nor synchronized.
                var output = _parameters.CollectorOutputs.FirstOrDefault(o => o.IndexInCollector == i);
                if (output is null)
                {
                    continue;
                }

                var x = _parameters.FirstOutputPosition + _parameters.DistanceBetweenOutputs * i;
                var index = wo.WoLinks.GetCpIndexByUserIndex(i + _parameters.FirstOutputIndex, ConnectionType.WaterFlow);
                wo.WoLinks.SetCpPosition(index, new Point3d(x, 0, 0));
                // The reset and restore of Center come after the position change, so the
                // recalculation sees the new position.
                if (wo.WoElement.Center is var point)
                {
                    //Вызываем Move для перерассчета коннекторов
                    wo.WoElement.Center = default;
                    wo.WoElement.Center = point;
                }
                output.XPosition = x;
            }
        }

        private void AddNewCp(IObjectData wo, int oldOutputCount)
        {
            for (var i = oldOutputCount; i < _parameters.OutputCount; i++)
            {
                wo.WoLinks.AddConnectionPoint(new Point3d(_parameters.FirstOutputPosition + _parameters.DistanceBetweenOutputs * i, 0, 0), ConnectionType.WaterFlow, i + _parameters.FirstOutputIndex, 1);
            }
        }

        /// <summary>
        /// Raw indexes are collected while the wrapper is open. The wrapper is closed for
        /// unlinking, then reopened before removal, and each index is resolved again from its user
        /// index as it is removed.
        /// </summary>
        private void DeleteAdditionalCp(GlobalId acId, IObjectData wo, int oldOutputCount)
        {
            var indexes = GetCpIndexes(wo, oldOutputCount);
            wo.Wrapper.Close();
            UnlinkObjectNodes(acId, indexes);
            wo.Wrapper.Open();

            for (var i = _parameters.OutputCount; i < oldOutputCount; i++)
            {
                var index = wo.WoLinks.GetCpIndexByUserIndex(i + _parameters.FirstOutputIndex, ConnectionType.WaterFlow);
                wo.WoLinks.RemConnectionPoint(index);
            }
        }

        private void UnlinkObjectNodes(GlobalId acId, IReadOnlyList<int> indexes)
        {
            indexes.ForEach(index =>
            {
                _acadServicesLinkService.UnlinkObjectNode(acId, index);
            });
        }

        private IReadOnlyList<int> GetCpIndexes(IObjectData wo, int oldOutputCount)
        {
            var indexes = new List<int>();
            for (var i = _parameters.OutputCount; i < oldOutputCount; i++)
            {
                var index = wo.WoLinks.GetCpIndexByUserIndex(i + _parameters.FirstOutputIndex, ConnectionType.WaterFlow);
                indexes.Add(index);
            }

            return indexes;
        }

        /// <summary>
        /// An object with no points at all gets both inputs created. Otherwise the points at raw
        /// indexes 0 and 1 are moved to plus and minus the offset.
        /// </summary>
        private void RefershInputCpPoints(IReadOnlyCollection<int> conPointList, IObjectData wo)
        {
            if (!conPointList.Any())
            {
                wo.WoLinks.AddConnectionPoint(new Point3d(_parameters.InputCpOffset, 0, 0), ConnectionType.WaterFlow, 0,
                    1);
                wo.WoLinks.AddConnectionPoint(new Point3d(-_parameters.InputCpOffset, 0, 0), ConnectionType.WaterFlow, 1,
                    1);
                return;
            }

            wo.WoLinks.SetCpPosition(0, new Point3d(_parameters.InputCpOffset, 0, 0));
            wo.WoLinks.SetCpPosition(1, new Point3d(-_parameters.InputCpOffset, 0, 0));
            if (wo.WoElement.Center is var point)
            {
                //Вызываем Move для перерассчета коннекторов
                wo.WoElement.Center = default;
                wo.WoElement.Center = point;
            }
        }
    }
}
