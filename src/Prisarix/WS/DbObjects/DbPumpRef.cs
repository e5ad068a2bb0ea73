using System;
using System.Collections.Generic;
using Prisarix.CAE.Db.DbObjects;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;

namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// A catalogue pump as a row of the bill of materials: the pump by id, one piece.
    /// </summary>
    public sealed class DbPumpRef : RefToDbObject, IDbSpecificationObject
    {
        /// <summary>The id of the catalogue pump.</summary>
        public int DbId { get; set; } = -1;

        /// <summary>The type of the catalogue record.</summary>
        public Type DbIdType => typeof(DbPump);

        /// <summary>The catalogue pump, or the empty pump where the id is not found.</summary>
        public new DbPump Db => DbRef as DbPump;

        /// <summary>The quantity in the bill of materials: one pump.</summary>
        public double SpecCount { get; set; } = 1;

        /// <summary>Whether the pump goes into the bill of materials.</summary>
        public bool IsSpec { get; set; } = true;

        /// <summary>The pump has no rows of its own below it.</summary>
        public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo) => new List<IDbSpecificationObject>();

        /// <inheritdoc />
        protected override IDbObject EmptyDbRef() => DbPump.EmptyObjRef;

        /// <inheritdoc />
        protected override int GetDbId() => DbId;

        /// <summary>The pump's name.</summary>
        public override string ToString() => Db?.DbName ?? string.Empty;
    }
}
