/*
 * Holds a conversation's model configuration in an immutable record; the constructor checks the
 * required values once, and get-only properties keep them fixed afterwards.
 */
using System;
using Guard;
using Prisarix.AgentChat.Attachments;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Settings;

namespace Prisarix.AgentChat.Models;

/// <summary>
/// Per-conversation client config: everything a provider needs besides the per-call history and attachments.
/// </summary>
internal sealed record ModelClientOptions
{
    public ModelClientOptions(
        ModelId model,
        string? modelPrefix,
        ModelSettings settings,
        string? effort,
        ImagePreparation images,
        TimeSpan streamIdleTimeout)
    {
        // Only model, settings and images are required; modelPrefix and effort may be null.
        ThrowIf.Argument.IsNull(model, nameof(model));
        ThrowIf.Argument.IsNull(settings, nameof(settings));
        ThrowIf.Argument.IsNull(images, nameof(images));
        Model = model;
        ModelPrefix = modelPrefix;
        Settings = settings;
        Effort = effort;
        Images = images;
        // The timeout is stored as given, with no range check, so zero or negative values pass
        // through.
        StreamIdleTimeout = streamIdleTimeout;
    }

    public ModelId Model { get; }

    public string? ModelPrefix { get; }

    public ModelSettings Settings { get; }

    public string? Effort { get; }

    public ImagePreparation Images { get; }

    public TimeSpan StreamIdleTimeout { get; }
}
