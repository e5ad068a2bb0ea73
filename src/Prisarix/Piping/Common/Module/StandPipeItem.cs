/*
 * A checkable tree node for one movable stand pipe placed under a FloorItem. It shows a pipe image
 * with the stand pipe's label and reports the pipe's position relative to its floor's marker.
 */
using System.Collections.Generic;
using Prisarix.Heating;
using Prisarix.Utils.Point3d;




// ReSharper disable once CheckNamespace
namespace Prisarix.Piping.Common.Module
{
    public sealed class StandPipeItem : Prisarix.Studio.Tree.ItemComposite
    {
        public StandPipeItem(IMovableStandPipe standPipe)
        {
            Guard.ThrowIf.Argument.IsNull(standPipe, nameof(standPipe));
            StandPipe = standPipe;
            // New items start checked; MoveStandPipes processes only checked items.
            IsChecked = true;
        }

        public override bool IsCheckable => true;
        public override bool IsCategoryCheckable => true;

        public IMovableStandPipe StandPipe { get; }

        public Prisarix.Utils.Point3d.Point3d FloorPosition
        {
            get
            {
                // Example: a pipe at (5000, 3000, 0) with its floor marker at (1000, 1000, 0)
                // gives (4000, 2000, 0). If the item has no FloorItem parent, or that parent has
                // no marker, the result is Point3d.Zero.
                var parent = Parent as FloorItem;
                if (parent?.FloorMarker == null)
                {
                    return Prisarix.Utils.Point3d.Point3d.Zero;
                }

                return StandPipe.AreaPosition - parent.FloorMarker.AreaPosition;
            }
        }

        public override IEnumerable<System.Enum> Images
            => new List<System.Enum>
               {
                   Prisarix.Piping.Common.Images.Pipe
               };

        public override string Text => StandPipe.Label;
    }
}
