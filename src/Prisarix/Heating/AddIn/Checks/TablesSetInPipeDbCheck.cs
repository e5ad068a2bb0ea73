/*
 * Base for checks that need the set of database pipe records used by the net. GetDbPipes gathers
 * them from the threads of every TbTrace node and from every TbVerticalPipePart node, skipping any
 * with an empty database reference. Collecting into a HashSet means a record reached from several
 * pipes is added once, as judged by DbPipe equality.
 */
using Prisarix.Acad.SlopeTraceKit;
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.Data;
using Prisarix.Piping.Common.Pipes;
using Prisarix.PipingDB;
using Prisarix.WS.DbObjects;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Heating.AddIn.Checks
{
    internal abstract class TablesSetInPipeDbCheck : CaeBaseCheck
    {
        protected TablesSetInPipeDbCheck(IAcadNet net) : base(net)
        {
        }

        protected HashSet<DbPipe> GetDbPipes()
        {
            var pipesDb = new HashSet<DbPipe>();

            var traces = AcadNet.Nodes
                .OfType<TbTrace>();

            foreach (var trace in traces)
            {
                foreach (var slopedTrace in trace.Threads)
                {
                    // Threads with an empty database reference are left out, so the set holds only
                    // records that a thread actually points to.
                    if (!slopedTrace.IsEmptyDbRef())
                    {
                        pipesDb.Add(slopedTrace.Db);
                    }
                }
            }

            var vertTubes = AcadNet.Nodes
                .OfType<TbVerticalPipePart>();


            foreach (var tube in vertTubes)
            {
                if (!tube.IsEmptyDbRef())
                {
                    pipesDb.Add(tube.PipeDb);
                }
            }

            return pipesDb;
        }
    }
}
