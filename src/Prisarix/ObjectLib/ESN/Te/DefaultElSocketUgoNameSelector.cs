/*
 * Picks the schematic symbol name for a socket: it looks up the symbol type id of ElSocket, lets
 * the symbol base component choose a symbol, and otherwise falls back to the name stored in the
 * tech task container. Both platform services are resolved once, in the constructor.
 */
using Prisarix.Acad;
using Prisarix.Electrica;
using Prisarix.Kit.Editors;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ESN.Te
{
    /// <summary>
    /// Механизм выбора УГО розетки по умолчанию
    /// </summary>
    internal sealed class DefaultElSocketUgoNameSelector : ISelectObjectEditorSelector
    {
        private readonly ITechTaskServiceR2 _techTaskServiceR2;
        private readonly IUgoBaseComponent _ugoBaseComponent;
        private readonly IUgoTypes _ugoTypes;

        /// <summary>
        /// Конструктор для механизма выбора УГО розетки
        /// </summary>
        /// <param name="techTaskServiceR2">Сервис для работы с ТЗ</param>
        public DefaultElSocketUgoNameSelector(ITechTaskServiceR2 techTaskServiceR2)
        {
            Guard.ThrowIf.Argument.IsNull(techTaskServiceR2, nameof(techTaskServiceR2));
            _techTaskServiceR2 = techTaskServiceR2;
            _ugoBaseComponent = CwPlatform.ResolveNotNull<IUgoBaseComponent>();
            _ugoTypes = CwPlatform.ResolveNotNull<IUgoTypes>();
        }

        public object Select() => SelectSchemeUgoName();

        public object SelectSchemeUgoName()
        {
            // -1 means ElSocket has no type id; the result is then an empty string and ShowUgoBase
            // is not called.
            int elSocketTypeId = _ugoTypes.GetTypeId(typeof(ElSocket));
            if (elSocketTypeId == -1)
            {
                return string.Empty;
            }

            // When ShowUgoBase returns false the container's name is used; a missing container or
            // name gives an empty string.
            if (_ugoBaseComponent.ShowUgoBase(out WoUgoData ugoData, elSocketTypeId, false))
            {
                return ugoData.UgoName;
            }

            return GetSchemeUgoName();
        }

        private string GetSchemeUgoName() => _techTaskServiceR2.TeContainer?.ElSocketSchemeUgoName ?? string.Empty;
    }
}
