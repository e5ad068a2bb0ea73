/*
 * Shows one imported space as a checkable tree node with the room image, labelled with its Name
 * and FullName joined by a space. ImportStoreyItem reads SpaceView back from the nodes that are
 * checked.
 */
using System.Collections.Generic;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.RoomsAndFloors.RoomImportCommon
{
    public sealed class ImportRoomItem: ItemComposite
    {
        public ISpaceView SpaceView { get; }

        /// <summary>
        /// spaceView must not be null, since its Name is read here.
        /// </summary>
        public ImportRoomItem(ISpaceView spaceView)
        {
            SpaceView = spaceView;
            Text = spaceView.Name + " " + spaceView.FullName;
        }

        public override bool IsCheckable => true;

        public override IEnumerable<System.Enum> Images
        {
            get
            {
                return new List<System.Enum> { CAE.Images.RoomCircle };
            }
        }
    }
}
