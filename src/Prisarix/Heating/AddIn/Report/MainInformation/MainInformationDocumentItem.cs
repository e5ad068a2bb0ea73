/*
 * Serializable document item type that the main-information report schema registers for its
 * documents.
 */
using Prisarix.Studio.Reflection;
using Prisarix.Studio.DocCore;

namespace Prisarix.Heating.AddIn.Report.MainInformation;

[ItemSerializable]
internal sealed class MainInformationDocumentItem : PatternDocumentItem
{
	#region Constructors

	public MainInformationDocumentItem()
	{

	}

	#endregion
}
