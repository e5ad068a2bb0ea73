/*
 * Maps a CLR type to a numeric type id through IUgoTypes, then has IWoBankCollection load its bank
 * and return the GlobalId collection stored for that id. A null type gives an empty array. A
 * failed or negative id lookup gives null, so callers must handle both outcomes.
 */
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using System;

namespace Prisarix.CAE
{
    /// <summary>
    /// Реализация сервиса ICaeCollAttachProvider  
    /// </summary>
    [Utils.ComponentAttribute]
    public sealed class CaeCollAttachProvider: ICaeCollAttachProvider
        {
        private readonly IUgoTypes _ugoTypes;
        private readonly IWoBankCollection _bankCollectionService;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="ugoTypes"></param>
        /// <param name="bankCollectionService">Сервис работы с девайсами</param>
        public CaeCollAttachProvider(IUgoTypes ugoTypes, IWoBankCollection bankCollectionService)
        {
            Guard.ThrowIf.Argument.IsNull(ugoTypes, nameof(ugoTypes));
            Guard.ThrowIf.Argument.IsNull(bankCollectionService, nameof(bankCollectionService));
            _ugoTypes = ugoTypes;
            _bankCollectionService = bankCollectionService;

            }

        /// <summary>
        /// A null type gives an empty array. If GetTypeId throws or returns a negative id (for
        /// example -1), the method gives null. Otherwise the ids come from the bank.
        /// </summary>
        public GlobalId[] GetColl(Type type)
        {
            int typeID = -1;
            if (type == null)
                {
                return new GlobalId[0];
                }
            try
                {
                typeID = _ugoTypes.GetTypeId(type);
                }
            catch (Exception)
                {
                return null;
                }
            if (typeID < 0)
                {
                return null;
                }
            // LoadBank runs on every call, before GetBankColl reads from the bank.
            _bankCollectionService.LoadBank();
            GlobalId[] list;
            // The array written to the out parameter is returned unchanged.
            _bankCollectionService.GetBankColl(out list, typeID);
            return list;
            }
        }
}
