using System;

namespace Prisarix.Piping.Common.Fixture
{
    /// <summary>
    /// Атрибут, указывающий, что этот конкретный клапан не может
    /// устанавливаться в вертикальном положении.
    /// </summary>
    public sealed class NotVerticalAttribute : Attribute
    {
    }
}
