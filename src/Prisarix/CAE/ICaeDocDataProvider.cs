using Prisarix.Utils;

namespace Prisarix.CAE
{
    /// <summary>
    /// интерфейс для документов со штампом формата А4
    /// </summary>
    public interface ICaeDocDataProvider : ICustomFieldValuesSource
    {
        /// <summary>
        /// объект выбранного стампа
        /// </summary>
        IStampDocument Document { get; set; }

        /// <summary>
        /// вариант стампа
        /// </summary>
        StampVariant Variant { get; set; }

        /// <summary>
        /// варианты стампов
        /// </summary>
        public enum StampVariant
        {
            /// <summary>
            /// Which stamp is used comes from the Variant property of the provider.
            /// </summary>
            OLD_STAMP,
            NEW_STAMP,

            // Members the callers name beyond the ones above.
            ForCaeDocPresenter
        }
    }
}
