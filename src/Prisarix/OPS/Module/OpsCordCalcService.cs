/*
 * Turns the bus segments of the master devices in a specification list into cable lengths per cord
 * type. For each master device, the cable report service builds rows using each socket's own link
 * type. GetDataFromRecords then adds cable-union lengths and the safe lengths of segments outside
 * any union to a CordBag. Segments inside a union are counted only through the union's length, so
 * they are not counted twice.
 */
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.ObjectLib.WireCommon.Traces.Wire;
using Prisarix.OPS.Db.Enums;
using Prisarix.SCS;
using Prisarix.Utils;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

namespace Prisarix.OPS.Module;


[Component]
[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public sealed class OpsCordCalcService : IOpsCordCalcService
{
	private readonly IOpsCableReportService _opsCableReportService;

	public OpsCordCalcService(IOpsCableReportService opsCableReportService)
	{
		_opsCableReportService = opsCableReportService;
	}

	public IDictionary<ScsCord, double> GetCords(IReadOnlyList<IDbSpecificationObject> objList, IMarkersFiltersInfo specFiltersInfo, bool excludeFireProofCables)
	{
		Dictionary<ScsCord, double> dictionary = new Dictionary<ScsCord, double>();
		List<IBusDevice> list = new List<IBusDevice>();
		foreach (object obj in objList)
		{
			if (obj is IBusDevice item && item.IsMasterDevice)
			{
				list.Add(item);
			}
		}

		// With no master devices, the result is empty, even if the list holds cable unions.
		if (list.Count == 0)
		{
			return dictionary;
		}

		List<OpsCableRecordRec> records = new List<OpsCableRecordRec>();
		foreach (IBusDevice device in list)
		{
			// setSocketType true makes each socket use its own link type, so no link-type filter
			// is applied here.
			_opsCableReportService.CreateReportForController(device, records, setSocketType: true, specFiltersInfo);
		}

		return GetDataFromRecords(records, objList.OfType<ICableUnion>().ToList(), excludeFireProofCables);
	}

	private IDictionary<ScsCord, double> GetDataFromRecords(IEnumerable<OpsCableRecordRec> records, IEnumerable<ICableUnion> cableUnions, bool excludeFireProofCables)
	{
		CordBag bag = new CordBag();
		foreach (ICableUnion cableUnion in cableUnions)
		{
			bag.AddCord(cableUnion.UsingCord, cableUnion.Length);
		}

		foreach (OpsCableRecordRec record in records)
		{
			if (!record.IsCableUnion)
			{
				// Fire-protection rows are dropped only when excludeFireProofCables is set.
				if (!excludeFireProofCables || !record.IsFireProtectSystem)
				{
					bag.AddCord(record.UsingCord, record.GeneralLengthWithSafe);
				}
			}
		}

		return bag.Result;
	}
}
