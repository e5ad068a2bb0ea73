/*
 * Turns a bridge request into a bridge response. Handle passes any exception from Answer to
 * Internal, which reports it through the logError callback and answers with an "internal" failure.
 * Run calls one tool with the session context and the request's arguments, and Journal records an
 * exchange. Failure and IdOf build error responses that echo the request id.
 */
using System;
using System.Collections.Immutable;
using System.Text.Json;
using Prisarix.ASU.Assistant;
using Prisarix.ASU.Bridge.Contract;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Guard;
using Prisarix.CAE.AiBridge.Contract;
namespace Prisarix.ASU.AiBridge
{
    public sealed partial class BridgeRequestHandler
    {
        private readonly IBridgeProject _project;
        private readonly IMainWindowState _mainWindow;
        private readonly IBridgeJournal _journal;
        /// <summary>
        /// Tools are keyed by string. Each one takes the assistant context and the request's JSON
        /// arguments and returns a JSON result.
        /// </summary>
        private readonly ConstantDictionary<string, Func<AssistantContext, JsonElement, JsonElement>> _tools;
        private readonly Func<DateTimeOffset> _now;
        private readonly Action<Exception> _logError;
        private bool _running;
        public BridgeRequestHandler(
            IBridgeProject project,
            IMainWindowState mainWindow,
            IBridgeJournal journal,
            ConstantDictionary<string, Func<AssistantContext, JsonElement, JsonElement>> tools,
            Func<DateTimeOffset> now,
            Action<Exception> logError)
        {
            ThrowIf.Argument.IsNull(project);
            ThrowIf.Argument.IsNull(mainWindow);
            ThrowIf.Argument.IsNull(journal);
            // ConstantDictionary is a struct, so it is checked for a default, uninitialized value
            // instead of for null.
            ThrowIf.Argument.IsStructNotInitialized(tools.IsValid);
            ThrowIf.Argument.IsNull(now);
            ThrowIf.Argument.IsNull(logError);
            _project = project;
            _mainWindow = mainWindow;
            _journal = journal;
            _tools = tools;
            _now = now;
            _logError = logError;
        }
        public BridgeResponse Handle(BridgeRequest request)
        {
            ThrowIf.Argument.IsNull(request);
            try
            {
                return Answer(request);
            }
            catch (Exception ex)
            {
                return Internal(request, ex);
            }
        }
        private BridgeResponse Run(BridgeRequest request, Func<AssistantContext, JsonElement, JsonElement> tool, AssistantContext context)
        {
            try
            {
                // A ToolFailure is an error the tool reports itself. Its code, message and hints
                // go to the client unchanged and nothing is logged, while any other exception goes
                // through Internal.
                return BridgeResponse.Success(IdOf(request), tool(context, request.Args));
            }
            catch (ToolFailure ex)
            {
                return BridgeResponse.Failure(IdOf(request), new BridgeError(ex.Code, ex.Message, ex.Hints));
            }
            catch (Exception ex)
            {
                return Internal(request, ex);
            }
        }
        private void Journal(string projectFolder, BridgeRequest request, BridgeResponse response)
        {
            try
            {
                _journal.Write(projectFolder, request, response);
            }
            catch (Exception ex)
            {
                _logError(ex);
            }
        }
        private BridgeResponse Internal(BridgeRequest request, Exception exception)
        {
            _logError(exception);
            // The client gets only the exception message under the code "internal"; the full
            // exception goes to the error callback.
            return Failure(request, "internal", exception.Message);
        }
        private static BridgeResponse Failure(BridgeRequest request, string code, string message)
        {
            return BridgeResponse.Failure(IdOf(request), new BridgeError(code, message, ImmutableArray<string>.Empty));
        }
        private static string IdOf(BridgeRequest request)
        {
            // A request without an id is answered with an empty id, so IdOf never returns null.
            return request.Id ?? string.Empty;
        }
    }
}
