using System;
using Prisarix.Scaffolding;

namespace Prisarix.ASU.AiBridge.Channel;

/// <summary>
/// Область открытого проекта на одно обращение ИИ к мосту: состояние проекта инструментов
/// и всякое удержанное с ним до конца обращения.
/// </summary>
/// <typeparam name="TContext">Состояние открытого проекта инструментов.</typeparam>
public sealed class BridgeSession<TContext> : Disposable
    where TContext : class
{
    /// <summary>Инициализирует новый экземпляр.</summary>
    /// <param name="context">Состояние открытого проекта.</param>
    /// <param name="projectFolder">Папка открытого проекта — куда писать журнал обращений ИИ.</param>
    /// <param name="resources">Удерживается сессией до её конца; удаляется вместе с ней.</param>
    public BridgeSession(TContext context, string projectFolder, IDisposable resources)
    {
        Guard.ThrowIf.Argument.IsNull(context);
        Guard.ThrowIf.Argument.IsNull(projectFolder);
        Guard.ThrowIf.Argument.IsNull(resources);
        // The context and folder belong to the session; the handler disposes it through using once
        // the response is journaled.
        Context = context;
        ProjectFolder = projectFolder;
        _resources = resources;
    }

    /// <summary>Состояние открытого проекта.</summary>
    public TContext Context { get; }

    /// <summary>Папка открытого проекта — куда писать журнал обращений ИИ.</summary>
    public string ProjectFolder { get; }

    /// <summary>Освобождает держанное с ним.</summary>
    protected override void FreeManagedResources()=> _resources.Dispose();

    #region Внутреннее состояние

    private readonly IDisposable _resources;

    #endregion Внутреннее состояние
}
