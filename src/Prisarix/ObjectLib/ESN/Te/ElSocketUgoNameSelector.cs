/*
 * Picks the schematic symbol name for a socket the same way as the default selector, but passes an
 * extra true flag to ShowUgoBase and falls back to the socket symbol name held by the given
 * technical equipment.
 */
using Prisarix.Acad;
using Prisarix.Electrica;
using Prisarix.Kit.Editors;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ESN.Te
{
    /// <summary>
    /// Сервис для выбора УГО для розетки
    /// </summary>
    internal sealed class ElSocketUgoNameSelector : ISelectObjectEditorSelector
    {
        private readonly ITechnicalEquip _technicalEquip;
        private readonly IUgoBaseComponent _ugoBaseComponent;
        private readonly IUgoTypes _ugoTypes;

        /// <summary>
        /// Конструктор сервиса
        /// </summary>
        /// <param name="technicalEquip">Техническое оборудование</param>
        public ElSocketUgoNameSelector(ITechnicalEquip technicalEquip)
        {
            _technicalEquip = technicalEquip;
            _ugoBaseComponent = CwPlatform.ResolveNotNull<IUgoBaseComponent>();
            _ugoTypes = CwPlatform.ResolveNotNull<IUgoTypes>();
        }

        public object Select() => SelectSchemeUgoName();

        public object SelectSchemeUgoName()
        {
            // A type id of -1 ends the lookup with an empty string before ShowUgoBase is called.
            var elSocketTypeId = _ugoTypes.GetTypeId(typeof(ElSocket));
            if (elSocketTypeId == -1)
            {
                return string.Empty;
            }

            // When this returns false, the technical equipment's ElSocketSchemeUgoName is returned
            // with no empty-string substitution.
            if (_ugoBaseComponent.ShowUgoBase(out WoUgoData ugoData, elSocketTypeId, false, true))
            {
                return ugoData.UgoName;
            }

            return GetSchemeUgoName();
        }

        private string GetSchemeUgoName() => _technicalEquip.ElSocketSchemeUgoName;
    }
}
