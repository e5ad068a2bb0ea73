/*
 * Tree node that wraps a zone contour, captioned with the zone's name and shown with the ZoneName
 * image. Zone nodes nest to mirror sub-zones.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Studio.Tree;
using static Prisarix.CAE.Images;
using ItemComposite = Prisarix.Studio.Tree.ItemComposite;

namespace Prisarix.CAE.TreeFloatingPropertyPage.TreeStructure;

internal sealed class ZoneNode : ItemComposite
{
    public IBimZoneAreaContour Zone { get; }

    public override string Text => Zone.Name;

    public override IEnumerable<Enum> Images => [ZoneName];

    public ZoneNode(IBimZoneAreaContour zone)
    {
        Zone = zone;
    }
}
