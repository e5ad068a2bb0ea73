namespace Prisarix.RBim.RPlatform.General
{
    /// <summary>
    /// A family instance recognised as one kind (lighting fixture, electrical equipment).
    /// </summary>
    public interface ITypedRevitFamilyInstance : IRevitFamilyInstance, ITypedRevitElement
    {
    }
}
