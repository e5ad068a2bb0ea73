/*
 * Wraps an AcadContour as a tree item. Its label is the room name for room contours, a localized
 * floor caption built from floor number and description for floor contours, and the base text
 * otherwise. The constructor also records whether the contour belongs to the given paper id.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.Module.BuildingModel.RoomServices;

public class AcadContourTreeItem : ItemComposite
{
    /// <summary>
    /// When the contour reports a change, this writes the freshly computed label back through the
    /// inherited setter.
    /// </summary>
    private void RealObject_ObjectChanged(object? sender, EventArgs e) => Text = Text;

    public AcadContourTreeItem(AcadContour realObject, int paperId)
    {
        RealObject = realObject;
        BelongsToCurPaper = paperId == realObject.AcId.paperId;
        RealObject.ObjectChanged += RealObject_ObjectChanged;
    }

    public override string Text
    {
        get
        {
            switch (RealObject)
            {
                case RoomContour rc:
                    return rc.RoomName;

                case IBuildingModelFloorContour fc:
                    return string.Format(Localization.CaeProjectLocalizationDictionary.Этаж_0__1_.GetLocalizedString(), fc.RoomFloor, fc.FloorDescription);

                default:
                    return base.Text;
            }
        }
    }

    public override IEnumerable<Enum> Images => new List<Enum> { RealObject.Image };

    public AcadContour RealObject { get; }

    public bool BelongsToCurPaper { get; private set; }
}
