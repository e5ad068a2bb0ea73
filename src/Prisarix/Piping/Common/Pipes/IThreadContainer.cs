/*
 * Declares a net object that holds a concrete list of TbTraceThread pieces and can revert its 3D
 * trace, mirroring the ITbTrace method of the same name.
 */
using Prisarix.Acad;
using static Prisarix.Acad.AcadObjectExtensions;
using Prisarix.CAE.Module;
using Prisarix.Piping.Common.Base;
using Prisarix.PipingDB.Valves;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.WS;
using System.Collections.Generic;

namespace Prisarix.Piping.Common.Pipes
{
    /// <summary>
    /// Иньерфейс обьекта, который содержит участки труб.
    /// </summary>
    public interface IThreadContainer : INetObject
    {
        List<TbTraceThread> Threads { get; }
        void Revert3DTrace();
    }
}
