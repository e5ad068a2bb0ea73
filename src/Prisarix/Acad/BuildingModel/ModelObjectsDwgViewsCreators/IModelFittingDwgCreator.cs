using Prisarix.Acad.Module;

namespace Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators
{
    /// <summary>Создатель фитингов модели</summary>
    public interface IModelFittingDwgCreator
    {
        /// <summary>Заново инициализировать создатель фитингов</summary>
        void ReinitializeFittingCreator();
        
        /// <summary>Создатеть фитингов</summary>
        IFittingCreator FittingCreator { get; }
    }
}
