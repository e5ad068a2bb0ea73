using Prisarix.Acad;
using Prisarix.Acad.Interop.Interface;
using Prisarix.Utils;

namespace Prisarix.Cad.Impl.AcadReportModel
{
    /// <summary>
    /// Страница документа
    /// </summary>
    public sealed class RpPage : RpBlock, IRpPage
    {
        private readonly IPage _page;

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="page">Нативная страница</param>
        public RpPage(IPage page) : base(page)
        {
            // The base constructor has already run with the same page and rejected null, so this
            // check repeats it.
            Guard.ThrowIf.Argument.IsNull(page, nameof(page));

            _page = page;
        }

        /// <summary>
        /// Открывает доступ к документу
        /// </summary>
        public IRpDocument? Document
        {
            // This is plain managed state. Nothing here sets it, and the native page does not
            // supply it.
            get;
            set;
        }

        /// <summary>
        /// Номер
        /// </summary>
        public int Number
        {
            get
            {
                return _page.GetNumber();
            }
            set
            {
                _page.SetNumber(value);
            }
        }
    }
}
