using System;
using System.Collections.Generic;

namespace Prisarix.Studio.NoteCore
{
    /// <summary>
    /// Окно выбора одного из образцов выносок, подходящих объекту.
    /// </summary>
    public interface INoteSelectForm : IDisposable
    {
        /// <summary>
        /// Образцы, из которых выбирает пользователь.
        /// </summary>
        void AddNotes(List<INotePatternItem> notes);

        /// <summary>
        /// Выбранный образец; задаётся перед показом, чтобы окно открылось с ним.
        /// </summary>
        INotePatternItem SelectedPatternItem { get; set; }

        /// <summary>
        /// Показывает окно; true, если пользователь подтвердил выбор.
        /// </summary>
        bool ShowForm();
    }

    /// <summary>
    /// Создаёт окна выбора образца выноски.
    /// </summary>
    public interface INoteSelectFormFactory
    {
        INoteSelectForm CreateForm();
    }
}
