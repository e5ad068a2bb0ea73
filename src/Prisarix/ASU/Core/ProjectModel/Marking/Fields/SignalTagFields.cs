/*
 * Holds a signal tag's device and connection texts, each marked with a localization key and empty
 * by default.
 */
using Prisarix.CAE.Model.Markable;
using Prisarix.ObjectLib.ASU.Db.Localization;

namespace Prisarix.ASU.Core.ProjectModel.Marking.Fields;

public sealed class SignalTagFields
{
    [Markable(AsuDbLocalizationDictionary.SignalTagDevice)]
    public string Device { get; init; } = string.Empty;

    [Markable(AsuDbLocalizationDictionary.SignalTagConnection)]
    public string Connection { get; init; } = string.Empty;
}
