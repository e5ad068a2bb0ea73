using System;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
    /// <summary>
    /// The host's element classes that callers filter elements by.
    /// </summary>
    internal sealed class ElementTypeObjects : IElementTypeObjects
    {
        public Type FabricationPart => typeof(Autodesk.Revit.DB.FabricationPart);

        public Type CeilingAndFloor => typeof(Autodesk.Revit.DB.CeilingAndFloor);
    }
}
