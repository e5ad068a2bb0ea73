/*
 * Returns the scheme UGO name for loading-equipment type T when a select-object editor calls
 * Select. The code first gets T's type id, then asks the UGO base component via ShowUgoBase. When
 * ShowUgoBase reports false, it uses the name stored on the technical-task container for T
 * instead. Every value it returns is a non-null string.
 */
using Prisarix.Acad;
using Prisarix.Electrica;
using Prisarix.Kit.Editors;
using Prisarix.Utils;
using Prisarix.ObjectLib.ESN.Equipment.Consumer;

namespace Prisarix.ObjectLib.ESN.Te
{
    internal sealed class TeDefaultSchemeUgoNameSelector<T> : ISelectObjectEditorSelector where T : ElLoadingEq
    {
        private readonly IUgoBaseComponent _ugoBaseComponent;
        private readonly IUgoTypes _ugoTypes;
        private readonly ITechTaskServiceR2 _techTaskServiceR2;

        public TeDefaultSchemeUgoNameSelector(ITechTaskServiceR2 techTaskServiceR2)
        {
            Guard.ThrowIf.Argument.IsNull(techTaskServiceR2, nameof(techTaskServiceR2));
            _ugoBaseComponent = CwPlatform.ResolveNotNull<IUgoBaseComponent>() ;
            _ugoTypes = CwPlatform.ResolveNotNull<IUgoTypes>();
            _techTaskServiceR2 = techTaskServiceR2;
        }

        public object Select()
        {
            return SelectSchemeUgoName();
        }

        public object SelectSchemeUgoName()
        {
            // A type id of -1 means T is not registered, and an empty string is returned without
            // consulting the UGO base or the container.
            var typeId = _ugoTypes.GetTypeId(typeof(T));
            if (typeId == -1)
            {
                return string.Empty;
            }

            // When ShowUgoBase reports false, ugoData is ignored and the container's stored name
            // for T takes its place.
            if (!_ugoBaseComponent.ShowUgoBase(out WoUgoData ugoData, typeId, false))
            {
                var name = GetSchemeUgoName();
                return name ?? string.Empty;
            }
            return ugoData.UgoName ?? string.Empty;
        }

        /// <summary>
        /// T is matched by exact type equality, so a subclass of ElEngine does not match and falls
        /// through to the throw. ElDdConsumer reads the board name. A null TeContainer yields null,
        /// which the caller turns into an empty string.
        /// </summary>
        private string GetSchemeUgoName()
        {
            if (typeof(T) == typeof(ElEngine))
            {
                return _techTaskServiceR2.TeContainer?.ElEngineSchemeUgoName;
            }

            if (typeof(T) == typeof(ElHeater))
            {
                return _techTaskServiceR2.TeContainer?.ElHeaterSchemeUgoName;
            }

            if (typeof(T) == typeof(ElComplexConsumer))
            {
                return _techTaskServiceR2.TeContainer?.ElComplexConsumerSchemeUgoName;
            }

            if (typeof(T) == typeof(ElDdConsumer))
            {
                return _techTaskServiceR2.TeContainer?.ElBoardSchemeUgoName;
            }

            throw new System.ArgumentOutOfRangeException();
        }
    }
}
