/*
 * Keeps the room contours on the current page in step with the SPDS room data read from the
 * drawing. CreateRoomsFromSpds reads the native room data, converts it and hands it to
 * CreateRoomsByBoundsFromSpds. That method loads the page's existing SPDS contours once. For each
 * room it either reuses the contour with the same id and updates its geometry, or creates a new
 * contour, then copies the room's attributes into it and saves it. Any existing contour that was
 * not created, updated or kept after an ArgumentException is deleted at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Interop;
using Prisarix.Acad.Interop.Dto;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;

namespace Prisarix.CAE.RoomsAndFloors
{
    /// <inheritdoc cref="ISpdsRoomContourCreator" />
    [Component]
    public sealed class SpdsRoomContourCreator : ISpdsRoomContourCreator
    {
        /// <summary>
        /// The geometry work is delegated to this creator; this class only matches SPDS rooms to
        /// contours by id and fills in their attributes.
        /// </summary>
        private readonly ICwCadDrawManager _cadDrawManager;
        private readonly IMessageBox _messageBox;
        private readonly IRoomContourCreator _roomContourCreator;

        public SpdsRoomContourCreator(IRoomContourCreator roomContourCreator, ICwCadDrawManager cadDrawManager,
            IMessageBox messageBox)
        {
            // All three dependencies are required, so a null one fails at construction rather than
            // on first use.
            Guard.ThrowIf.Argument.IsNull(roomContourCreator, nameof(roomContourCreator));
            Guard.ThrowIf.Argument.IsNull(cadDrawManager, nameof(cadDrawManager));
            Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));

            _roomContourCreator = roomContourCreator;
            _cadDrawManager = cadDrawManager;
            _messageBox = messageBox;
        }


        /// <inheritdoc cref="ISpdsRoomContourCreator.CreateRoomsFromSpds" />
        public void CreateRoomsFromSpds()
        {
            // The native call fills an array of SPDS room data; each entry is converted to a
            // SpdsRoom before contours are built.
            _cadDrawManager.GetSpdsRooms(out SpdsRoomData[] spdsRooms);
            // An empty array gives an empty list, which the next step reports with a message box.
            List<SpdsRoom> rooms = spdsRooms.Select(r => r.ToSpdsRoom()).ToList();

            CreateRoomsByBoundsFromSpds(rooms);
        }

        /// <summary>
        /// Reuses an existing contour whose UniqId matches the id and only updates its geometry. A
        /// new contour is created only when no match is found.
        /// </summary>
        private SpdsRoomContour CreateRoomByBoundsFromSpds(List<SpdsRoomContour> roomContours,
            List<ContourSegmentElement> bounds, string id)
        {
            Guard.ThrowIf.Argument.IsNull(roomContours, nameof(roomContours));
            Guard.ThrowIf.Argument.IsNull(bounds, nameof(bounds));
            Guard.ThrowIf.Argument.IsNull(id, nameof(id));

            foreach (SpdsRoomContour roomContour in roomContours)
            {
                // Matching is an exact string comparison, and the first contour with this id is
                // the one that gets updated.
                if (!roomContour.UniqId.Equals(id))
                {
                    continue;
                }
                _roomContourCreator.UpdateGeometry(roomContour, bounds);
                return roomContour;
            }
            // The caller skips a null result, so a room without a built contour is not saved.
            return _roomContourCreator.CreateContourByBounds<SpdsRoomContour>(bounds);
        }

        private void CreateRoomsByBoundsFromSpds(List<SpdsRoom> spdsRooms)
        {
            Guard.ThrowIf.Argument.IsNull(spdsRooms, nameof(spdsRooms));

            // The empty-input case and the case where nothing was created both show this one
            // message.
            void ShowPolylinesNotFoundMessage()
            {
                _messageBox.Show(CaeProjectLocalizationDictionary.ЧертежНеСодержитПомещенийСПДС_.GetLocalizedString(),
                    CaeProjectLocalizationDictionary.АвтоматическоеОпределениеПомещенийСПДС.GetLocalizedString(), MessageBoxButton.OK,
                    MessageBoxImage.Information);
            }

            if (!spdsRooms.Any())
            {
                ShowPolylinesNotFoundMessage();
                return;
            }

            // Stays false if every room was skipped or threw ArgumentException; the same "no SPDS
            // rooms" message is then shown.
            bool isCreatedAtLeastOne = false;

            // Loaded once before the loop, so contours created in the loop are not part of the
            // deletion candidates below.
            List<SpdsRoomContour> roomContours = GetAllSpdsRoomsFromCurrentPage();
            var createdOrUpdatedRooms = new List<RoomContour>();

            foreach (SpdsRoom spdsRoom in spdsRooms)
            {
                try
                {
                    SpdsRoomContour room = CreateRoomByBoundsFromSpds(roomContours, spdsRoom.Segments, spdsRoom.Id);
                    if (room == null)
                    {
                        continue;
                    }
                    room.RoomDescription = spdsRoom.Description;
                    room.RoomName = spdsRoom.Number;
                    room.RoomHeightMm = spdsRoom.Height;
                    // Writing the id back lets the next run find this contour and update it
                    // instead of creating a duplicate.
                    room.UniqId = spdsRoom.Id;
                    room.SaveMe();
                    createdOrUpdatedRooms.Add(room);
                    isCreatedAtLeastOne = true;
                }
                catch (ArgumentException)
                {
                    // A room that fails keeps its existing contours by adding them to this list,
                    // so the cleanup below does not delete them.
                    createdOrUpdatedRooms.AddRange(roomContours.Where(r => string.Equals(r.UniqId, spdsRoom.Id)));
                }
            }

            if (!isCreatedAtLeastOne)
            {
                ShowPolylinesNotFoundMessage();
            }

            //Очистка неактуальных помещений
            IEnumerable<RoomContour> notActualRoomContours = roomContours.Except(createdOrUpdatedRooms);
            // For example, with existing contours A, B and C and SPDS data for A and D, A is
            // updated, D is created, and B and C are deleted. This runs even after the message is
            // shown.
            foreach (RoomContour roomContour in notActualRoomContours)
            {
                roomContour.Delete();
            }
        }

        private List<SpdsRoomContour> GetAllSpdsRoomsFromCurrentPage()
        {
            // OfType drops any returned element that is not an SpdsRoomContour.
            return _roomContourCreator.GetAllRoomsFromCurrentPage<SpdsRoomContour>().OfType<SpdsRoomContour>().ToList();
        }
    }
}
