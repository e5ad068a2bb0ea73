/*
 * Shows one imported storey as a checkable tree node with one ImportRoomItem child per space. As
 * the user's filter result, it exposes the checked rooms and a work height derived from them.
 * Checking or unchecking the storey pushes the same state to every child, and the constructor
 * checks everything once the children exist.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces;
using Prisarix.Extensions;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.CAE.RoomsAndFloors.RoomImportCommon
{
    public sealed class ImportStoreyItem: ItemComposite, IImportBuildingUserFilterResult
    {
        public ImportStoreyItem(IBuildingStoreyView storey)
        {
            Guard.ThrowIf.Argument.IsNull(storey, nameof(storey));
            // Storey is assigned before BuildFloor runs, because BuildFloor reads Storey.Spaces.
            Storey = storey;
            Text = storey.ToString();
            BuildFloor();
        }

        private void BuildFloor()
        {
            foreach (var spaceView in Storey.Spaces)
            {
                var importRoomItem = new ImportRoomItem(spaceView);
                Children.Add(importRoomItem);
            }

            // This is set after the children are added, so the overriding setter checks each of
            // them too.
            IsChecked = true;
        }

        public IBuildingStoreyView Storey { get; }

        /// <summary>
        /// The list is rebuilt on every read, and a child whose IsChecked is null counts as
        /// unchecked.
        /// </summary>
        public IReadOnlyList<ISpaceView> SelectedRooms
        {
            get
            {
                var result = Children.OfType<ImportRoomItem>()
                    .Where(x => x.IsChecked.GetValueOrDefault())
                    .Select(x => x.SpaceView).ToList();
                return result;
            }
        }

        /// <summary>
        /// This is true only when the storey has neither spaces nor graphic objects.
        /// </summary>
        public bool IsEmpty => Storey.Spaces.IsEmpty() && Storey.GraphicObjects.IsEmpty();

        /// <summary>
        /// Returns the tallest selected room height that does not exceed the storey height; a
        /// storey height of zero or less removes that cap. With storey 3000 and rooms 2700 and 3200
        /// the result is 2700. If no room qualifies, including when none is selected, the storey
        /// height itself is returned.
        /// </summary>
        public double WorkHeight
        {
            get
            {
                var maxVal = Storey.Height <= 0 ? double.MaxValue : Storey.Height;
                double workHeight = 0;
                SelectedRooms.ForEach(s =>
                {
                    if (s.Height > workHeight && s.Height <= maxVal)
                    {
                        workHeight = s.Height;
                    }
                });

                if (workHeight <= 0)
                {
                    return Storey.Height;   
                }
                return workHeight;
            }
        }

        public override IEnumerable<System.Enum> Images
        {
            get
            {
                return new List<System.Enum> { CAE.Images.Floor };
            }
        }

        public override bool IsCheckable => true;

        public override bool? IsChecked
        {
            get
            {
                return base.IsChecked;
            }
            set
            {
                // Children get the value before the base state is set, so a null value also
                // reaches every child.
                foreach (IItem child in Children)
                {
                    child.IsChecked = value;
                }
                base.IsChecked = value;
            }
        }
    }
}
