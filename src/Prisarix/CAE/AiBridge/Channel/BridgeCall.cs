using Prisarix.Scaffolding;
using System.Text.Json;

namespace Prisarix.CAE.AiBridge.Channel;

/// <summary>Runs one call of a tool against the project it opens until the call finishes with it.</summary>
public abstract class BridgeCall : Disposable
{
  /// <summary>The folder under which this project is kept, where the journal is written.</summary>
  public abstract string ProjectFolder { get; }

  /// <summary>Runs the call against the project and gives the result back as a JSON value.</summary>
  /// <param name="args">The arguments, as JSON, of the tool.</param>
  /// <returns>The result as a JSON value.</returns>
  /// <exception cref="ToolFailure">The call finished with a message the AI is shown instead of a result.</exception>
  public abstract JsonElement Run(JsonElement args);
}
