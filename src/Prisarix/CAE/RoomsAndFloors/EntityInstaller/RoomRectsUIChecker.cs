/*
 * Removes from the given collection every room whose contour has no rectangles, and warns the user
 * about them in one message box. Rooms are collected first and removed after the loop, so the
 * collection is not changed while it is being enumerated.
 */
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;
using System.Collections.Generic;
using System.Linq;
using static Prisarix.CAE.Localization.CaeProjectLocalizationDictionary;

namespace Prisarix.CAE.RoomsAndFloors.EntityInstaller;

[Component]
public sealed class RoomRectsUIChecker : IRoomRectsUIChecker
{
    private readonly IMessageBox _messageBox;

    public RoomRectsUIChecker(IMessageBox messageBox)
    {
        Guard.ThrowIf.Argument.IsNull(messageBox);
        _messageBox = messageBox;
    }

    public void CheckRects(ICollection<IRoomContour> rooms)
    {
        Guard.ThrowIf.Argument.IsNull(rooms);
        var failureRooms = new List<IRoomContour>();
        foreach (var room in rooms)
        {
            var roomRects = room.GetContourRects();
            if (roomRects.Count == 0)
            {
                failureRooms.Add(room);
            }
        }

        // If every room has at least one rectangle, the collection is left unchanged and no
        // message appears.
        if (failureRooms.Count == 0)
        {
            return;
        }

        string roomName;
        if (failureRooms.Count == 1)
        {
            // The removal changes the caller's collection, so later steps see only rooms that have
            // rectangles.
            rooms.Remove(failureRooms[0]);
            roomName = string.Format(LocalizationManagerExtension.GetLocalizedString(Помещение__0__НеРазбитоНаПрямоугольныеОбласти_РазбитьПомещениеМожноЧерезКоманду_РазбитьПомещение_КонтекстногоМеню_)
                , failureRooms[0]?.RoomName ?? string.Empty);
        }
        else
        {
            // The names are reversed and then joined by putting each next name in front of the
            // running text, which restores the original order. For example, [A, B, C] becomes C,
            // then "B,C", then "A,B,C". A null name adds nothing between its commas.
            roomName = string.Format(LocalizationManagerExtension.GetLocalizedString(Помещения_0_НеРазбитыНаПрямоугольныеОбласти_РазбитьПомещениеМожноЧерезКоманду_РазбитьПомещение_КонтекстногоМеню_), failureRooms
                .Select(r => r?.RoomName)
                .Reverse()
                .Aggregate((workingSentence, next) => next + ","  + workingSentence));
            foreach (var failRoom in failureRooms)
            {
                rooms.Remove(failRoom);
            }
        }
        _messageBox.Show(roomName, 
            PlatformLocalizationDictionary.Информация, MessageBoxButton.OK, MessageBoxImage.Warning);
    }
}
