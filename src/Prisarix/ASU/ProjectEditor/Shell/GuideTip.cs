/*
 * Builds a title-and-text tip by localizing two enum messages, and rejects a null for either
 * before any lookup.
 */
using System;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.ProjectEditor.Shell;

public sealed record GuideTip(string Title, string Text)
{

    public static GuideTip Of(Enum title, Enum text)
    {
        Guard.ThrowIf.Argument.IsNull(title);
        Guard.ThrowIf.Argument.IsNull(text);
        return new GuideTip(
            Title: LocalizationManager.Localize(title),
            Text: LocalizationManager.Localize(text)
        );
    }
}
