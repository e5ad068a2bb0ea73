using System;
using System.Collections.Immutable;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Prisarix.AgentChat.Conversations;

namespace Prisarix.AgentChat.Models;

/// <summary>
/// Presents a failure reported by, or while waiting for, a model provider.
/// </summary>
/// <remarks>
/// A provider's message reaches the user and the log on the far side of a trust boundary while
/// the credential it may carry stays here. Constructing an instance by means other than those
/// below, or carrying one past this boundary, bypasses <see cref="Hiding"/> and would permit a
/// credential to escape.
/// </remarks>
internal sealed class ModelProviderException : Exception
{
    /// <summary>
    /// A kind naming an exhausted quota is never transient, even when the status or another kind
    /// would make it so.
    /// </summary>
    private const string QuotaKind = "insufficient_quota";

    /// <summary>
    /// Kinds under which repeating the same request could succeed; both the type and the code of an
    /// error body are checked against this list.
    /// </summary>
    private static readonly ImmutableArray<string> TransientKinds = ImmutableArray.Create(
        "overloaded_error",
        "api_error",
        "rate_limit_error",
        "timeout_error",
        "server_error",
        "rate_limit_exceeded"
    );

    /// <inheritdoc />
    public ModelProviderException(string message)
        : base(message)
    {
        Guard.ThrowIf.Argument.IsNull(message);
    }

    /// <inheritdoc />
    public ModelProviderException(string message, Exception inner)
        : base(message, inner)
    {
        Guard.ThrowIf.Argument.IsNull(message);
        Guard.ThrowIf.Argument.IsNull(inner);
    }

    /// <summary>
    /// The only constructor that sets IsTransient or RetryAfter; the public constructors leave
    /// IsTransient false and RetryAfter null.
    /// </summary>
    private ModelProviderException(string message, Exception? inner, bool isTransient, TimeSpan? retryAfter)
        : base(message, inner)
    {
        IsTransient = isTransient;
        RetryAfter = retryAfter;
    }

    /// <summary>
    /// Gets a value indicating whether repeating the same request could succeed.
    /// </summary>
    public bool IsTransient { get; }

    /// <summary>
    /// Gets the earliest moment the provider asked for, when it asked for one.
    /// </summary>
    public TimeSpan? RetryAfter { get; }

    /// <summary>
    /// Reports a failure that repeating the same request could outlast.
    /// </summary>
    /// <param name="message">States what failed.</param>
    /// <returns>The exception describing the failure.</returns>
    internal static ModelProviderException Transient(string message)
    {
        Guard.ThrowIf.Argument.IsNull(message);
        return new ModelProviderException(message, null, true, null);
    }

    /// <inheritdoc cref="Transient(string)"/>
    internal static ModelProviderException Transient(string message, Exception inner)
    {
        Guard.ThrowIf.Argument.IsNull(message);
        Guard.ThrowIf.Argument.IsNull(inner);
        return new ModelProviderException(message, inner, true, null);
    }

    /// <summary>
    /// Reports the error a provider announced within a response it had already accepted, so no
    /// transport status remained to report.
    /// </summary>
    /// <param name="kind">Identifies the kind of error.</param>
    /// <param name="message">States what it reported.</param>
    /// <returns>The exception describing the failure; transient when retrying can succeed.</returns>
    internal static ModelProviderException FromStreamError(string kind, string message)
    {
        Guard.ThrowIf.Argument.IsNull(kind);
        Guard.ThrowIf.Argument.IsNull(message);
        // The kind prefixes the message, so a stream error reading "overloaded_error: busy" stays
        // distinguishable from one built by FromErrorBody.
        return new ModelProviderException(kind + ": " + message, null, TransientKinds.Contains(kind), null);
    }

    /// <summary>
    /// Reports an unsuccessful response, reading from it what distinguishes transient failures
    /// from permanent ones and anything together from neither.
    /// </summary>
    /// <param name="status">The HTTP status code of the response.</param>
    /// <param name="body">The body of the response.</param>
    /// <param name="key">The API key, or a value containing none.</param>
    /// <param name="retryAfter">The earliest moment the provider asked for the request again.</param>
    /// <returns>The exception describing the failure.</returns>
    internal static ModelProviderException FromErrorBody(int status, string body, string key = "", TimeSpan? retryAfter = null)
    {
        Guard.ThrowIf.Argument.IsNull(body);
        var parsed = ErrorBody.Parse(body);
        // When the body yields no message the status stands in, as "HTTP 503"; the message ends up
        // null only when the body's type and message disagree.
        var result = new ModelProviderException(parsed.Message ?? $"HTTP {status}", null, parsed.IsTransientAt(status), retryAfter);
        // An empty or null key is skipped, since replacing an empty string would not hide anything
        // and would throw.
        return string.IsNullOrEmpty(key) ? result : result.Hiding(key, "[key]");
    }

    /// <summary>
    /// Reports a request for a model the configuration does not name.
    /// </summary>
    /// <param name="model">Names the model.</param>
    /// <returns>The exception describing the failure.</returns>
    internal static ModelProviderException NotConfigured(ModelId model)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        return new ModelProviderException($"Model '{model.Model}' of provider '{model.Provider}' is not configured.");
    }

    /// <summary>
    /// Reports a provider whose configuration omits values it cannot work without.
    /// </summary>
    /// <param name="providerId">Identifies the provider.</param>
    /// <param name="fields">The fields still to be filled.</param>
    /// <returns>The exception describing the failure.</returns>
    internal static ModelProviderException FieldsMissing(string providerId, ImmutableArray<string> fields)
    {
        Guard.ThrowIf.Argument.IsNull(providerId);
        Guard.ThrowIf.Argument.IsStructNotInitialized(!fields.IsDefault, nameof(fields));
        return new ModelProviderException($"Provider '{providerId}' is not set up: fill in {string.Join(", ", fields)}.");
    }

    /// <summary>
    /// Produces this exception with every occurrence of a secret replaced.
    /// </summary>
    /// <param name="secret">The text to remove.</param>
    /// <param name="placeholder">What takes its place.</param>
    /// <returns>The exception itself when <paramref name="secret"/> does not occur.</returns>
    internal ModelProviderException Hiding(string secret, string placeholder)
    {
        Guard.ThrowIf.Argument.IsNull(secret);
        Guard.ThrowIf.Argument.IsNull(placeholder);
        // Returning this keeps the same instance when nothing needs hiding, so callers must not
        // assume a fresh object.
        if (!Message.Contains(secret, StringComparison.Ordinal))
        {
            return this;
        }

        // The inner exception is carried over untouched, so its own message is not searched for
        // the secret.
        return new ModelProviderException(Message.Replace(secret, placeholder), InnerException, IsTransient, RetryAfter);
    }

    /// <summary>
    /// 408 (request timeout), 429 (too many requests) and every status from 500 upward count as
    /// transient; other 4xx codes do not.
    /// </summary>
    private static bool IsTransientStatus(int status) => status >= 500 || status is 408 or 429;

    private sealed class ErrorBody
    {
        private readonly ImmutableArray<string> _kinds;
        private readonly int? _status;

        private ErrorBody(string? message, ImmutableArray<string> kinds, int? status)
        {
            Message = message;
            _kinds = kinds;
            _status = status;
        }

        public string? Message { get; }

        public static ErrorBody Parse(string body)
        {
            Guard.ThrowIf.Argument.IsNull(body);
            try
            {
                var root = JsonNode.Parse(body);
                // The error member may be an object with type, message and code, or a plain value;
                // anything else falls through to the top-level message and status.
                switch (root?["error"])
                {
                    case JsonObject error:
                        return new ErrorBody(
                            Describe(error["type"]?.GetValue<string>(), error["message"]?.GetValue<string>()),
                            Kinds(error),
                            FindNumber(error["code"])
                        );
                    case JsonValue { } plain: // An OpenAI-compatible endpoint may name the error
                        return new ErrorBody(plain.GetValue<string>(), ImmutableArray<string>.Empty, null);
                }

                // A body with neither form still yields a message and a status when it carries
                // them at the top level.
                return new ErrorBody(root?["message"] is JsonValue v ? v.GetValue<string>() : null, ImmutableArray<string>.Empty, FindNumber(root?["status"]));
            }
            catch (Exception ex) when (ex is JsonException or InvalidOperationException or FormatException)
            {
                // The body is addressed to a reader, not to this object.
                return new ErrorBody(null, ImmutableArray<string>.Empty, null);
            }
        }

        public bool IsTransientAt(int status)
        {
            // Quota takes precedence over every other signal, because retrying cannot refill it.
            if (_kinds.Contains(QuotaKind))
            {
                return false;
            }

            // A real error status decides on its own; below 400 (as in a stream that had already
            // succeeded) the body's status and kinds decide, with the body's status taking the
            // place of the transport one.
            return status >= 400 ? IsTransientStatus(status) : IsTransientStatus(_status ?? status) || _kinds.Any(TransientKinds.Contains);
        }

        /// <summary>
        /// Both type and code are gathered so either can mark the quota or a transient kind;
        /// non-string values are dropped.
        /// </summary>
        private static ImmutableArray<string> Kinds(JsonObject error) => new[] { FindString(error["type"]), FindString(error["code"]) }.OfType<string>().ToImmutableArray();

        private static string? FindString(JsonNode? node) => node is JsonValue v && v.TryGetValue(out string? result) ? result : null;

        private static int? FindNumber(JsonNode? node) => node is JsonValue v && v.TryGetValue(out int result) ? result : null;

        /// <summary>
        /// With a type but no message the result is null so the caller falls back to the HTTP
        /// status rather than showing only the type.
        /// </summary>
        private static string? Describe(string? type, string? message) => type is null ? message : message is null ? null : $"{type}: {message}";
    }
}
