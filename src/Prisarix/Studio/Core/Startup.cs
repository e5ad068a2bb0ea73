/*
 * Declares a marker attribute for command classes, together with a static Startup holder that
 * exposes two process-wide events and a HideWhenClose flag defaulting to true. Each event is
 * raised by its own static method with a null sender, and Startup also offers a shortcut to the
 * studio instance.
 */
using System;

namespace Prisarix.Studio.Core;

[AttributeUsage(AttributeTargets.Class)]
public sealed class StudionCommandAttribute : Attribute { }

public class Startup
{
    public static event EventHandler StartUpEnded;

    public static void OnStartUpEnded()
    {
        // With no subscribers, the null-conditional call does nothing.
        StartUpEnded?.Invoke(null, EventArgs.Empty);
    }

    public static IStudio Studio => Prisarix.Studio.Studio.Instance;
    public static bool HideWhenClose { get; set; } = true;

    public static event EventHandler StartEnded;
    public static void InvokeStartEnded()
    {
        StartEnded?.Invoke(null, EventArgs.Empty);
    }
}
