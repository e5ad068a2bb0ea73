using Prisarix.CAE.Model.BoM;
using Prisarix.Studio.DocCore;

namespace Prisarix.CAE
{
	/// <summary>
	/// Включается или нет объект в состав документа
	/// </summary>
	public sealed class DontUseMeInSpecificationFilter : IDocumentObjectsFilter
	{
		public bool UseObjectInDocument(object obj)
		{
			var useMe = obj as IDontUseMeInSpecification;
			// Objects without the interface are kept; only DontUseMe set to true excludes an
			// object.
			return !((useMe != null) && useMe.DontUseMe);
		}
	}
}
