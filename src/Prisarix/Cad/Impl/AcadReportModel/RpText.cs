using Prisarix.Acad;
using Prisarix.Acad.Interop.Interface;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.Cad.Impl.AcadReportModel
{
    /// <summary>
    /// Класс, описывающий текст
    /// </summary>
    public sealed class RpText : IRpText
    {
        private readonly IText _text;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="text">Нативный текст</param>
        public RpText(IText text)
        {
            Guard.ThrowIf.Argument.IsNull(text, nameof(text));

            _text = text;
        }

        /// <summary>
        /// Идентификатор
        /// </summary>
        public string Id
        {
            get
            {
                _text.GetId(out string id);
                return id;
            }
        }

        /// <summary>
        /// Позиция
        /// </summary>
        public Point3d Position
        {
            get
            {
                var point = _text.GetPos();
                // The native text position is two-dimensional, so Z always reads as 0.
                return new Point3d(point.X, point.Y, 0);
            }
            set
            {
                // Z is dropped; only X and Y are sent.
                var point = new Prisarix.Acad.Interop.Dto.Point2Dto(value.X, value.Y);
                _text.SetPos(point);
            }
        }

        /// <summary>
        /// Добавляет кусок строки
        /// </summary>
        /// <param name="value">Вводимая строка</param>
        public void AddLine(string value)
        {
            // Each overload hands its value to the native AddLine of the same type, so number
            // formatting is done on the native side.
            _text.AddLine(value);
        }

        /// <summary>
        /// Добавляет кусок строки
        /// </summary>
        /// <param name="value">Вводимая строка</param>
        public void AddLine(double value)
        {
            _text.AddLine(value);
        }

        /// <summary>
        /// Добавляет кусок строки
        /// </summary>
        /// <param name="value">Вводимая строка</param>
        public void AddLine(int value)
        {
            _text.AddLine(value);
        }

        /// <summary>
        /// SetText and OriginalText go to different native calls; setting one here does not change
        /// the other on the managed side.
        /// </summary>
        public void SetText(string value)
        {
            _text.SetText(value);
        }

        /// <summary>
        /// Переменная для хранения текста
        /// </summary>
        public string OriginalText
        {
            get
            {
                _text.GetOriginalText(out string text);
                return text;
            }
            set
            {
                _text.SetOriginalText(value);
            }
        }

        /// <summary>
        /// Добавляет строку разделения
        /// </summary>
        public void AddSeparator()
        {
            _text.AddSeparator();
        }

        /// <summary>
        /// Очищает текст
        /// </summary>
        public void Clear()
        {
            _text.Clear();
        }

        /// <summary>
        /// Действительная ширина текста
        /// </summary>
        public double ActualWidth
        {
            // The width is read from native code on each access and is not cached, so it reflects
            // any changes made since the last read.
            get
            {
                return _text.GetWidth();
            }
        }

        /// <summary>
        /// Действительная высота текста в миллиметрах
        /// </summary>
        public double ActualHeight
        {
            get
            {
                // Like the width, the height is computed fresh by native code on every access.
                return _text.GetHeight();
            }
        }

        /// <summary>
        /// Установить высоту текста в миллиметрах 
        /// </summary>
        /// <param name="height">Высота текста</param>
        public void SetHeight(double height)
        {
            _text.SetHeight(height);
        }

        /// <summary>
        /// Установить стиль компонента
        /// </summary>
        /// <param name="styleName">Стиль компонента</param>
        public void SetStyle(string styleName)
        {
            _text.SetStyle(styleName);
        }

        /// <summary>
        /// Установить положение текста
        /// </summary>
        /// <param name="align">Выравнивание</param>
        public void SetAlign(RpAlign align)
        {
            _text.SetAlign(align);
        }

        /// <summary>
        /// Подчеркнуть текст
        /// </summary>
        /// <param name="isUnderline">Флаг подчеркивания</param>
        public void Underline(bool isUnderline)
        {
            _text.Underline(isUnderline);
        }

        /// <summary>
        /// Вычислить ширину строки
        /// </summary>
        /// <param name="textStr">Вычисляемая строка</param>
        /// <returns>Ширина строки</returns>
        public double GetStringWidth(string textStr)
        {
            // The width is measured natively for the given string; it does not need to be the
            // text's current content.
            return _text.GetStringWidth(textStr);
        }

        /// <summary>
        /// Вычислить ширину рамки
        /// </summary>
        /// <returns>Ширина рамки</returns>
        public double GetBorderWidth()
        {
            return _text.GetBorderWidth();
        }
    }
}
