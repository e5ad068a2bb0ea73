/*
 * Turns a legacy vertical stand into an ScsVerticalStand. It does this by changing the stored
 * object type, reloading the object and copying the old fields into it.
 */
using System;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Module;
using Prisarix.Acad.Net.VerticalObjects;
using Prisarix.CAE;
using Prisarix.ObjectLib.WireCommon.Canals;
using Prisarix.ObjectLib.WireCommon.Traces.Wire;
using Prisarix.ObjectLib.WireCommon.Traces.Wire.CableSegment;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.Traces.Trace
{
	[UsedImplicitly]
	public sealed class ScsVerticalStandConverter : IOldVerticalStandsConverter
	{
		private readonly IWoObjectFactory _woObjectFactory;

		/// <summary>
		/// Shared instance; creating it resolves the object factory from the platform container.
		/// </summary>
		public static readonly IOldVerticalStandsConverter Instance = new ScsVerticalStandConverter();

		public ScsVerticalStandConverter()
		{
			_woObjectFactory = CwPlatform.ResolveNotNull<IWoObjectFactory>();
		}

		/// <summary>
		/// Steps run in order: set the type id to 2100, the UgoType id of ScsVerticalStand, then
		/// reload. If the reloaded object is not an ScsVerticalStand, the method returns with only
		/// the type id changed. Otherwise it copies the fields, applies standType, resets the trace
		/// name to its default and saves.
		/// </summary>
		[Obsolete]
		public void Convert(AcadVerticalStand oldStand, VerticalStandType standType)
		{ 
			_woObjectFactory.ChangeWoType(oldStand.AcId, 2100);
			if (!(oldStand.Net.ModelObjects.ReloadObject(oldStand) is ScsVerticalStand verticalStand))
				return;

			AcadObjectCloner.CopyFieldsWithReferences(oldStand, verticalStand);
			verticalStand.StandType = standType;
			verticalStand.TraceName = verticalStand.TraceDefaultName;
			verticalStand.SaveMe();
		}
	}
}
