/*
 * Joins the movable stand pipe, database id, vertical canal trace, vertical structure and trace
 * roles into one contract. It adds connected traces, display strings for the diameter, pipe size
 * and system note, and a settable trunk name.
 */
using Prisarix.Acad;
using static Prisarix.Acad.AcadObjectExtensions;
using Prisarix.Acad.VerticalStructures.IFaces;
using Prisarix.Data;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Module;
using Prisarix.Piping.Common.WaterSystems;
using Prisarix.PipingDB;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.WS.DbObjects;
using System.Collections.Generic;

namespace Prisarix.Piping.Common.Pipes
{
    /// <summary>
    /// Представляет смарт-объект стояка. Приведен к общему интерфейсу, т.к. эта сущность
    /// используется в разных частях приложения.
    /// </summary>
    public interface ITbStandPipe : IMovableStandPipe, IDbIdProvider, IAcadVerticalCanalTrace, IVerticalStructureObject, ITraceVertical, ITraceObject
    {
        List<TbTrace> GetConnectedTraces();

        /// <summary>
        /// This Diameter is a string, unlike the numeric Diameter of IHasDbPipe.
        /// </summary>
        string Diameter { get; }

        string NotePipeSize { get; }

        string SystemPrpNote { get; }

        string TrunkName { get; set; }
    }
}
