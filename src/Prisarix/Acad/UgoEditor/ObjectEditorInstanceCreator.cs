/*
 * Creates objects for the UGO editors: inside the source's net through its object factory when the
 * source belongs to a net, otherwise through Activator with a parameterless constructor.
 */
using System;
using Prisarix.Acad.Net;
using Prisarix.Data;

namespace Prisarix.Acad.UgoEditor
{
	/// <summary>
	/// Создатель экземляров объектов
	/// </summary>
	public sealed class ObjectEditorInstanceCreator
	{
		public object CreateInstance(IRefToDb dbRef)
		{
			if (dbRef is not IAcadObject acadObject)
			{
				return Activator.CreateInstance(dbRef.Type);
			}
			IAcadNet net = acadObject.Net;
			// An IAcadObject with no net makes the guard throw instead of falling back to
			// Activator.
			Guard.ThrowIf.Variable.IsNull(net, "net");
			return net.ObjectFactory.CreateObjectInstance(dbRef.Type);
		}

		public object CreateInstance(object obj, Type itemType)
		{
			if (obj is not INetNode node)
			{
				return Activator.CreateInstance(itemType);
			}
			IAcadNet net = node.Net;
			Guard.ThrowIf.Variable.IsNull(net, "net");
			return net.ObjectFactory.CreateObjectInstance(itemType);
		}
	}
}
