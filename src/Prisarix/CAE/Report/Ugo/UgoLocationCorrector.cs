/*
 * Computes an insert point and scale factor for a schema element so that it fits inside a table
 * cell of the given row height and width, based on the element's current extents.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Report.Ugo
{
    [Component]
    public sealed class UgoLocationCorrector : IUgoLocationCorrector
    {
        public TransformData CorrectUgoPositionAndScale(IAcadSchemaElement element, double rowHeight, double rowWidth,
            Point3d insertPosition, double occupiedSpace, bool doScale)
        {
            Guard.ThrowIf.Argument.IsNull(element, nameof(element));

            // A failed extents query throws, so the caller gets no transform for that element.
            if (element.GetWoExtensions(out var min, out var max) != ErrCode.eOk)
                throw new Exception("Could not take ugo extensions for " + element.TitleName);

            var height = max.Y - min.Y;
            var width = max.X - min.X;

            // Each axis scale is the current factor times the cell-to-element size ratio times
            // occupiedSpace. For example, factor 1, row height 10, element height 20 and
            // occupiedSpace 0.8 give 0.4.
            var heightScale = element.ScaleFactor * (rowHeight / height) * occupiedSpace;
            var widthScale = element.ScaleFactor * (rowWidth / width) * occupiedSpace;

            // With doScale the smaller of the two scales is used, so both dimensions fit;
            // otherwise the element's current factor is kept.
            var scaleFactor = doScale ? Math.Min(widthScale, heightScale) : element.ScaleFactor;

            var objectHalfHeight = (max - min) / 2;
            var middleOfPosition = min + objectHalfHeight;

            var delta = middleOfPosition - insertPosition;
            var newPosition = insertPosition - delta * scaleFactor * 0.01;
            
            return new TransformData(newPosition, scaleFactor);
        }
    }
}
