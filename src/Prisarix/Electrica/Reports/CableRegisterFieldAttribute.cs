using Prisarix.Reflection;

namespace Prisarix.Electrica.Reports
{
    /// <summary>
    /// Marks the members of a cable dictionary record that the cable register reports take as
    /// their fields; the report schemas register this type in their field attributes.
    /// </summary>
    public class CableRegisterFieldAttribute : ItemAttribute
    {
    }
}
