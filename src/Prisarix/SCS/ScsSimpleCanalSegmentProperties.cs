/*
 * Segment properties for a simple canal, with its database reference forwarded to the wrapped
 * ScsCanal. EmptyDbRef, RefToDb and Type each read through the canal's IRefToDb view. The
 * constructor rejects a null canal.
 */
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.Services;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.Data;
using Prisarix.Reflection;
using System;

namespace Prisarix.SCS
{
	[EvosProduct(typeof(DbDefaultLinearEvosProductPublisher<>), null)]
	internal sealed class ScsSimpleCanalSegmentProperties : ScsCanalSegmentProperties, IRefToDb
	{
		public ScsSimpleCanalSegmentProperties(ScsCanal canal)
		{
			Guard.ThrowIf.Argument.IsNull(canal, nameof(canal));
			Canal = canal;
		}

		[SubProperty]
		public ScsCanal Canal { get; }

		private IRefToDb RefToDbObject => Canal;

		public IDbObject EmptyDbRef => RefToDbObject.EmptyDbRef;

		public IDbObject RefToDb => RefToDbObject.RefToDb;

		public Type Type => RefToDbObject.Type;
	}
}
