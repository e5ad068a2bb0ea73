/*
 * After a calculation, copies each network model object's calculated parameters to its view in the
 * given net, in the order the network lists them.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;

namespace Prisarix.Heating.Nets.Calc
{
	[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
	internal sealed class CopyCalcDataToViewsAction: IHeatingNetworkAfterCalcAction
	{
		public void Action(IAcadNet net,
						   IHeatingCalcNetwork network,
						   ICwCadDocService servicesDocuments,
						   IEngProjectService servicesProject,
						   IAcadWoLinker servicesLinkService)
		{
			foreach(var model in network.ModelObjects)
			{
				model.CopyParamsToView(net);
			}
		}
	}
}
