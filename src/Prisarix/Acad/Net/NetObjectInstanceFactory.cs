/*
 * Creates net objects by type, building a Creator once for each type and caching it by type for
 * later calls.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad.Emit;
using Prisarix.Utils;

namespace Prisarix.Acad.Net;

[Component]
public sealed class NetObjectInstanceFactory : INetObjectInstanceFactory
{
	private readonly Dictionary<Type, IObjectCreator> _objectCreatorDictionary = new Dictionary<Type, IObjectCreator>();

	#region Implementation of INetObjectInstanceFactory

	public object CreateInstance(IAcadNet net, Type objType)
	{
		// A type is looked up before a Creator is built, so each type pays the Creator
		// construction cost only once.
		if (!_objectCreatorDictionary.TryGetValue(objType, out var creator))
		{
			creator = new Creator(objType);
			_objectCreatorDictionary.Add(objType, creator);
		}

		return creator.Create(net);
	}

	#endregion
}
