/*
 * Picks fixtures and elbows from the project database that match a reference part. A fixture
 * matches when its diameter equals the wanted one within 0.00001 and its sort and manufacturer
 * equal the reference's. An elbow matches when both pipes share its diameter and, if a reference
 * elbow is given, its sort. SelectFixture keeps the given fixture when it already fits; otherwise
 * it returns the first match in table order, or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.PipingDB.Valves;
using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.WS.DbObjects;

namespace Prisarix.PipingDB;

[Component]
internal sealed class AutoSelect : IDbFixtureAutoSelector
{
	private readonly IDatabaseProxyComponent _databaseProxyComponent;

	public AutoSelect(IDatabaseProxyComponent databaseProxyComponent)
	{
		_databaseProxyComponent = databaseProxyComponent;
	}

	public IEnumerable<DbFixture> SelectSuitableFixtures(DbFixture fixture)
	{
		var source = _databaseProxyComponent.GetDb(typeof(DbFixture));
		// The cast yields null for non-fixture objects, so those are skipped before
		// IsGoodFixture is called.
		return from dataObject in source.DataTypedSources[fixture.GetType()].DataObjects.Select(dataObject => dataObject.Object as DbFixture)
			   where dataObject != null && IsGoodFixture(fixture.Diameter, dataObject, fixture)
			   select dataObject;
	}

	public DbFixture SelectFixture(DbFixture fixture, DbPipe pipe)
	{
		var source = _databaseProxyComponent.GetDb(typeof(DbFixture));
		if (source == null)
		{
			throw new ArgumentNullException(nameof(source));
		}

		if (pipe == null)
		{
			throw new ArgumentNullException(nameof(pipe));
		}

		// Checks the requested fixture against itself first, so only the diameter decides. For
		// example, a fixture of diameter 20 on a pipe of diameter 20 is returned unchanged without
		// a scan.
		if (IsGoodFixture(pipe.Diameter, fixture, fixture))
		{
			return fixture;
		}

		// Scans only the table keyed by the fixture's own runtime type, so any replacement comes
		// from that type's table.
		foreach (var dataObject in source.DataTypedSources[fixture.GetType()].DataObjects)
		{
			if (dataObject.Object is not DbFixture dbFixture)
			{
				continue;
			}
			if (IsGoodFixture(pipe.Diameter, dbFixture, fixture))
			{
				return dbFixture;
			}
		}
		return null;
	}

	public bool IsGoodFixture(double diameter, DbFixture toCheck, DbFixture fixture)
	{
		if (!DoubleExtensions.EqualsWithEpsilon(toCheck.Diameter, diameter, 0.00001))
		{
			return false;
		}
        // A null reference fixture never matches; sort and manufacturer must both be equal.
        return fixture != null && toCheck.Sort == fixture.Sort && !(toCheck.Manufacturer != fixture.Manufacturer);
	}

	public static DbElbow SelectElbow(IDataSource source, DbElbow elbow, DbPipe pipe1, DbPipe pipe2)
	{
		if (source == null)
		{
			throw new ArgumentNullException(nameof(source));
		}

		if (pipe1 == null)
		{
			throw new ArgumentNullException(nameof(pipe1));
		}

		if (pipe2 == null)
		{
			throw new ArgumentNullException(nameof(pipe2));
		}

		foreach (var dataObject in source.DataTypedSources[typeof(DbElbow)].DataObjects)
		{
			if (dataObject.Object is not DbElbow dbElbow)
			{
				continue;
			}
			if (IsGoodElbow(pipe1, pipe2, dbElbow, elbow))
			{
				return dbElbow;
			}
		}
		return null;
	}

	private static bool IsGoodElbow(DbPipe pipe1, DbPipe pipe2, DbElbow toCheck, DbElbow elbow)
	{
		if (!DoubleExtensions.EqualsWithEpsilon(pipe1.Diameter, pipe2.Diameter, 0.00001))
		{
			return false;
		}

		if (!DoubleExtensions.EqualsWithEpsilon(toCheck.Diameter, pipe1.Diameter, 0.00001))
		{
			return false;
		}

        // Unlike fixtures, a null reference elbow accepts any sort, and manufacturer is never
        // compared.
        return elbow == null || !(toCheck.Sort != elbow.Sort);
    }
}
