using System;
using Prisarix.ASU.AiBridge.Channel;
using Prisarix.ASU.Bridge.Contract;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.Utils;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.AiBridge;

/// <summary>
/// Разрешения ИИ текущего пользователя. Они хранятся в файле <see cref="AiAccessFileStore"/>.
/// </summary>
[Component(typeof(IAiAccessStore))]
public sealed class CurrentUserAiAccess : IAiAccessStore
{
    /// <summary>
    /// The path is fixed when the component is built, so it always refers to the user current at
    /// that moment.
    /// </summary>
    private readonly AiAccessFileStore _store = new(AsuBridge.Product.AccessFile());

    /// <summary>Текущие разрешения.</summary>
    public AiAccess Current => _store.Current;

    /// <summary>Сохраняет разрешения.</summary>
    public void Save(AiAccess access)
    {
        Guard.ThrowIf.Argument.IsNull(access);

        _store.Save(access);
    }

    /// <summary>Разрешения изменились.</summary>
    public event EventHandler? Changed
    {
        // Handlers are attached to the store itself, so they fire on any save made through it, not
        // only through this class.
        add => _store.Changed += value;
        remove => _store.Changed -= value;
    }
}
