/*
 * Sets up a newly created ElCompensatorReactivePower by copying the CompensatorIndex from the
 * injected settings provider into its GxId; any other object is ignored, and the object is not
 * saved here.
 */
using Prisarix.Acad;
using Prisarix.CAE;

namespace Prisarix.Electrica.Creators
{
    /// <summary>
    /// Конструктор.
    /// </summary>
    internal sealed class CompensatorCreator : IDeviceCreator
    {
        private readonly IElSettingsProvider _elSettingsProvider;

        public CompensatorCreator(IElSettingsProvider elSettingsProvider)
        {
            _elSettingsProvider = elSettingsProvider;
        }

        /// <summary>
        /// Создает зависимости устройства внутри аксесса чертежа.
        /// </summary>
        /// <param name="obj"></param>
        public void Create(IAcadObject obj)
        {
            var cmp = obj as ElCompensatorReactivePower;
            if (cmp == null)
                return;
            cmp.GxId = _elSettingsProvider.CompensatorIndex;
        }
    }
}
