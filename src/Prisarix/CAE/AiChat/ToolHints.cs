using System;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.AiChat;

/// Ярлыки по видам действий с объектом: добавлению, правке и удалению
public sealed class ToolHints<THint> where THint : struct, Enum
{
    private readonly ConstantDictionary<ToolKind, THint> _hints;

    /// <summary>
    /// One label per action kind; the dictionary is fixed at construction and cannot change later.
    /// </summary>
    public ToolHints(THint Adds, THint Edits, THint Removes) => _hints = ConstantDictionary.Create(
        (ToolKind.Add, Adds), (ToolKind.Edit, Edits), (ToolKind.Delete, Removes));

    /// <summary>Ярлык действия указанного вида на языке пользователя</summary>
    public string Of(ToolKind kind) => _hints[kind].GetLocalizedString();
}
