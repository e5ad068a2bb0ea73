using System;
using Prisarix.Scaffolding;

namespace Prisarix.CAE.AiBridge.Channel;

/// <summary>Holds what the channel keeps about one opened project while a call runs.</summary>
/// <typeparam name="TContext">The type of the project state the session wraps.</typeparam>
public sealed class BridgeSession<TContext> : Disposable
  where TContext : class
{
  /// <summary>The resources the session owns, disposed with it.</summary>
  private readonly IDisposable? _resources;

  /// <summary>Initializes the session over the project state.</summary>
  /// <param name="context">The project state the session wraps.</param>
  /// <param name="projectFolder">The folder under which the project is kept.</param>
  public BridgeSession(TContext context, string projectFolder)
  {
    Guard.ThrowIf.Argument.IsNull(context, nameof(context));
    Guard.ThrowIf.Argument.IsNull(projectFolder, nameof(projectFolder));

    Context = context;
    ProjectFolder = projectFolder;
  }

  /// <summary>Initializes the session with the resources it owns, disposed with it.</summary>
  /// <param name="context">The project state the session wraps.</param>
  /// <param name="projectFolder">The folder under which the project is kept.</param>
  /// <param name="resources">The resources of the session, disposed when the session is.</param>
  public BridgeSession(TContext context, string projectFolder, IDisposable resources) : this(context, projectFolder)
  {
    Guard.ThrowIf.Argument.IsNull(context, nameof(context));
    Guard.ThrowIf.Argument.IsNull(projectFolder, nameof(projectFolder));
    Guard.ThrowIf.Argument.IsNull(resources, nameof(resources));

    _resources = resources;
  }

  /// <summary>The project state the session wraps.</summary>
  public TContext Context { get; }

  /// <summary>The folder under which this project is kept, where the journal is written.</summary>
  public string ProjectFolder { get; }

  /// <inheritdoc cref="Disposable.FreeManagedResources"/>
  protected override void FreeManagedResources() => _resources?.Dispose();
}
