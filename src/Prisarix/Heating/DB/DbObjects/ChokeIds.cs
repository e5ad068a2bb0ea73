namespace Prisarix.Heating.DB.DbObjects
{
    /// <summary>
    /// The stubs of a heating device. A radiator has two stubs on each side: on the left and right sides at
    /// the upper and lower axes, on top and bottom at the left and right axes. Each stub carries the name
    /// the device uses, the name the filling configuration uses, and the name the filling picture uses; a
    /// register (smooth pipes case) has an inlet and a return stub.
    /// </summary>
    public enum ChokeIds
    {
        /// <summary>No stub.</summary>
        Empty = 0,

        /// <summary>The left side stub at the upper axis.</summary>
        FirstLeft = 1,

        /// <summary>The left side stub at the upper axis, in the filling configuration.</summary>
        FirstLeftChoke = FirstLeft,

        /// <summary>The left side stub at the upper axis, in the filling picture.</summary>
        FirstLeftTop = FirstLeft,

        /// <summary>The left side stub at the lower axis.</summary>
        SecondLeft = 2,

        /// <summary>The left side stub at the lower axis, in the filling configuration.</summary>
        SecondLeftChoke = SecondLeft,

        /// <summary>The left side stub at the lower axis, in the filling picture.</summary>
        FirstLeftBottom = SecondLeft,

        /// <summary>The right side stub at the upper axis.</summary>
        FirstRight = 3,

        /// <summary>The right side stub at the upper axis, in the filling configuration.</summary>
        FirstRightChoke = FirstRight,

        /// <summary>The right side stub at the upper axis, in the filling picture.</summary>
        FirstRightTop = FirstRight,

        /// <summary>The right side stub at the lower axis.</summary>
        SecondRight = 4,

        /// <summary>The right side stub at the lower axis, in the filling configuration.</summary>
        SecondRightChoke = SecondRight,

        /// <summary>The right side stub at the lower axis, in the filling picture.</summary>
        FirstRightBottom = SecondRight,

        /// <summary>The top stub at the left axis.</summary>
        FirstTop = 5,

        /// <summary>The top stub at the left axis, in the filling configuration.</summary>
        FirstTopChoke = FirstTop,

        /// <summary>The top stub at the left axis, in the filling picture.</summary>
        SecondLeftTop = FirstTop,

        /// <summary>The top stub at the right axis.</summary>
        SecondTop = 6,

        /// <summary>The top stub at the right axis, in the filling configuration.</summary>
        SecondTopChoke = SecondTop,

        /// <summary>The top stub at the right axis, in the filling picture.</summary>
        SecondLeftBottom = SecondTop,

        /// <summary>The bottom stub at the left axis.</summary>
        FirstBottom = 7,

        /// <summary>The bottom stub at the left axis, in the filling configuration.</summary>
        FirstBottomChoke = FirstBottom,

        /// <summary>The bottom stub at the left axis, in the filling picture.</summary>
        SecondRightTop = FirstBottom,

        /// <summary>The bottom stub at the right axis.</summary>
        SecondBottom = 8,

        /// <summary>The bottom stub at the right axis, in the filling configuration.</summary>
        SecondBottomChoke = SecondBottom,

        /// <summary>The bottom stub at the right axis, in the filling picture.</summary>
        SecondRightBottom = SecondBottom,

        /// <summary>The inlet stub of a register.</summary>
        InletChoke = 9,

        /// <summary>The return stub of a register.</summary>
        ReturnChoke = 10
    }
}
