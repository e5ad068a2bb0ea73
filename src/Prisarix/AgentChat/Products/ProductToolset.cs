using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.AgentChat.Json;

namespace Prisarix.AgentChat.Products;

/// <summary>Configuration a tool group gives a product: instructions and the tools.</summary>
public sealed record ProductToolset
{
	/// <summary>Initializes a new instance of the <see cref="ProductToolset" /> class.</summary>
	/// <param name="instructions">Instructions about the tools; nothing when there are none.</param>
	/// <param name="tools">All tools the group defines.</param>
	public ProductToolset(string instructions, ImmutableArray<ToolDescription> tools)
	{
		Guard.ThrowIf.Argument.IsNull(instructions);
		// Enumerating a default array throws, and FindProblems enumerates Tools.
		Guard.ThrowIf.Argument.IsStructNotInitialized(!tools.IsDefault, nameof(tools));

		Instructions = instructions;
		Tools = tools;
	}

	/// <summary>Instructions about the tools; nothing when there are none.</summary>
	public string Instructions { get; }

	/// <summary>All tools the group defines.</summary>
	public ImmutableArray<ToolDescription> Tools { get; }

	/// <summary>Finds problems that would make the model refuse every request.</summary>
	/// <returns>Problems found; nothing when the toolset is valid.</returns>
	public ImmutableArray<string> FindProblems()
	{
		ImmutableArray<string>.Builder problems = ImmutableArray.CreateBuilder<string>();
		// unique records names already seen. reported makes a name used three times produce one
		// problem, not two.
		HashSet<string> unique = new(StringComparer.Ordinal);
		HashSet<string> reported = new(StringComparer.Ordinal);

		foreach (ToolDescription tool in Tools)
		{
			// An invalid name never enters unique, so a repeated bad name is reported as invalid
			// each time, never as repeated.
			if (!IsValidName(tool.Name))
			{
				problems.Add($"Tool name '{tool.Name}' must match ^[A-Za-z0-9_]{{1,64}}$.");
			}
			else if (!unique.Add(tool.Name) && reported.Add(tool.Name))
			{
				problems.Add($"Tool name '{tool.Name}' is used more than once.");
			}

			// The schema is checked even when the name is bad, so one tool can add two problems.
			if (!JsonText.IsObject(tool.InputSchema))
			{
				problems.Add($"Input schema of tool '{tool.Name}' is not a JSON object.");
			}
		}

		return problems.ToImmutable();
	}

	/// <summary>Decides whether a tool name is legal.</summary>
	/// <param name="name">Tool name to check.</param>
	/// <returns><see langword="true" /> for a legal name.</returns>
	private static bool IsValidName(string name)
	{
		// Only ASCII letters, digits and '_' count, so 'é' or '-' fail. A 64-character name
		// passes, while 65 characters or "" fail.
		return name.Length is >= 1 and <= 64
			&& name.All(character =>
				character is >= 'A' and <= 'Z'
					or >= 'a' and <= 'z'
					or >= '0' and <= '9'
					or '_');
	}
}
