using System;

namespace Prisarix.RBim.RPlatform.General
{
    /// <summary>
    /// Revit view discipline.
    /// See <a href="https://www.revitapidocs.com/2023/2c7e7816-ce77-d821-9751-c7624a253452.htm">ViewDiscipline Enumeration</a> for reference.
    /// </summary>
    [Flags]
    public enum RevitViewDiscipline
    {
        /// <summary>
        /// Revit ViewDiscipline.Architectural
        /// </summary>
        Architectural = 0x00000001,
        /// <summary>
        /// Revit ViewDiscipline.Structural
        /// </summary>
        Structural = 0x00000002,
        /// <summary>
        /// Revit ViewDiscipline.Mechanical
        /// </summary>
        Mechanical = 0x00000004,
        /// <summary>
        /// Revit ViewDiscipline.Electrical
        /// </summary>
        Electrical = 0x00000008,
        /// <summary>
        /// Revit ViewDiscipline.Plumbing
        /// </summary>
        Plumbing = 0x00000010,
        /// <summary>
        /// Revit ViewDiscipline.Coordination
        /// </summary>
        Coordination = 0x00000FFF,
    }
    /// <summary>
    /// Property storage type
    /// </summary>
    public enum StorageType
    {
        /// <summary>
        /// Revit StorageType.None
        /// </summary>
        None = 0,
        /// <summary>
        /// Revit StorageType.Integer
        /// </summary>
        Integer = 1,
        /// <summary>
        /// The same as <see cref="Integer"/>.
        /// </summary>
        Int = Integer,
        /// <summary>
        /// Revit StorageType.Double
        /// </summary>
        Double = 2,
        /// <summary>
        /// Revit StorageType.String
        /// </summary>
        String = 3,
        /// <summary>
        /// Revit StorageType.ElementId
        /// </summary>
        ElementId = 4,
    }
}
