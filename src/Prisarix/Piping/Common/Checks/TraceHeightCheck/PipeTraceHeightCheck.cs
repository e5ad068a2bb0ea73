/*
 * Checks every joint in the net for height mismatches between the traces that meet there. When a
 * vertical trace (stand) is attached, each trace's thread heights at the joint must lie within the
 * stand's low and high ends. When no vertical trace is attached, the pipe router service decides
 * whether the traces need one. Each joint is counted as a success first, and that count is taken
 * back once if any error is found.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Piping.Common.PipeSettings;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Checks.TraceHeightCheck
{
    public sealed class PipeTraceHeightCheck : CaeBaseCheck
    {
        private readonly IPipeRouterService _pipeRouterService;

        /// <summary>
        /// Resolves the router service from the platform container; the second constructor lets a
        /// caller pass its own.
        /// </summary>
        public PipeTraceHeightCheck(IAcadNet net) : this(net, CwPlatform.ResolveNotNull<IPipeRouterService>())
        {
        }

        public PipeTraceHeightCheck(IAcadNet net, IPipeRouterService pipeRouterService) : base(net)
        {
            _pipeRouterService = pipeRouterService;
            Text = PipingCommonLocalizationDictionary.ПроверкаВысотТрасс.GetLocalizedString();
            NameOfCheck = PipingCommonLocalizationDictionary
                .ПроверкаНаличияВертикальногоУчасткаВТочкеСоединенияТрассНаРазнойВысотеАТакжеПопаданияТрассыВДиапазонВысотСтояка
                .GetLocalizedString();
        }

        protected override void Check()
        {
            var joints = AcadNet.GetNodes<AcadJoint>();
            foreach (var joint in joints)
            {
                // The success count is raised up front and lowered at most once below, so a joint
                // with several errors still subtracts only one.
                CountSuccObject++;
                var isHasErrors = false;
                GlobalId[] extObjIds;
                GlobalId[] extVertObjIds;
                AcadNet.WoHlGraphIterator.GetNodeObjects(out extObjIds, out extVertObjIds, joint.AcId);
                // A joint with no attached objects stays counted as a success.
                if (extObjIds == null || !extObjIds.Any())
                {
                    continue;
                }

                // Objects that are not TbTrace become null entries here; the stand loop skips
                // them.
                var traces = extObjIds.Select(id => AcadNet.OpenObject(id) as TbTrace).ToList();
                // Without vertical objects the id falls back to default(GlobalId), and the as-cast
                // below yields null for anything that is not a TbVerticalTrace.
                var verticalTraceId = extVertObjIds?.Any() != true
                    ? default(GlobalId)
                    : extVertObjIds.FirstOrDefault(elemId => AcadNet.OpenObject(elemId) is TbVerticalTrace);
                var verticalTrace = AcadNet.OpenObject(verticalTraceId) as TbVerticalTrace;
                if (verticalTrace != null)
                {
                    var lowHeightEnd = verticalTrace.LowEndHeightMm;
                    var upHeightEnd = verticalTrace.UpEndHeightMm;
                    foreach (var trace in traces)
                    {
                        if (trace == null)
                        {
                            continue;
                        }

                        var threads = trace.Threads;
                        if (threads == null || threads.Count <= 0)
                        {
                            continue;
                        }

                        // A trace is reported when its highest thread is above the stand's upper
                        // end or its lowest thread is below the lower end. For example, a stand
                        // from 0 to 3000 mm with thread heights of 2800 and 3200 at the joint
                        // fails, because 3200 is above 3000.
                        if (!(upHeightEnd < trace.Threads.Max(t => t.GetHeightByPosition(joint.AreaPosition)))
                            && !(lowHeightEnd > trace.Threads.Min(t => t.GetHeightByPosition(joint.AreaPosition))))
                        {
                            continue;
                        }

                        AddError(new IAcadObject[] { trace, verticalTrace },
                            PipingCommonLocalizationDictionary.ВысотаТрассыНеПопадаетВДиапазонВысотыСтояка
                                .GetLocalizedString());
                        isHasErrors = true;
                    }
                }
                else if (_pipeRouterService.NeedVerticalPipe(traces, joint.AreaPosition))
                {
                    AddError(traces, PipingCommonLocalizationDictionary
                        .ТрассыНеСоединеныВертикальнымУчастком_Стояком.GetLocalizedString());
                    isHasErrors = true;
                }

                if (isHasErrors)
                {
                    CountSuccObject--;
                }
            }
        }
    }
}
