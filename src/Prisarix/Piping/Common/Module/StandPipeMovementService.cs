/*
 * Builds a floor tree from a net and copies or merges stand pipes between floors. GetFloorItems
 * visits each net node once and creates one FloorItem per TbFloorContour, kept in a dictionary and
 * listed in first-seen order. Each FloorItem records its floor marker and holds a StandPipeItem
 * for each top-level movable stand pipe inside it. MoveStandPipes applies the checked pipes of a
 * source floor to a target floor: it merges into a matching pipe or creates a copy, depending on
 * the flags and TransferMode. Both actions shift pipes by floor marker positions, so both floors
 * need markers. GetDownFloorItems and GetUpFloorItems rebuild the tree to find the nearest lower
 * or higher floor in the same building.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Heating;
using Prisarix.Piping.Common.Base;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Utils.Point3d;

// ReSharper disable once CheckNamespace
namespace Prisarix.Piping.Common.Module
{
    [Prisarix.Utils.Component]
    public sealed class StandPipeMovementService : IStandPipeMovementService
    {
        public const double Delta = 200;

        public List<FloorItem> GetFloorItems(Prisarix.Acad.IAcadNet net)
        {
            var floorContourMap = new Dictionary<TbFloorContour, FloorItem>();
            var res = new List<FloorItem>();
            foreach (var pair in net.Nodes)
            {
                // Every node is offered to both handlers, and each ignores nodes of the wrong
                // type. Node order only affects the order of FloorItems in the result.
                ProcessFloorMarker(pair, floorContourMap, res);
                ProcessStandPipe(pair, floorContourMap, res);
            }

            return res;
        }

        private void ProcessFloorMarker(Prisarix.Common.Nets.INode node, Dictionary<TbFloorContour, FloorItem> floorCache, List<FloorItem> res)
        {
            var floorMarker = node as TbFloorMarker;
            if (floorMarker == null)
            {
                return;
            }

            var floorContour = GetFloorItem(floorMarker, floorCache, res);
            if (floorContour != null)
            {
                floorContour.FloorMarker = floorMarker;
            }
        }

        private void ProcessStandPipe(Prisarix.Common.Nets.INode node, Dictionary<TbFloorContour, FloorItem> floorCache, List<FloorItem> res)
        {
            var standPipe = node as IMovableStandPipe;
            // Pipes whose ComplexOwner is itself a movable stand pipe are skipped, so only the
            // owning stand pipe gets a tree item.
            if (standPipe == null || standPipe.ComplexOwner is IMovableStandPipe)
            {
                return;
            }

            var floorContour = GetFloorItem(standPipe, floorCache, res);
            // Stand pipes that lie in no floor contour are left out of the tree.
            if (floorContour == null)
            {
                return;
            }

            floorContour.Children.Add(new StandPipeItem(standPipe));
        }

        private FloorItem GetFloorItem(IAcadObject obj, Dictionary<TbFloorContour, FloorItem> floorCache, List<FloorItem> res)
        {
            // The direct cast requires obj to implement IAreaObject; otherwise an
            // InvalidCastException is thrown.
            var floorContour = ((IAreaObject)obj).GetContour<TbFloorContour>();
            if (floorContour == null)
            {
                return null;
            }

            FloorItem res1;
            // The cache makes markers and pipes of the same contour share one FloorItem, and each
            // contour is added to res only once.
            if (!floorCache.TryGetValue(floorContour, out res1))
            {
                res1 = new FloorItem(floorContour);
                floorCache[floorContour] = res1;
                res.Add(res1);
            }

            return res1;
        }

        public void MoveStandPipes(FloorItem origFloor, FloorItem floor, bool isCombine,
                                   bool isTransfer, bool isCopyDeep, TransferMode mode)
        {
            // Only the target floor is null-checked; origFloor must be non-null.
            if (floor == null)
            {
                return;
            }

            var destHasMarker = floor.FloorMarker != null;
            var origHasMarker = origFloor.FloorMarker != null;
            var missingMarkers = new List<int>();
            if (!destHasMarker)
            {
                missingMarkers.Add(floor.FloorContour.RoomFloor);
            }

            if (!origHasMarker)
            {
                missingMarkers.Add(origFloor.FloorContour.RoomFloor);
            }

            // Example: a target on RoomFloor 3 and an origin on RoomFloor 1 with no markers give
            // [3, 1]. That list is sorted and reported, and nothing is moved.
            if (missingMarkers.Count > 0)
            {
                missingMarkers.InsertionSort();
                TbFloorMarker.ShowErrorForMissingMarkers(missingMarkers);
                return;
            }


            foreach (var standPipe in origFloor.Children.OfType<StandPipeItem>())
            {
                // A null IsChecked counts as unchecked.
                if (standPipe.IsChecked ?? false)
                {
                    var destFloorItem = floor.GetSameStandPipeItem(standPipe);
                    if (destFloorItem == null)
                    {
                        //нету стояка на этаже к которому тянем
                        if (isTransfer)
                        {
                            //перенос стояков
                            if (mode == TransferMode.Down && standPipe.StandPipe.PipeHeightUp >= origFloor.FloorContour.FloorHeight ||
                                mode == TransferMode.Up && standPipe.StandPipe.PipeHeightDown <= 0 ||
                                mode == TransferMode.Auto)
                            {
                                CreateStandPipe(standPipe, origFloor, floor, isCopyDeep);
                            }
                        }
                    }
                    else if (isCombine)
                    {
                        //уже есть, слить
                        MoveStandPipe(standPipe, origFloor, destFloorItem, floor);
                    }
                }
            }
        }

        private void MoveStandPipe(StandPipeItem origStandPipe, FloorItem origFloor, StandPipeItem standPipe, FloorItem destFloor)
        {
            // The target pipe takes the origin's label, is repositioned relative to the two
            // markers with isNew false, and is then saved.
            standPipe.StandPipe.Label = origStandPipe.StandPipe.Label;
            standPipe.StandPipe.MoveStandPipe(origStandPipe.StandPipe,
                                              origFloor.FloorMarker.AreaPosition,
                                              destFloor.FloorMarker.AreaPosition, false);

            standPipe.StandPipe.SaveMe();
        }

        private void CreateStandPipe(StandPipeItem standPipeItem, FloorItem origFloor, FloorItem destFloor, bool isCopyDeep)
        {
            // A copy that cannot be made is skipped silently.
            var standPipe = standPipeItem.StandPipe.CreateCopy(isCopyDeep);
            if (standPipe == null)
            {
                return;
            }

            // The copy spans the whole target floor, from 0 up to its FloorHeight. It is assigned
            // to the target contour before MoveStandPipe is called with isNew true, and its view
            // is updated before saving.
            standPipe.PipeHeightUp = destFloor.FloorContour.FloorHeight;
            standPipe.PipeHeightDown = 0;
            standPipe.SetFloorContour(destFloor.FloorContour);
            standPipe.MoveStandPipe(standPipeItem.StandPipe, origFloor.FloorMarker.AreaPosition,
                destFloor.FloorMarker.AreaPosition, isNew: true);

            standPipe.UpdateView();
            standPipe.SaveMe();
        }

        public FloorItem GetDownFloorItems(TbFloorContour floorContour)
        {
            if (floorContour == null)
            {
                return null;
            }

            // The whole floor list is rebuilt from the contour's net on every call.
            var res = GetFloorItems(floorContour.Net);
            FloorItem best = null;
            foreach (var floor in res)
            {
                // Keeps the greatest contour, in CompareTo order, that is below the given one in
                // the same building. Example: with ordered contours A < B < D and given C, A is
                // taken first and then replaced by B, while D is rejected, so the result is B. If
                // no such contour exists, the result is null.
                if (best == null &&
                    floor.FloorContour.BuildingIndex == floorContour.BuildingIndex &&
                    floor.FloorContour.CompareTo(floorContour) < 0
                    ||
                    best != null &&
                    floor.FloorContour.CompareTo(best.FloorContour) > 0 &&
                    floor.FloorContour.BuildingIndex == floorContour.BuildingIndex &&
                    floor.FloorContour.CompareTo(floorContour) < 0)
                {
                    best = floor;
                }
            }

            return best;
        }

        public FloorItem GetUpFloorItems(TbFloorContour floorContour)
        {
            if (floorContour == null)
            {
                return null;
            }

            var res = GetFloorItems(floorContour.Net);
            FloorItem best = null;
            foreach (var floor in res)
            {
                // Mirrors the lower-floor search: it keeps the smallest contour above the given
                // one. With A < B < D and given C, the result is D.
                if (best == null &&
                    floor.FloorContour.BuildingIndex == floorContour.BuildingIndex &&
                    floor.FloorContour.CompareTo(floorContour) > 0
                    ||
                    best != null &&
                    floor.FloorContour.CompareTo(best.FloorContour) < 0 &&
                    floor.FloorContour.BuildingIndex == floorContour.BuildingIndex &&
                    floor.FloorContour.CompareTo(floorContour) > 0)
                {
                    best = floor;
                }
            }

            return best;
        }
    }
}
