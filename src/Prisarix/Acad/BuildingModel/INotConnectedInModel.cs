namespace Prisarix.Acad.BuildingModel
{
    /// <summary>
    /// Marks an object whose model elements get no connection points: nothing in the building
    /// model is connected to them (rooms, collectors and devices that route their own pipes).
    /// </summary>
    public interface INotConnectedInModel
    {
    }
}
