using System;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.CAE.AiChat;

/// Ярлыки по видам действий с объектом: добавлению, правке и удалению
public sealed class ToolHints<THint> where THint : struct, Enum
{
    private readonly ConstantDictionary<ToolKind, THint> _hints;

    /// <summary>
    /// One label per action kind; the dictionary is fixed at construction and cannot change later.
    /// </summary>
    public ToolHints(THint add, THint edit, THint delete) => _hints = ConstantDictionary.Create(
        (ToolKind.Add, add), (ToolKind.Edit, edit), (ToolKind.Delete, delete));
}
