/*
 * Holds the two enum messages, title and label, that an instance count dialog shows; neither may
 * be null.
 */
using System;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>What the instance count dialog asks for.</summary>
public sealed class InstanceCountQuestion
{
    public InstanceCountQuestion(Enum title, Enum label)
    {
        Guard.ThrowIf.Argument.IsNull(title);
        Guard.ThrowIf.Argument.IsNull(label);
        Title = title;
        Label = label;
    }

    public Enum Title { get; }
    public Enum Label { get; }
}
