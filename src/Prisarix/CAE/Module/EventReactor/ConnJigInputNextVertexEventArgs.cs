/*
 * Carries the next jig vertex point to event handlers, which may add points to the initially empty
 * Points list and set Handled.
 */
using System;
using System.Collections.Generic;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Module.EventReactor;

public sealed class ConnJigInputNextVertexEventArgs : EventArgs
{
    public ConnJigInputNextVertexEventArgs(Point3d nextPnt)
    {
        NextPnt = nextPnt;
        Points = new List<Point3d>();
    }

    public Point3d NextPnt { get; }

    public List<Point3d> Points { get; private set; }

    public bool Handled { get; set; }
}
