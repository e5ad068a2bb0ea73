/*
 * After a calculation, writes each balancing ring of the network into the drawing. The view of the
 * network's master object must be a ring container. For each ring, a drawing ring object is
 * created on the container's paper, filled from the calculated ring, saved and attached to the
 * container.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Heating.Nets.Calc.IFaces;

namespace Prisarix.Heating.Nets.Calc
{
	[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
	internal sealed class CopyCalcDataToInputAction : IHeatingNetworkAfterCalcAction
	{
		public void Action(IAcadNet net,
						   IHeatingCalcNetwork network,
						   ICwCadDocService servicesDocuments,
						   IEngProjectService servicesProject,
						   IAcadWoLinker servicesLinkService)
		{
			var ringsContainer = network.NetMasterObjectForRings.ViewCreator.ProvideView(net, network.NetMasterObjectForRings) as IHeatingRingContainerObject;
			// Nothing is written when the provided view is not a ring container.
			if(ringsContainer == null)
				return;
			foreach(var ring in network.BalancingRings)
			{
				var ringDwg = ringsContainer.Net.ObjectFactory.CreateDo(typeof(HeatingCirculatingRingDwg), ringsContainer.AcId.paperId) as HeatingCirculatingRingDwg;
				if(ringDwg == null)
					continue;
				ringDwg.CopyParamsFromCalcRing(net, ring);
				ringDwg.SaveMe();
				ringsContainer.AddChild(ringDwg);
			}
		}
	}
}
