/*
 * Schema node registered as UGO type 105 and hidden from the UGO editor.
 */
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Objects;

namespace Prisarix.Acad;

[UgoType(105, Text = CadToolwareLocalizationDictionary.ОбъектСхемыУГО_Элемент, Version = 3, IsVisibleInUgoEditor = false)]
public sealed class AcadSchemaElement : AcadNode, ISchemaObject, IAcadSchemaElement
{
	public const int Version = 3;

	public AcadSchemaElement(IAcadNet net)
		: base(net)
	{
	}

	public void RemoveAllCpPoints()
	{
		using (IObjectData objData = GetDataAccess())
		{
			// The point ids are taken as an array first, so removing them one by one does not
			// disturb the loop, and all removals share one data-access scope.
			int[] points = objData.WoLinks.GetConnPointList(ConnectionType.Link);

			foreach (int cpId in points)
			{
				objData.WoLinks.RemConnectionPoint(cpId);
			}
		}
	}
}
