/*
 * Declares a twin stand pipe: a complex object that holds several stand pipes and their connection
 * points, and is itself movable like a stand pipe.
 */
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.Heating;
using Prisarix.PipingDB;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Module;
using Prisarix.Utils.Point3d;
using Prisarix.WS.DbObjects;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Prisarix.Piping.Common.Pipes
{
    /// <summary>
    /// Представляет обьект сдвоенного стояка.
    /// </summary>
    public interface ITwinStandPipe : IAcadComplex, IMovableStandPipe
    {
        List<ITbStandPipe> StandPipes { get; } 

        List<TbTwinStandPipeConnPoint> ConnectionPoints { get; }

        /// <summary>
        /// Picks the connection point nearest to a given position and returns it as a node.
        /// </summary>
        AcadNode GetNearestConnectionPoint(Point3d areaPosition);
    }
}
