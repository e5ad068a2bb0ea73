using Prisarix.CAE.AiBridge.Access;
using Prisarix.CAE.AiBridge.Contract;
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Text.Json;

namespace Prisarix.CAE.AiBridge.Channel;

/// <summary>Collects the tools of one build over the expected type of project state in evviVel.</summary>
/// <typeparam name="TContext">The type of the project state of the build.</typeparam>
public sealed class BridgeToolSet<TContext> where TContext : class
{
  private readonly ImmutableArray<(string Name, Func<TContext, JsonElement, JsonElement> Run)> _tools;

  /// <summary>Initializes the empty set the Add calls build up.</summary>
  public BridgeToolSet() : this(ImmutableArray<(string Name, Func<TContext, JsonElement, JsonElement> Run)>.Empty)
  {
  }

  /// <summary>Initializes a set over the tools it is given.</summary>
  /// <param name="tools">The tools with the functions of their calls.</param>
  private BridgeToolSet(ImmutableArray<(string Name, Func<TContext, JsonElement, JsonElement> Run)> tools)
  {
    _tools = tools;
  }

  /// <summary>Joins the tools of the sets over one type of project state, keeping every call apart.</summary>
  /// <param name="sets">The sets to join, over one and the same type of state.</param>
  /// <returns>One set over the tools of all the sets, in order.</returns>
  public static BridgeToolSet<TContext> Of(params BridgeToolSet<TContext>[] sets)
  {
    Guard.ThrowIf.Argument.IsNull(sets, nameof(sets));

    // Sets are immutable, so joining them copies the tool lists and changes none of the sets.
    return new BridgeToolSet<TContext>(
      [.. sets.SelectMany(set => set._tools)]);
  }

  /// <summary>Binds the tools of the set to the project their calls open.</summary>
  /// <param name="project">The project the calls open.</param>
  /// <param name="labels">The titles and kinds of the tools.</param>
  /// <returns>The toolbox over the tools of the set, in order.</returns>
  public BridgeToolbox Over(IBridgeProject<TContext> project, IToolLabels labels)
  {
    Guard.ThrowIf.Argument.IsNull(project, nameof(project));
    Guard.ThrowIf.Argument.IsNull(labels, nameof(labels));

    ImmutableArray<IBridgeTool>.Builder tools = ImmutableArray.CreateBuilder<IBridgeTool>(_tools.Length);

    // Duplicate names are only caught later by the BridgeToolbox constructor, which throws
    // ArgumentException.
    foreach ((string name, Func<TContext, JsonElement, JsonElement> run) in _tools)
      tools.Add(new Tool(name, labels, project, run));

    return new BridgeToolbox(tools.MoveToImmutable());
  }

  /// <summary>Collects one tool of the build, whose result is meaningful without an argument.</summary>
  /// <typeparam name="TResult">The type of result the tool gives.</typeparam>
  /// <param name="name">The name of the tool in the contract.</param>
  /// <param name="tool">The function of its call over the state of the project it opens.</param>
  /// <returns>The set with the tool added at its end.</returns>
  public BridgeToolSet<TContext> Add<TResult>(string name, Func<TContext, TResult> tool)
  {
    Guard.ThrowIf.Argument.IsNull(name, nameof(name));
    Guard.ThrowIf.Argument.IsNull(tool, nameof(tool));

    // Arguments are ignored, so the tool runs even when the AI sends none or a non-object.
    return new BridgeToolSet<TContext>(_tools.Add((name, (context, _) => BridgeJson.ToElement(tool(context)))));
  }

  /// <summary>Collects one tool of the build, whose argument the AI sends as a JSON object.</summary>
  /// <typeparam name="TArgs">The type of the argument the tool takes.</typeparam>
  /// <typeparam name="TResult">The type of result the tool gives.</typeparam>
  /// <param name="name">The name of the tool in the contract.</param>
  /// <param name="tool">The function of its call over the state of the project it opens and its argument.</param>
  /// <returns>The set with the tool added at its end.</returns>
  public BridgeToolSet<TContext> Add<TArgs, TResult>(string name, Func<TContext, TArgs, TResult> tool)
  {
    Guard.ThrowIf.Argument.IsNull(name, nameof(name));
    Guard.ThrowIf.Argument.IsNull(tool, nameof(tool));

    return new BridgeToolSet<TContext>(
      _tools.Add((name, (context, args) => BridgeJson.ToElement(tool(context, Read<TArgs>(args))))));
  }

  /// <summary>Reads the JSON object of the AI arguments into the type the tool of the build takes.</summary>
  /// <typeparam name="T">The argument type the tool takes.</typeparam>
  /// <param name="args">The arguments the AI sent.</param>
  /// <returns>The arguments read into the type.</returns>
  /// <exception cref="ToolFailure">The arguments are no JSON object or cannot be read into the type.</exception>
  private static T Read<T>(JsonElement args)
  {
    // Null or a missing argument, or an array, fails with invalid_argument before any
    // deserializing is tried.
    if (args.ValueKind is not JsonValueKind.Object)
      throw new ToolFailure("invalid_argument", "The arguments are no JSON object");

    try
    {
      return BridgeJson.Read<T>(args);
    }
    catch (JsonException ex)
    {
      /* The AI is told why its arguments could not be read. */
      throw new ToolFailure("invalid_argument", ex.Message);
    }
  }

  /// <summary>One tool of the build, bound to the project its calls open.</summary>
  private sealed class Tool : IBridgeTool
  {
    private readonly IBridgeProject<TContext> _project;
    private readonly IToolLabels _labels;
    private readonly Func<TContext, JsonElement, JsonElement> _run;

    public Tool(string name, IToolLabels labels, IBridgeProject<TContext> project,
      Func<TContext, JsonElement, JsonElement> run)
    {
      Guard.ThrowIf.Argument.IsNull(name, nameof(name));
      Guard.ThrowIf.Argument.IsNull(labels, nameof(labels));
      Guard.ThrowIf.Argument.IsNull(project, nameof(project));
      Guard.ThrowIf.Argument.IsNull(run, nameof(run));

      Name = name;
      // The kind is fixed when the toolbox is built, while the title is looked up anew each time.
      Kind = labels.KindOf(name);
      _project = project;
      _labels = labels;
      _run = run;
    }

    public string Name { get; }

    public string Title => _labels.Of(Name);

    public ToolKind Kind { get; }

    public BridgeCall? Open()
    {
      // No open project gives null, which the handler answers with no_project.
      return _project.Open() is { } session ? new Call(session, _run) : null;
    }
  }

  /// <summary>One call of a tool of the build, over the state of the project it opened.</summary>
  private sealed class Call : BridgeCall
  {
    private readonly BridgeSession<TContext> _session;
    private readonly Func<TContext, JsonElement, JsonElement> _run;

    public Call(BridgeSession<TContext> session, Func<TContext, JsonElement, JsonElement> run)
    {
      Guard.ThrowIf.Argument.IsNull(session, nameof(session));
      Guard.ThrowIf.Argument.IsNull(run, nameof(run));

      _session = session;
      _run = run;
    }

    public override string ProjectFolder => _session.ProjectFolder;

    /// <summary>
    /// Each Run uses the context of the session opened for this call, never one kept from an
    /// earlier call.
    /// </summary>
    public override JsonElement Run(JsonElement args) => _run(_session.Context, args);

    /// <summary>
    /// Disposing the call disposes the session and any resources it owns.
    /// </summary>
    protected override void FreeManagedResources() => _session.Dispose();
  }
}
