/*
 * Raises ObjectsLinked for a batch of linked objects, always with the default creation mode.
 * Nothing is raised when no handler is attached or the batch is empty.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad.Events;
using Prisarix.Utils;
using JetBrains.Annotations;

namespace Prisarix.Acad.Module;

[Component]
[UsedImplicitly]
public sealed class ObjectsLinkedNotifier :
	IObjectsLinkedNotifier
{
	#region MultipleObjectsLinked

	public event EventHandler<MultipleObjectsArgs>? ObjectsLinked;

	public void InvokeObjectsLinked(IReadOnlyList<IAcadObject> newObjects)
	{
		if (ObjectsLinked != null && newObjects.Count > 0)
		{
			ObjectsLinked(this, new MultipleObjectsArgs(newObjects, ObjectCreationMode.Default));
		}
	}

	#endregion
}
