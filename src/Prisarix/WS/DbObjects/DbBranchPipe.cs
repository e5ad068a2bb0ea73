using Prisarix.Data;
using Prisarix.PipingDB.Localization;

namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// A branch pipe taking a pipe off another.
    /// </summary>
    [DataType(Name = "BranchPipe", Text = PipingDBLocalizationDictionary.Патрубок)]
    public sealed class DbBranchPipe : DbPipingDeviceBase
    {
        /// <summary>The empty branch pipe that stands for a reference that could not be read.</summary>
        public static IDbObject EmptyObjRef { get; private set; }

        /// <inheritdoc />
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }

        /// <summary>How far the end of the first branch's pipe stands back from the fitting's centre.</summary>
        [DataFieldPrimitive(Name = "GeomShift1")]
        public double GeomShift1 { get; set; }

        /// <summary>How far the end of the second branch's pipe stands back from the fitting's centre.</summary>
        [DataFieldPrimitive(Name = "GeomShift2")]
        public double GeomShift2 { get; set; }
    }
}
