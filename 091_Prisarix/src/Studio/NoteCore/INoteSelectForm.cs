using System;
using System.Collections.Generic;

namespace Prisarix.Studio.NoteCore
{
    /// <summary>
    /// Окно выбора шаблона выноски из нескольких подходящих; после показа окно освобождают.
    /// </summary>
    public interface INoteSelectForm : IDisposable
    {
        /// <summary>
        /// Добавляет шаблоны, из которых выбирает пользователь.
        /// </summary>
        void AddNotes(List<INotePatternItem> notes);

        /// <summary>
        /// Выбранный шаблон: до показа тот, что выделен заранее; после показа выбранный пользователем.
        /// </summary>
        INotePatternItem SelectedPatternItem { get; set; }

        /// <summary>
        /// Показывает окно; true, когда пользователь подтвердил выбор.
        /// </summary>
        bool ShowForm();
    }

    /// <summary>
    /// Создаёт окна выбора шаблона выноски: каждый вызов даёт новое окно, которое освобождает вызвавший.
    /// </summary>
    public interface INoteSelectFormFactory
    {
        INoteSelectForm CreateForm();
    }
}
