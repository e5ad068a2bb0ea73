/*
 * Schedule view carrying its IRevitScheduleDefinition; GroupHeaders takes four int bounds and a
 * title for a header group.
 */
using Prisarix.Geometry.Objects;
using System;
using Prisarix.ValueObjects.Common;


namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitViewSchedule: IRevitView, IRevitElement, IEquatable<IRevitElement>
    {
        IRevitScheduleDefinition Definition { get; }
        void GroupHeaders(int top, int left, int bottom, int right, string title);
    }
}
