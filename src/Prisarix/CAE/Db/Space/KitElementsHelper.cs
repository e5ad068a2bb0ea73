/*
 * Finds the prefab kit behind an object and returns all of its DbSpaceElement descendants, or an
 * empty list when no kit is found.
 */
using Prisarix.CAE.Db.DbDevice;
using Prisarix.Data;

namespace Prisarix.CAE.Db.Space;

public static class KitElementsHelper
{
	public static System.Collections.Generic.List<DbSpaceElement> GetKitElements(object obj)
	{
		DbPrefabModelKit? kitRef = null;

		// The lookup order is: the referenced database object as IPrefabRefProvider, then obj
		// itself, then a DbSpaceElement's UtilityObject as a provider or as the kit. The first
		// non-null result wins.
		if (obj is IRefToDb refToDb)
		{
			kitRef = ((object)refToDb.RefToDb as IPrefabRefProvider)?.DbPrefabRef;
		}

		kitRef ??= (obj as IPrefabRefProvider)?.DbPrefabRef;

		if (kitRef == null && obj is DbSpaceElement spaceElement)
		{
			kitRef = ((object)spaceElement.UtilityObject as IPrefabRefProvider)?.DbPrefabRef
				?? (object)spaceElement.UtilityObject as DbPrefabModelKit;
		}

		return kitRef == null
			? []
			: kitRef.GetChildrenRecursively<DbSpaceElement>();
	}
}
