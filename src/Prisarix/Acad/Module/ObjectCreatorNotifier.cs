/*
 * Central hub for creation events. Each Invoke method raises its matching event with the given
 * objects wrapped in ObjectArg or MultipleObjectsArgs. Creators call these methods after making
 * objects, so subscribers can react without knowing who created them.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad.Events;
using Prisarix.Utils;
using JetBrains.Annotations;
using Prisarix.Acad;

namespace Prisarix.Acad.Module;

[Component]
[UsedImplicitly]
public sealed class ObjectCreatorNotifier :
	IObjectCreatorNotifier
{
	#region DoObjectCreated

	public event EventHandler<ObjectArg>? DoObjectCreated;

	public void InvokeDoObjectCreated(IAcadData newData)
	{
		// Unlike the other events, this one passes null as the sender, so handlers cannot use the
		// sender argument.
		DoObjectCreated?.Invoke(null, new ObjectArg(newData));
	}

	#endregion

	#region ShowObjectCreated

	public event EventHandler<ObjectArg>? ShowObjectCreated;

	/// <summary>
	/// An empty list raises nothing; the count is read only when a handler is attached.
	/// </summary>
	public void InvokeShowObjectCreated(List<IAcadNode> newObjects)
	{
		if (ShowObjectCreated != null && newObjects.Count > 0)
		{
			ShowObjectCreated(this, new ObjectArg(newObjects));
		}
	}

	#endregion

	#region MultipleObjectsCreated

	public event EventHandler<MultipleObjectsArgs>? ObjectsCreated;

	/// <summary>
	/// The creation mode defaults to Default and is passed unchanged to handlers; an empty list
	/// raises nothing.
	/// </summary>
	public void InvokeObjectsCreated(IReadOnlyList<IAcadObject> newObjects,
		ObjectCreationMode creationMode = ObjectCreationMode.Default)
	{
		if (ObjectsCreated != null && newObjects.Count > 0)
		{
			ObjectsCreated(this, new MultipleObjectsArgs(newObjects, creationMode));
		}
	}

	#endregion

	#region TextObjectCreated

	public event EventHandler<ObjectArg>? TextObjectCreated;

	public void InvokeTextObjectCreated(ITextElement text)
	{
		if (TextObjectCreated != null)
		{
			TextObjectCreated(this, new ObjectArg(text));
		}
	}

	#endregion

	#region UgoCreated

	public event EventHandler<ObjectArg>? UgoCreated;

	public void InvokeUgoCreated(IWsWoWrapper wo)
	{
		if (UgoCreated != null)
		{
			UgoCreated(this, new ObjectArg(wo));
		}
	}

	#endregion
}
