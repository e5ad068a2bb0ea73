using System;
using System.Collections.Generic;
using Prisarix.CAE.Db.DbObjects;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.PipingDB.Environment;

namespace Prisarix.WS.Equipment
{
    /// <summary>
    /// A catalogue piece of special equipment as a row of the bill of materials: the record by id, one piece.
    /// The net's object factory makes it, so it keeps a constructor without parameters.
    /// </summary>
    public sealed class DbSpecialEquipementRef : RefToDbObject, IDbSpecificationObject
    {
        /// <summary>The id of the catalogue record.</summary>
        public int DbId { get; set; } = -1;

        /// <summary>The type of the catalogue record.</summary>
        public Type DbIdType => typeof(DbSpecialEquipement);

        /// <summary>The catalogue record, or the empty record where the id is not found.</summary>
        public new DbSpecialEquipement Db => DbRef as DbSpecialEquipement;

        /// <summary>The quantity in the bill of materials: one piece.</summary>
        public double SpecCount { get; set; } = 1;

        /// <summary>Whether the equipment goes into the bill of materials.</summary>
        public bool IsSpec { get; set; } = true;

        /// <summary>The equipment has no rows of its own below it.</summary>
        public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo) => new List<IDbSpecificationObject>();

        /// <inheritdoc />
        protected override IDbObject EmptyDbRef() => DbSpecialEquipement.EmptyObjectRef;

        /// <inheritdoc />
        protected override int GetDbId() => DbId;

        /// <summary>The equipment's name.</summary>
        public override string ToString() => Db?.DbName ?? string.Empty;
    }
}
