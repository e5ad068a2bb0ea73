using Autodesk.Revit.DB;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
    /// <summary>
    /// A host colour read as its three components.
    /// </summary>
    internal sealed class RevitColor : IRevitColor
    {
        public RevitColor(Color color)
        {
            Guard.ThrowIf.Argument.IsNull(color, nameof(color));
            Red = color.Red;
            Green = color.Green;
            Blue = color.Blue;
        }

        public byte Red { get; }

        public byte Green { get; }

        public byte Blue { get; }
    }
}
