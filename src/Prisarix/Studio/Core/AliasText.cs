using System;
using System.Collections.Generic;

namespace Prisarix.Studio.Core;

/// <summary>
/// Aliases of a configuration: lines of the form <c>key=value</c> that give other values for
/// keys of the configuration. Blank lines and lines without '=' are skipped; a key given twice
/// keeps its last value; keys are compared without regard to case.
/// </summary>
public sealed class AliasText
{
    private readonly Dictionary<string, string> _values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

    public AliasText(string text)
    {
        Text = text ?? string.Empty;
        foreach (var line in Text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
        {
            var separator = line.IndexOf('=');
            if (separator <= 0)
            {
                continue;
            }

            var key = line.Substring(0, separator).Trim();
            if (key.Length != 0)
            {
                _values[key] = line.Substring(separator + 1).Trim();
            }
        }
    }

    /// <summary>
    /// The text the aliases were read from.
    /// </summary>
    public string Text { get; }

    /// <summary>
    /// Whether there is an alias for <paramref name="key"/>.
    /// </summary>
    public bool Contains(string key) => key != null && _values.ContainsKey(key);

    /// <summary>
    /// The alias value of <paramref name="key"/>; null when there is none.
    /// </summary>
    public string Get(string key) => key != null && _values.TryGetValue(key, out var value) ? value : null;

    public override string ToString() => Text;
}
