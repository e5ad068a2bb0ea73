using Prisarix.Acad;
using Prisarix.Acad.Interop.Interface;
using Prisarix.Utils;
using System.Collections.Generic;

namespace Prisarix.Cad.Impl.AcadReportModel
{
    /// <summary>
    /// Класс, описывающий документ (формальный аналог CwReportModelItems)
    /// </summary>
    public sealed class RpDocument : IRpDocument
    {
        private readonly ICwDocument _cwDocument;

        /// <summary>
        /// This caches the single model-space page, which is created at most once for each
        /// document.
        /// </summary>
        private IRpPage? _rpPage;

        /// <summary>
        /// Only pages made through MakePage are listed here. The model-space page is not listed, so
        /// it is not counted in PageCount and cannot be reached with GetPage.
        /// </summary>
        private readonly List<IRpPage> _rpPages = new();

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="cwDocument">Нативный документ</param>
        public RpDocument(ICwDocument cwDocument)
        {
            Guard.ThrowIf.Argument.IsNull(cwDocument, nameof(cwDocument));

            _cwDocument = cwDocument;
        }

        /// <summary>
        /// Освобождает ресурсы
        /// </summary>
        public void Dispose()
        {
        }


        /// <summary>
        /// Имя документа
        /// </summary>
        public string Name
        {
            get
            {
                _cwDocument.GetName(out string name);
                return name;
            }
            set
            {
                _cwDocument.SetName(value);
            }
        }

        /// <summary>
        /// Номер документа
        /// </summary>
        public int Number
        {
            get
            {
                return _cwDocument.GetNumber();
            }
            set
            {
                _cwDocument.SetNumber(value);
            }
        }

        /// <summary>
        /// Количество страниц
        /// </summary>
        public int PageCount => _rpPages.Count;

        /// <summary>
        /// Создание страницы по формату 
        /// </summary>
        /// <param name="format">Формат</param>
        /// <param name="punch">Ключ</param>
        /// <returns>Созданная страница или null</returns>
        public IRpPage? MakePage(string format, string punch)
        {
            // A null page from native code is returned as null and is not added to the list, so
            // indexes stay dense.
            IPage page = _cwDocument.MakePageCashed(format, punch);
            if (page == null)
            {
                return null;
            }

            var rpPage = new RpPage(page);
            _rpPages.Add(rpPage);
            return rpPage;
        }

        /// <summary>
        /// Создание страницы в пространстве модели
        /// </summary>
        /// <param name="punch">Ключ</param>
        /// <returns>Страница пространства модели или null</returns>
        public IRpPage? MakePageModalSpace(string punch)
        {
            // After the first success, later calls return the cached page and ignore the punch
            // argument. A failed attempt caches nothing, so the next call tries again.
            if (_rpPage == null)
            {
                IPage page = _cwDocument.MakePageMsCashed(punch);
                if (page == null)
                {
                    return null;
                }

                _rpPage = new RpPage(page);
            }

            return _rpPage;
        }

        /// <summary>
        /// Получает страницу по индексу
        /// </summary>
        /// <param name="index">Индекс</param>
        /// <returns>Страница (ИБО НИЧТО не может вернуть)</returns>
        public IRpPage GetPage(int index)
        {
            // The index is checked by List, so an index outside 0..PageCount-1 throws
            // ArgumentOutOfRangeException.
            return _rpPages[index];
        }

        /// <summary>
        /// Обновляет документ
        /// </summary>
        public ErrCode Update()
        {
            return _cwDocument.Update();
        }

        /// <summary>
        /// Сохраняет документ в файл
        /// </summary>
        /// <param name="fileName">Путь файла</param>
        public ErrCode Save(string fileName)
        {
            return _cwDocument.Save(fileName);
        }
    }
}
