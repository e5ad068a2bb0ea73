/*
 * Document filter that drops objects whose database reference provides a prefab reference.
 */
using Prisarix.CAE.Db;
using Prisarix.CAE.Db.Space;
using Prisarix.CAE.Model.BoM;
using Prisarix.Studio.DocCore;
using Prisarix.Data;

namespace Prisarix.CAE
{
	/// <summary>
	/// Включается или нет объект в состав документа
	/// </summary>
	public sealed class DbKitRefFilter : IDocumentObjectsFilter
	{
		public bool UseObjectInDocument(object obj)
		{
			var refToDb = obj as IRefToDb;
			if (refToDb != null)
			{
				var caeDbTable = refToDb.RefToDb as IPrefabRefProvider;				
				if (caeDbTable != null)
				{					
					// Only a null prefab reference keeps the object; objects of other types fall
					// through to true.
					return caeDbTable.DbPrefabRef == null;
				}
			}

			return true;
		}
	}
}
