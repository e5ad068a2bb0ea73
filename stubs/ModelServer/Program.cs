// Stand-in model server: speaks the OpenAI chat completions wire format, streamed, so the chat's OpenAI provider can
// be pointed at it (ProviderSettings.BaseAddress = http://127.0.0.1:PORT/v1, API "openai").
// Start: dotnet run --project stubs/ModelServer -- --urls http://127.0.0.1:PORT
//   GET  /ping                                    -> "OK"
//   GET  /v1/models                               -> the one model it serves, "stand-in"
//   POST /v1/chat/completions  (or /chat/completions)
//        body: {"model": ..., "stream": true, "messages": [...], ...}
//        -> 200 text/event-stream: a role chunk, the answer in word-sized content chunks, a chunk with
//           finish_reason "stop", a usage chunk (when stream_options.include_usage), then "data: [DONE]".
//           "stream": false gets the whole answer in one chat.completion object.
//        The answer is "Answer to: " followed by the text of the last user message.
//        The last user message "#error <status>" gets that HTTP status with an OpenAI error body instead;
//        "#slow" sends each chunk 200 ms apart, so a test can stop an answer midway.
// Every request body is kept; GET /requests gives them back as a JSON array, DELETE /requests forgets them.
using System.Collections.Concurrent;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.ClearProviders();
builder.Logging.AddSimpleConsole(options => options.SingleLine = true);

var app = builder.Build();
var requests = new ConcurrentQueue<string>();
const string ServedModel = "stand-in";

app.MapGet("/ping", () => Results.Ok("OK"));

app.MapGet("/v1/models", () => Results.Json(new JsonObject
{
    ["object"] = "list",
    ["data"] = new JsonArray(new JsonObject { ["id"] = ServedModel, ["object"] = "model", ["owned_by"] = "stand-in" }),
}));

app.MapGet("/requests", () => Results.Text("[" + string.Join(",", requests) + "]", "application/json"));
app.MapDelete("/requests", () =>
{
    requests.Clear();
    return Results.Ok();
});

app.MapPost("/v1/chat/completions", Complete);
app.MapPost("/chat/completions", Complete);

app.Run();

async Task Complete(HttpContext context)
{
    string text;
    using (var reader = new StreamReader(context.Request.Body, Encoding.UTF8))
    {
        text = await reader.ReadToEndAsync();
    }

    JsonObject? body;
    try
    {
        body = JsonNode.Parse(text) as JsonObject;
    }
    catch (JsonException)
    {
        body = null;
    }

    if (body is null || body["messages"] is not JsonArray messages)
    {
        await WriteErrorAsync(context, 400, "invalid_request_error", "The body must be a JSON object with \"messages\".");
        return;
    }

    requests.Enqueue(body.ToJsonString());

    string question = LastUserText(messages);
    if (question.StartsWith("#error", StringComparison.Ordinal))
    {
        int status = int.TryParse(question["#error".Length..].Trim(), out int asked) && asked >= 400 && asked < 600 ? asked : 500;
        await WriteErrorAsync(context, status, status == 429 ? "rate_limit_error" : "server_error", $"Stand-in error {status}.");
        return;
    }

    string model = body["model"]?.GetValue<string>() ?? ServedModel;
    string answer = "Answer to: " + question;
    string id = "chatcmpl-" + Guid.NewGuid().ToString("N");
    long created = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    int promptTokens = Math.Max(1, text.Length / 4);
    int completionTokens = Math.Max(1, answer.Length / 4);

    if (body["stream"]?.GetValue<bool>() != true)
    {
        await context.Response.WriteAsJsonAsync(new JsonObject
        {
            ["id"] = id,
            ["object"] = "chat.completion",
            ["created"] = created,
            ["model"] = model,
            ["choices"] = new JsonArray(new JsonObject
            {
                ["index"] = 0,
                ["message"] = new JsonObject { ["role"] = "assistant", ["content"] = answer },
                ["finish_reason"] = "stop",
            }),
            ["usage"] = Usage(promptTokens, completionTokens),
        });
        return;
    }

    bool slow = question.StartsWith("#slow", StringComparison.Ordinal);
    bool includeUsage = body["stream_options"]?["include_usage"]?.GetValue<bool>() == true;
    CancellationToken stop = context.RequestAborted;

    context.Response.StatusCode = 200;
    context.Response.ContentType = "text/event-stream";
    context.Response.Headers.CacheControl = "no-cache";

    async Task SendAsync(JsonObject chunk)
    {
        chunk["id"] = id;
        chunk["object"] = "chat.completion.chunk";
        chunk["created"] = created;
        chunk["model"] = model;
        await context.Response.WriteAsync("data: " + chunk.ToJsonString() + "\n\n", stop);
        await context.Response.Body.FlushAsync(stop);
        if (slow)
        {
            await Task.Delay(200, stop);
        }
    }

    JsonObject Choice(JsonObject delta, string? finishReason) => new()
    {
        ["choices"] = new JsonArray(new JsonObject
        {
            ["index"] = 0,
            ["delta"] = delta,
            ["finish_reason"] = finishReason,
        }),
    };

    try
    {
        await SendAsync(Choice(new JsonObject { ["role"] = "assistant", ["content"] = "" }, null));
        foreach (string piece in Pieces(answer))
        {
            await SendAsync(Choice(new JsonObject { ["content"] = piece }, null));
        }

        await SendAsync(Choice(new JsonObject(), "stop"));
        if (includeUsage)
        {
            await SendAsync(new JsonObject { ["choices"] = new JsonArray(), ["usage"] = Usage(promptTokens, completionTokens) });
        }

        await context.Response.WriteAsync("data: [DONE]\n\n", stop);
        await context.Response.Body.FlushAsync(stop);
    }
    catch (OperationCanceledException) when (stop.IsCancellationRequested)
    {
        // The client stopped the answer and closed the connection.
    }
}

// The text of the last user message: a string content, or the text parts of an array content joined by line breaks.
static string LastUserText(JsonArray messages)
{
    JsonNode? content = messages
        .OfType<JsonObject>()
        .LastOrDefault(message => message["role"]?.GetValue<string>() == "user")?["content"];
    return content switch
    {
        JsonValue value when value.TryGetValue(out string? single) => single,
        JsonArray parts => string.Join("\n", parts
            .OfType<JsonObject>()
            .Where(part => part["type"]?.GetValue<string>() == "text")
            .Select(part => part["text"]?.GetValue<string>() ?? "")),
        _ => "",
    };
}

// The answer cut after each space, so it arrives in several chunks as a model's would.
static IEnumerable<string> Pieces(string answer)
{
    int start = 0;
    for (int i = 0; i < answer.Length; i++)
    {
        if (answer[i] == ' ')
        {
            yield return answer[start..(i + 1)];
            start = i + 1;
        }
    }

    if (start < answer.Length)
    {
        yield return answer[start..];
    }
}

static JsonObject Usage(int promptTokens, int completionTokens) => new()
{
    ["prompt_tokens"] = promptTokens,
    ["completion_tokens"] = completionTokens,
    ["total_tokens"] = promptTokens + completionTokens,
    ["prompt_tokens_details"] = new JsonObject { ["cached_tokens"] = 0 },
};

static Task WriteErrorAsync(HttpContext context, int status, string type, string message)
{
    context.Response.StatusCode = status;
    return context.Response.WriteAsJsonAsync(new JsonObject
    {
        ["error"] = new JsonObject { ["message"] = message, ["type"] = type, ["code"] = null },
    });
}
