/*
 * Node marking a crossing of traces, registered as UGO type 114, version 3. It draws no 2D symbol,
 * and its default 3D view is only a tiny sphere at its origin. When its view is recalculated, it
 * asks the trace that holds it, if any, to update it.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad.Design;
using Prisarix.Acad.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad
{
	[UgoType(114, Version = 3, Text = CadToolwareLocalizationDictionary.ПересечениеТрасс)]
	public sealed class AcadEncircling : AcadNode, INeedableUpdate
	{
		public new const int Version = 3;
		public AcadEncircling(IAcadNet net) : base(net)
		{
		}

		protected override string GetTooltipString()
		{
			return string.Format(CadToolwareLocalizationDictionary.ПересечениеТрасс
								 	.GetLocalizedString(), Array.Empty<object>());
		}

		public override bool Show2DUgo
		{
			get
			{
				return false;
			}
		}

		protected override List<IViewPart> GetGraphicDefaultViewParts()
		{
			var viewParts = new List<IViewPart> 
			{
				new SphereViewPart(new Point3d(), 0.01)
			};
			return viewParts;
		}

		protected override void OnRecalcView()
		{
			AcadTrace trace = AcadTrace.GetElementTrace(this);
			if (trace != null)
			{
				trace.UpdateObjectOnThisTrace(this);
			}
		}
	}
}
