/*
 * Resolves a node instance from a name the assistant gives, searching the nodes under every system
 * root. Find trims the name, gets its matches from Matching, and returns the single match or
 * throws a ToolFailure: not_found with suggestions by name stem, or ambiguous, listing each match
 * with its element's full number when it has an element.
 */
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.ObjectLib.ASU.Db.Project;
using System;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.ASU.Assistant;

public static class NodeNames
{
	/// <summary>
	/// Names compare trimmed and ignoring case; zero or several matches throw with hints.
	/// </summary>
	public static DbAsuNodeInstance Find(AsuProjectModel model, string name)
	{
		model.ThrowIfNull();
		name.ThrowIfNull();
		var wanted = name.Trim();
		ImmutableArray<DbAsuNodeInstance> matching = Matching(model, wanted);
		return matching.Length switch
		{
			0 => throw new ToolFailure("not_found", $"No node is named '{wanted}': get_project gives the names",
				NameHints.OfStem([.. All(model).Select(node => node.InstanceName)], wanted)),
			1 => matching[0],
			_ => throw new ToolFailure("ambiguous", $"Several nodes are named '{wanted}'", [.. matching.Select(node => node.Element is { } element ? $"{node.InstanceName} in {model.Systems.FullNumber(element)}" : node.InstanceName)])
		};
	}

	/// <summary>
	/// Unlike Find, gives every match, possibly none, and does not throw on zero or several.
	/// </summary>
	public static ImmutableArray<DbAsuNodeInstance> Matching(AsuProjectModel model, string name)
	{
		model.ThrowIfNull();
		name.ThrowIfNull();
		var wanted = name.Trim();
		return [.. All(model).Where(node => IsNamed(node, wanted))];
	}

	/// <summary>
	/// Nodes are gathered under every system root.
	/// </summary>
	private static ImmutableArray<DbAsuNodeInstance> All(AsuProjectModel model) => [.. model.Systems.Roots.SelectMany(root => model.Nodes.NodesUnder(root))];

	/// <summary>
	/// Only the node's name is trimmed here, since callers trim the wanted name first, so "  AHU1 "
	/// matches a node named "ahu1 ".
	/// </summary>
	private static bool IsNamed(DbAsuNodeInstance node, string name) => string.Equals(node.InstanceName.Trim(), name, StringComparison.CurrentCultureIgnoreCase);
}
