using System;
using System.Collections.Generic;
using Prisarix.CAE.Db.DbObjects;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.WS.DbObjects;

namespace Prisarix.PipingDB
{
    /// <summary>
    /// The insulation a pipe wears, as a row of the bill of materials: the catalogue insulation by id, and the
    /// quantity (the volume of insulation the pipe's length takes).
    /// </summary>
    public sealed class InsulationRef : RefToDbObject, IDbSpecificationObject
    {
        /// <summary>Makes the reference for a pipe of outer diameter <paramref name="pipeOutDiameter"/>, mm.</summary>
        public InsulationRef(double pipeOutDiameter)
        {
            PipeOutDiameter = pipeOutDiameter;
        }

        /// <summary>The outer diameter of the pipe the insulation is on, mm.</summary>
        public double PipeOutDiameter { get; }

        /// <summary>The id of the catalogue insulation.</summary>
        public int DbId { get; set; } = -1;

        /// <summary>The type of the catalogue record.</summary>
        public Type DbIdType => typeof(Insulation);

        /// <summary>The catalogue insulation, or the empty insulation where the id is not found.</summary>
        public new Insulation Db => DbRef as Insulation;

        /// <summary>Whether the catalogue fixes the insulation's thickness.</summary>
        public bool IsInsulationThickness => Db?.IsInsulationThickness ?? false;

        /// <summary>The quantity in the bill of materials, m³.</summary>
        public double SpecCount { get; set; } = 1;

        /// <summary>Whether the insulation goes into the bill of materials.</summary>
        public bool IsSpec { get; set; } = true;

        /// <summary>The insulation has no rows of its own below it.</summary>
        public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo) => new List<IDbSpecificationObject>();

        /// <inheritdoc />
        protected override IDbObject EmptyDbRef() => Insulation.EmptyObjRef;

        /// <inheritdoc />
        protected override int GetDbId() => DbId;

        /// <summary>The insulation's name.</summary>
        public override string ToString() => Db?.DbName ?? string.Empty;
    }
}
