/*
 * Builds the bill-of-materials children for a gutter utility set, scaled by count sets. It adds a
 * bolting item when the stand uses a bolting table and a material item sized from stand length. It
 * then adds the utilities of every plane on every level, followed by those of the stand itself.
 * Bolting quantity depends on stand type: for posts, stand length is divided by post length and
 * any leftover is rounded up in CalculateRoundedPostSpecCount.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.CAE.Model.BoM;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot;
using Prisarix.SCS;
using System;
using System.Collections.Generic;

namespace Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.GcKnot
{
    public static class DbScsGutterUtilitySetBoM
    {
        public static List<IDbSpecificationObject> GetChildDbObjects(IAcadNet net, DbScsGutterUtilitySet gcUtilitySet, double count)
        {
            var childObjects = new List<IDbSpecificationObject>();
            if (gcUtilitySet.Stand.IsBoltingTable && gcUtilitySet.Stand.Bolting != null)
            {
                var bolting = new ScsGutterBolting(net) { DbId = gcUtilitySet.Stand.Bolting.DbId };
                switch (gcUtilitySet.StandType)
                {
                    case DbGcKnotStandType.Rack:
                    case DbGcKnotStandType.CustomRack:
                        // Racks need a fixed number of boltings per stand, so the quantity scales
                        // linearly with count.
                        bolting.SpecCount = gcUtilitySet.Stand.GetBoltingCount() * count;
                        break;
                    case DbGcKnotStandType.CustomPost:
                        {
                            // Custom posts take their length from ProfileLength, and standard
                            // posts from Heigth. A non-positive length gives zero so that nothing
                            // is divided by it.
                            double lengthOfPost = gcUtilitySet.Stand.Bolting.ProfileLength;
                            bolting.SpecCount =
                                lengthOfPost > 0 ? CalculateRoundedPostSpecCount(gcUtilitySet, lengthOfPost, count) : 0;
                        }
                        break;
                    case DbGcKnotStandType.Post:
                        {
                            double lengthOfPost = gcUtilitySet.Stand.Bolting.Heigth;
                            bolting.SpecCount =
                                lengthOfPost > 0 ? CalculateRoundedPostSpecCount(gcUtilitySet, lengthOfPost, count) : 0;
                        }
                        break;
                    // Wall stands, and types not listed here such as RackPost, still add the
                    // bolting but leave its SpecCount unset by this switch.
                    case DbGcKnotStandType.Wall:
                        // No additional calculations needed for Wall type
                        break;
                }

                childObjects.Add(bolting);
            }

            if (gcUtilitySet.Stand.IsMaterialTable && gcUtilitySet.Stand.Material != null)
            {
                // Stand length is divided by 1000 before scaling, so a 2000 stand across 3 sets
                // gives 6.
                var material = new CaeMaterialUtility(net)
                {
                    DbId = gcUtilitySet.Stand.Material.DbId,
                    SpecCount = gcUtilitySet.Stand.Length / 1000 * count
                };
                // RackPost stands take twice the material, which turns that example into 12.
                if (gcUtilitySet.StandType == DbGcKnotStandType.RackPost)
                {
                    material.SpecCount *= 2;
                }

                childObjects.Add(material);
            }

            foreach (var dbLevel in gcUtilitySet.Stand.Levels)
            {
                foreach (var plain in dbLevel.Plains)
                {
                    childObjects.AddRange(DbUtilityUnit.GetUtilities(plain, count));
                }
            }

            childObjects.AddRange(DbUtilityUnit.GetUtilities(gcUtilitySet.Stand, count));
            return childObjects;
        }

        private static double CalculateRoundedPostSpecCount(IDbScsGutterUtilitySet gcUtilitySet, double lengthOfPost, double standsCount)
        {
            // Example: a stand length of 2500 with a post length of 1000 gives a rate of 2.5, a
            // whole part of 2 and a remainder of 0.5.
            double standRate = gcUtilitySet.Stand.Length / lengthOfPost;
            var roundedRate = Math.Truncate(standRate);
            var decimaleRate = standRate - roundedRate;

            // An exact multiple adds no extra pieces.
            if (decimaleRate.Equals(0))
            {
                return standsCount * gcUtilitySet.Stand.GetBoltingCount() * roundedRate;
            }

            // Недостача должна быть округлена вверх.
            var deficiency = (int)(1d / decimaleRate);
            // With a remainder of 0.5 the divisor is (int)(1/0.5) = 2. For 3 stands with 4
            // boltings each, Ceiling(12/2) adds 6, giving 3*4*2+6 = 30. Because the remainder is
            // below 1, the divisor is always at least 1.
            var standsOfDeficiency = Math.Ceiling(standsCount * gcUtilitySet.Stand.GetBoltingCount() / deficiency);
            return standsCount * gcUtilitySet.Stand.GetBoltingCount() * roundedRate + standsOfDeficiency;
        }
    }
}
