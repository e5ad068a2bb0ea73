/*
 * Holds the GUIDs that group the branch resolvers by element kind. JointFittingBranchResolver
 * compares a requested id with these to choose which resolvers to try.
 */
namespace Prisarix.Piping.Common.JointTools
{
    using System;

    public static class ElementBuilderIds
    {
        /// <summary>
        /// Shared by the angle, tee, plane cross and biplanar cross resolvers, so this id selects a
        /// group of resolvers rather than one.
        /// </summary>
        public static Guid FittingId = new Guid("{EDD17869-464C-498A-89C2-3330FACF8B5C}");

        public static Guid FixtureId = new Guid("{C4B97CD6-5E0A-4D7B-A05A-1F58E9B55CDA}");

        public static Guid ReducerId = new Guid("{60EDAABB-7B3C-4581-AC70-5741F1835C58}");

        public static Guid GagId = new Guid("{450837C2-69E5-4464-B8A2-F82F26D1D44A}");

        public static Guid BranchPipeId = new Guid("{730A58B0-A6E8-4741-B161-72DBD60DF2CC}");
    }
}
