namespace Prisarix.Acad.BuildingModel
{
    /// <summary>Представление объекта модели здания, которое создаёт его <see cref="IBuildingModelObjectViewCreator"/>.</summary>
    /// <remarks>На чертеже это <see cref="IBuildingModelObjectDwgView"/>.</remarks>
    public interface IBuildingModelObjectView
    {
    }
}
