using System;
using System.Text.Json;
using Prisarix.ASU.Assistant;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Prisarix.ASU.AiBridge;

/// <summary>
/// The tools the bridge offers, by name.
/// </summary>
public interface IBridgeTools
{
    /// <summary>
    /// The table "tool name → handler": a handler takes the assistant's context and the call's arguments and gives
    /// the result.
    /// </summary>
    ConstantDictionary<string, Func<AssistantContext, JsonElement, JsonElement>> Handlers { get; }
}
