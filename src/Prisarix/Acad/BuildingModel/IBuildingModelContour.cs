using System.ComponentModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Data;
using Prisarix.Studio.Tree;

namespace Prisarix.Acad.BuildingModel
{
    /// <summary>
    /// Контур объекта
    /// </summary>
    public interface IBuildingModelContour : IAcadContour, INotifyPropertyChanged, ITreeImageProvider
    {
        /// <summary>
        /// Наименование контура
        /// </summary>
        string ContourName { get; }
        
        /// <summary>
        /// Номер контура
        /// </summary>
        string Number { get; }

        /// <summary>
        /// Описание контура
        /// </summary>
        string Description { get; }
    }
}
