/*
 * Builds the list of checks from the registered check groups and runs them in one of three ways.
 * RunChecker with a net hands the checks to the check manager, logs any exception and always sends
 * the linker's check and command-ended notifications. The parameterless overload first loads a
 * fresh net and catches nothing. Silent mode loads a net, runs each check on its own with
 * per-check logging, writes the results to a file and then clears every check. Every path goes
 * through GetChecks, which initializes each check before it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Acad.Net.VerticalObjects;
using Prisarix.Acad.VerticalStructures.IFaces;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.CAE.ChecksLib
{
    /// <summary>
    /// Предоставляет сервис запуска проверок
    /// </summary>
    [Component]
    public sealed class ProjectChecksRunner : IProjectChecksRunner
    {
        private readonly ICheckMgr _checkService;
        private readonly ICursor _cursor;
        private readonly IChecksResultSerializer _resultSerializer;
        private readonly IAcadWoLinker _checkEvents;
        private readonly IReadOnlyList<IProjectCheckGroup> _checkGroups;
        private readonly IReadOnlyList<IProjectCheckOnNetLoadHandler> _netLoadHandlers;
        private readonly IAcadNetFactory _netFactory;

        public ProjectChecksRunner(ICheckMgr checkService,
                                   IAcadWoLinker checkEvents,
                                   ICursor cursor,
                                   IChecksResultSerializer resultSerializer,
                                   IReadOnlyList<IProjectCheckGroup> checkGroups,
                                   IReadOnlyList<IProjectCheckOnNetLoadHandler> netLoadHandlers,
                                   IAcadNetFactory netFactory)
        {
            Guard.ThrowIf.Argument.IsNull(netFactory);
            Guard.ThrowIf.Argument.IsNull(checkService);
            Guard.ThrowIf.Argument.IsNull(checkEvents);
            Guard.ThrowIf.Argument.IsNull(cursor);
            Guard.ThrowIf.Argument.IsNull(checkGroups);
            Guard.ThrowIf.Argument.IsNull(resultSerializer);
            Guard.ThrowIf.Argument.IsNull(netLoadHandlers);

            _checkService = checkService;
            _cursor = cursor;
            _resultSerializer = resultSerializer;
            _checkEvents = checkEvents;
            _checkGroups = checkGroups;
            _netLoadHandlers = netLoadHandlers;
            _netFactory = netFactory;
        }

        public void RunChecker(IAcadNet net, bool isShowOnPlanBtn)
        {
            try
            {
                // Exceptions from collecting, initializing or running checks are logged and not
                // rethrown, so the caller sees no error.
                var checks = GetChecks(net);
                _checkService.DoCheck(checks, isShowOnPlanBtn);
            }
            catch (Exception exception)
            {
                ExceptionLogger.Log(exception);
            }
            finally
            {
                // These calls run after success or an exception alike, so the linker is notified
                // in every case.
                _checkEvents.CheckEvents();
                _checkEvents.CommandEnded();
            }
        }

        public void RunChecker()
        {
            var net     = LoadNet();
            var checks  = GetChecks(net);
            // The net is freshly loaded, the show-on-plan option is always on, and exceptions
            // propagate to the caller.
            _checkService.DoCheck(checks, true);
        }

        public void RunCheckerInSilentMode(string resultFileName)
        {
            var net = LoadNet();
            var checks = GetChecks(net);
            try
            {
                foreach(var check in checks)
                {
                    // A failing check is logged with its name and the rest still run, so the
                    // result file is written even if some checks fail.
                    try
                    {
                        check.DoCheck();
                    }
                    catch(Exception exception)
                    {
                        ExceptionLogger.Log(exception, check.NameOfCheck);
                    }
                }
                // Serialization is outside the per-check catch. If it throws, the exception leaves
                // the method after the checks are cleared.
                _resultSerializer.SerializeChecksToFile(resultFileName, checks);

            }
            finally 
            {
                // Each check is cleared with the net factory, whether or not serialization
                // succeeded.
                foreach (var check in checks)
                {
                    check.ClearChecks(_netFactory);
                }
            }
        }

        private IAcadNet LoadNet()
        {
            // The wait cursor is released when the using block ends, including on exceptions.
            using (_cursor.SetCursor(Cursors.Wait))
            {
                var net = _netFactory.NewNet();
                net.Load();
                // Handlers receive the net only after Load, in list order, and the same loaded net
                // is then returned.
                foreach (var netLoadHandler in _netLoadHandlers)
                {
                    netLoadHandler.NetLoaded(net);
                }
                return net;
            }
        }

        private IReadOnlyList<CaeBaseCheck> GetChecks(IAcadNet net) 
        {
            // Checks from all groups are flattened into one list in group order.
            var checks = _checkGroups.SelectMany(x => x.GetChecks(net))
                                     .ToList();

            foreach (var check in checks)
            {
                // A null check throws here. Checks earlier in the list have already been
                // initialized by then.
                Guard.ThrowIf.Variable.IsNull(check);
                check.Initialize();
            }
            return checks;
        }
    }
}
