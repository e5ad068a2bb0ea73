/*
 * Returns the scheme UGO name for loading-equipment type T in a select-object editor, taking its
 * fallback from one ITechnicalEquip item rather than from a shared container. SelectSchemeUgoName
 * gets T's type id and returns an empty string when that id is -1. Otherwise it asks the UGO base
 * component, and if that reports false it returns the item's own name for the item's load
 * category.
 */
using Prisarix.Acad;
using Prisarix.Electrica;
using Prisarix.Kit.Editors;
using Prisarix.Utils;
using Prisarix.ObjectLib.ESN.Equipment.Consumer;

namespace Prisarix.ObjectLib.ESN.Te
{
    internal sealed class TeSchemeUgoNameSelector<T> : ISelectObjectEditorSelector where T : ElLoadingEq
    {
        private readonly ITechnicalEquip _technicalEquip;
        private readonly IUgoBaseComponent _ugoBaseComponent;
        private readonly IUgoTypes _ugoTypes;

        public TeSchemeUgoNameSelector(ITechnicalEquip technicalEquip)
        {
            Guard.ThrowIf.Argument.IsNull(technicalEquip, nameof(technicalEquip));
            _technicalEquip = technicalEquip;
            _ugoBaseComponent = CwPlatform.ResolveNotNull<IUgoBaseComponent>();
            _ugoTypes = CwPlatform.ResolveNotNull<IUgoTypes>();
        }

        public object Select()
        {
            return SelectSchemeUgoName();
        }

        public object SelectSchemeUgoName()
        {
            var typeId = _ugoTypes.GetTypeId(typeof(T));
            if (typeId == -1)
            {
                return string.Empty;
            }

            if (!_ugoBaseComponent.ShowUgoBase(out WoUgoData ugoData, typeId, false))
            {
                return GetSchemeUgoName();
            }
            return ugoData.UgoName;
        }

        /// <summary>
        /// The choice is made by the item's LoadCategory, not by T, so the fallback can belong to a
        /// different consumer kind than T. Null names become empty strings, and any category other
        /// than the four listed throws.
        /// </summary>
        private string GetSchemeUgoName()
        {
            switch (_technicalEquip.LoadCategory)
            {
                case LoadingCategory.Engine:
                    return _technicalEquip.ElEngineSchemeUgoName ?? string.Empty;
                case LoadingCategory.Heating:
                    return _technicalEquip.ElHeaterSchemeUgoName ?? string.Empty;
                case LoadingCategory.Complex:
                    return _technicalEquip.ElComplexConsumerSchemeUgoName ?? string.Empty;
                case LoadingCategory.Board:
                    return _technicalEquip.ElBoardSchemeUgoName ?? string.Empty;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }
    }
}
