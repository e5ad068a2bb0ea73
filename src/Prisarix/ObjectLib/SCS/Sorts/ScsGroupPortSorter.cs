/*
 * Orders group ports by their owning objects. Owners without a room contour come first. The rest
 * are ordered by building index, then room floor, then owner type with distribution shells last,
 * then shell index. When both ports share one owner, they are ordered by their position in that
 * shell's own group port list. Null ports sort before any port, and the shell service is resolved
 * once, at construction.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Acad;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.SCS.Sorts
{
    public sealed class ScsGroupPortSorter : IComparer<ScsGroupPort>
    {
        private readonly IScsShellService _scsShellService;

        public ScsGroupPortSorter()
        {
            _scsShellService = CwPlatform.ResolveNotNull<IScsShellService>();
        }

        /// <summary>
        /// This is an explicit interface implementation, so it is reached only through
        /// IComparer&lt;ScsGroupPort&gt;, for example when a list is sorted with this sorter.
        /// </summary>
        int IComparer<ScsGroupPort>.Compare([AllowNull] ScsGroupPort x, [AllowNull] ScsGroupPort y)
        {
            if (ReferenceEquals(x, y))
                return 0;
            if (y == null)
                return 1;
            if (x == null)
                return -1;

            var xOwner = x.MainOwner;
            var yOwner = y.MainOwner;

            // The owner ranking decides first; only a tie falls through to the list-position
            // check.
            var r = Compare(xOwner, yOwner);

            if (r != 0)
                return r;


            // Both groups have owners of equal rank here; the one listed first in the owner's
            // group list sorts first. If the owners differ, neither is found, or the owner is not
            // a shell, 0 is returned.
            if (!ReferenceEquals(xOwner, yOwner))
                return 0;

            // The port met first in the owner's list wins. If x appears before y, the result is
            // -1.
            foreach (var lp in _scsShellService.GetOwnGroupPortList(xOwner as IScsShell))
            {
                if (ReferenceEquals(lp, x))
                    return -1;
                if (ReferenceEquals(lp, y))
                    return 1;
            }

            return 0;
        }

        /// <summary>
        /// Two owners that both lack a room contour rank equal. An owner without one sorts before
        /// an owner with one, so a null owner against an owner in a room returns -1.
        /// </summary>
        private int Compare(IAcadObject? xOwner, IAcadObject? yOwner)
        {
            if (ReferenceEquals(xOwner, yOwner))
                return 0;

            var xNode = xOwner as IAreaObject;
            var yNode = yOwner as IAreaObject;

            var xRoomContour = xNode?.GetContour<RoomContour>();
            var yRoomContour = yNode?.GetContour<RoomContour>();

            if (xRoomContour == null && yRoomContour == null)
                return 0;

            if (xRoomContour == null)
                return -1;

            if (yRoomContour == null)
                return 1;

            // For example, building 1 floor 2 against building 1 floor 3: the building indices tie
            // and the floor comparison gives -1.
            var r = xRoomContour.BuildingIndex.CompareTo(yRoomContour.BuildingIndex);

            if (r != 0)
                return r;

            r = xRoomContour.RoomFloor.CompareTo(yRoomContour.RoomFloor);

            if (r != 0)
                return r;

            // Both owners are non-null here, because their room contours were obtained through
            // them.
            r = CompareOwnerTypes(xOwner!.GetType(), yOwner!.GetType());

            if (r != 0)
                return r;

            // 1ый уровень сравнения (дистрибутивные коробки).
            if (!(xOwner is IScsShell xShell) || !(yOwner is IScsShell yShell))
                throw new Exception(string.Format(ObjectLibScsLocalizationDictionary.ОшибкаВремяДляСортировкиТолькоДистПлатСерверОшибка.GetLocalizedString(),
                    xOwner!.GetType(), yOwner!.GetType()));

            // This line is reached only when both owners are shells. Owners that tie on building,
            // floor and type but are not both IScsShell throw above, with both type names in the
            // message.
            r = xShell.ShellIndex.CompareTo(yShell.ShellIndex);

            if (r != 0)
                return r;

            return r;
        }

        private int CompareOwnerTypes(Type x, Type y)
        {
            if (ReferenceEquals(x, y))
                return 0;

            // ScsShellDistr sorts after every other owner type. Two different types that are both
            // not ScsShellDistr rank equal.
            if (x == typeof(ScsShellDistr))
                return 1;

            if (y == typeof(ScsShellDistr))
                return -1;

            return 0;
        }
    }
}
