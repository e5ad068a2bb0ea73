/*
 * Orders building model contours by name with StringNumberCompareHelper, putting null or
 * non-contour arguments after real contours. The typed overload, which Compare uses, sorts by
 * ContourName, while the object overload sorts by TitleName.
 */
namespace Prisarix.CAE.RoomsAndFloors
{
    using System.Collections.Generic;

    using Prisarix.Acad;
    using Prisarix.Acad.BuildingModel;
    using Prisarix.Utils;

    public sealed class ContourComparer : IComparer<IBuildingModelContour>
    {
        #region Implementation of IComparer<IBuildingModelContour>

        public static int Comparison(object obj1, object obj2)
        {
            var el1 = obj1 as IBuildingModelContour;
            if (el1 == null)
            {
                return 1;
            }
            var el2 = obj2 as IBuildingModelContour;
            if (el2 == null)
            {
                return -1;
            }

            return StringNumberCompareHelper.Compare(el1.TitleName, el2.TitleName);
        }

        public static int Comparison(IBuildingModelContour x, IBuildingModelContour y)
        {
            // A null first argument returns 1 even when the second is also null.
            if (x == null)
            {
                return 1;
            }
            if (y == null)
            {
                return -1;
            }

            return StringNumberCompareHelper.Compare(x.ContourName, y.ContourName);
        }

        public int Compare(IBuildingModelContour x, IBuildingModelContour y)
        {
            return Comparison(x, y);
        }

        #endregion
    }
}
