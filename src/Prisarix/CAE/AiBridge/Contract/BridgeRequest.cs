using System;
using System.Text.Json;

namespace Prisarix.CAE.AiBridge.Contract;

/// <summary>
/// One tool call that the MCP server sends to the add-in, as one JSON line of <see cref="BridgeJson"/>.
/// </summary>
/// <param name="Contract">The contract the sender speaks; the add-in refuses a request of another contract.</param>
/// <param name="Id">The identifier the answer carries back in <see cref="BridgeResponse.Id"/>.</param>
/// <param name="Deadline">The time after which the sender no longer waits for the answer.</param>
/// <param name="Tool">The name of the tool to run.</param>
/// <param name="Args">The arguments of the tool, a JSON object.</param>
public sealed record BridgeRequest(int Contract, string Id, DateTimeOffset Deadline, string Tool, JsonElement Args);
