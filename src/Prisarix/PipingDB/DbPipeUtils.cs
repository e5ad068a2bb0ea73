/*
 * Looks up pipes and insulation in the project database by id and derives sizes from them. Lookups
 * for a missing pipe id give null or zero, except GetRadius, which falls back to 12.5.
 * GetAllSortedPipes collects pipes that match a template's pressure loss, material and sort at or
 * above a minimum diameter. GetInsulationForPipe picks serial insulation sized for a chosen pipe.
 */
namespace Prisarix.PipingDB;

using System;
using System.Collections.Generic;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Extensions;
using Prisarix.Utils;
using Prisarix.WS.DbObjects;
using System.Linq;

[Component]
internal sealed class DbPipeUtils : IDbPipeUtils
{
	private const double DefaultMinOuterNoDiameter = 12.5;

	private readonly IDatabaseProxyComponent _databaseProxyComponent;

	public DbPipeUtils(IDatabaseProxyComponent databaseProxyComponent)
	{
		Guard.ThrowIf.Argument.IsNull(databaseProxyComponent);
		_databaseProxyComponent = databaseProxyComponent;
	}

	public DbPipe GetPipe(int dbId) => _databaseProxyComponent.GetDataObject(typeof(DbPipe), dbId)?.Object as DbPipe;

	public double GetRadius(int dbId)
	{
		var dbPipe = GetPipe(dbId);

		// A missing pipe, or an outer diameter within 0.00001 of zero, gives 12.5. Otherwise the
		// radius is half the outer diameter, so an outer diameter of 32 gives 16.
		if (dbPipe == null || dbPipe.OutDiameter.EqualsWithEpsilon(0, 0.00001))
		{
			return DefaultMinOuterNoDiameter;
		}
		return dbPipe.OutDiameter / 2;
	}

	public double GetNoteDiameter(int dbId) => GetPipe(dbId)?.Diameter ?? 0;

	public double GetOutDiameter(int dbId) => GetPipe(dbId)?.BiggestDiameter ?? 0;

	public IReadOnlyList<DbPipe> GetAllSortedPipes(IDbPipe defaultPipe, double minDiameter)
	{
		Guard.ThrowIf.Argument.IsNull(defaultPipe);
		var dataSource = _databaseProxyComponent.GetDb(
			typeof(DbPipe));
		Guard.ThrowIf.Variable.IsNull(dataSource);
		// No ordering is applied here; the list keeps the table's order.
		return dataSource.DataTypedSources[typeof(DbPipe)]
			.DataObjects
			.Where(dataObject =>
					   dataObject.Object is DbPipe dbPipe &&
					   dbPipe.PipePreassureLoss == defaultPipe.PipePreassureLoss &&
					   dbPipe.PipeMaterial == defaultPipe.PipeMaterial &&
					   dbPipe.DbSort == defaultPipe.DbSort &&
					   dbPipe.Diameter >= minDiameter)
			.Select(dataObject => dataObject.Object as DbPipe)
			.ToList();
	}

	public Insulation GetInsulationForPipe(int defaultInsulationId, DbPipe minPipe)
	{
		Guard.ThrowIf.Argument.IsNull(minPipe);
		// Uses the larger of the outer and nominal diameters. For example, 26.9 outer and 20
		// nominal give 26.9 as the size to fit.
		var outerDiameter = Math.Max(minPipe.OutDiameter, minPipe.Diameter);
		var table = _databaseProxyComponent.GetDb(typeof(Insulation))?.GetDataTypedSource(typeof(Insulation));
		Guard.ThrowIf.Variable.IsNull(table);
		var item = table.GetDataObject(defaultInsulationId)?.Object;
		// A missing default id or a non-serial default insulation yields null, and no search is
		// made then.
		if (item is not Insulation defaultInsulation)
		{
			return null;
		}

		if (defaultInsulation.InsulationStructureType != InsulationType.SerialInsulation)
		{
			return null;
		}

		// If the default already fits the size within 0.00001, it is returned without scanning the
		// table.
		if (defaultInsulation.InsulationNominalDiameter.EqualsWithEpsilon(outerDiameter, 0.00001))
		{
			return defaultInsulation;
		}

		// Candidates share the default's sort and thickness and have a nominal diameter from the
		// size up to 10% above it. For 26.9 that range is 26.9 to 29.59. The closest candidate
		// wins, or null if there is none.
		return table.DataObjects
			.Where(dataObject =>
					   dataObject.Object is Insulation dbInsulation &&
					   dbInsulation.Sort == defaultInsulation.Sort &&
					   dbInsulation.InsulationStructureType == InsulationType.SerialInsulation &&
					   IsSameInsulationThickness(dbInsulation, defaultInsulation) &&
					   dbInsulation.InsulationNominalDiameter >= outerDiameter &&
					   dbInsulation.InsulationNominalDiameter <= outerDiameter * 1.1)
			.ToList()
			.OrderBy(x => Math.Abs(((Insulation)x.Object).InsulationNominalDiameter - outerDiameter)).FirstOrDefault()?.Object as Insulation;
	}

	private bool IsSameInsulationThickness(Insulation dbInsulation, Insulation defaultInsulation)
	{
		// Both must agree on whether a thickness is set. Only when it is set are the values
		// compared, using EqualsWithPrecisionInPercents with 0.1.
		if (dbInsulation.IsInsulationThickness != defaultInsulation.IsInsulationThickness)
		{
			return false;
		}
		if (defaultInsulation.IsInsulationThickness == false)
		{
			return true;
		}
		return dbInsulation.InsulationThickness.EqualsWithPrecisionInPercents(defaultInsulation.InsulationThickness, 0.1);
	}
}
