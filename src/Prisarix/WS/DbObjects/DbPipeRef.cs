using Prisarix.CAE.Db.DbObjects;
using Prisarix.Data;

namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// A reference to a catalogue pipe by id; the pipes of a project share one stock margin for the
    /// bill of materials.
    /// </summary>
    public sealed class DbPipeRef : RefToDbObject
    {
        /// <summary>
        /// The factor pipe lengths are multiplied by in the bill of materials: 1 is no margin, 1.1 is
        /// a 10 % margin. The project settings show and set it as a percentage.
        /// </summary>
        public static double AssuranceFactorStatic { get; set; } = 1;

        /// <summary>The id of the catalogue pipe.</summary>
        public int DbId { get; set; } = -1;

        /// <inheritdoc />
        protected override IDbObject EmptyDbRef() => DbPipe.EmptyObjRef;

        /// <inheritdoc />
        protected override int GetDbId() => DbId;
    }
}
