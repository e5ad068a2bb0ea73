using Prisarix.Data;
using System.Collections.Generic;

namespace Prisarix.ObjectLib.ESN.Db.AutoDbValueSetter
{
    /// <summary>
    /// This contract fills documentation values into breakers, knife switches and transformers. It
    /// extends ICwComponent, so every implementation must also meet that component contract.
    /// </summary>
    public interface IAutoDbValueSetterService : Prisarix.ModuleBase.ICwComponent
    {
        /// <summary>
        /// Устанавливает 4 значения документации в Автомат
        /// </summary>
        /// <param name="objects">Коллекция объектов</param>
        void SetValuesToAutomat(IEnumerable<IDataObject> objects);

        /// <summary>
        /// Устанавливает 4 значения документации в Рубильник
        /// </summary>
        /// <param name="objects">Коллекция объектов</param>
        void SetValuesToKnifeSwitch(IEnumerable<IDataObject> objects);

        /// <summary>
        /// Устанавливает 4 значения документации в Трансформатор
        /// </summary>
        /// <param name="objects">Коллекция объектов</param>
        void SetValuesToTransformator(IEnumerable<IDataObject> objects);
    }
}
