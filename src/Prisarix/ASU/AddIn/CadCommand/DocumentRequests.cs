/*
 * Keeps one pending set of node ids between a request and a later take of it.
 */
using System.Collections.Immutable;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.CadCommand;

[Component]
public sealed class DocumentRequests : IDocumentRequests
{
	public void AutomationScheme(ImmutableArray<int> nodeIds)
	{
		_automationScheme = nodeIds;
	}

	public ImmutableArray<int>? TakeAutomationScheme()
	{
		var result = _automationScheme;
		// Clearing makes each request usable once, so a second take returns null.
		_automationScheme = null;


		return result;
	}

	ImmutableArray<int>? _automationScheme;
}
