using System.Text.Json;
using Prisarix.Common.Guard;

namespace Prisarix.CAE.AiBridge.Contract;

/// <summary>
/// Turns a host's answer into the text an agent reads next — the lean result on success,
/// the error with its candidates otherwise.
/// </summary>
public static class BridgeAnswer {
    public static string Text(BridgeResponse response) {
        ThrowIf.Argument.IsNull(response, nameof(response));
        if (response.Ok && response.Result is { } result)
            return LeanJson.Of(result);
        BridgeError error = response.Error;
        // A failed answer with no error object still yields readable text for the agent.
        if (error == null) return "evviVel answered with an error and no description";
        string text = error.Code + ": " + error.Message;
        // A default array would throw on Join, so it is checked together with empty.
        if (!error.Hints.IsDefaultOrEmpty)
            text += "\nCandidates:\n- " + string.Join("\n- ", error.Hints);
        return text;
    }
}
