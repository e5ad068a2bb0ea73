using System;

namespace Prisarix.Kit.RectPropertyControl
{
    /// <summary>
    /// Data of a click on a button of the property control: the object the button was made for.
    /// </summary>
    public class RectPropertyGridButtonEventArg : EventArgs
    {
        public RectPropertyGridButtonEventArg(object selectedObject)
        {
            SelectedObject = selectedObject;
        }

        /// <summary>
        /// The object the button acts on.
        /// </summary>
        public object SelectedObject { get; }
    }
}
