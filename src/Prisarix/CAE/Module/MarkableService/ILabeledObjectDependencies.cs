/*
 * Exposes a read-only list of the labeled objects that this one depends on for its label.
 */
using System.Collections.Generic;

namespace Prisarix.CAE.Module.MarkableService
{
	public interface ILabeledObjectDependencies
	{
		IReadOnlyList<ILabeledObject> LabelDependencyObjects { get; }
	}
}
