using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Extensions;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.Quad_commands.Commands.TraceCommands;

namespace Prisarix.Heating.AddIn.Quad
{
    /// <summary>
    /// Класс команды изменения трасс отображения на схеме
    /// </summary>
    [TraceCommandsQuadGroup]
    internal sealed class Revert3DOrientationQuadCommand : IQuadMenuCommand
    {
        #region Class members

        private readonly IView3DService _view3DService;

        /// <summary>
        /// Конструктор класса Revert3DOrientationQuadCommand
        /// </summary>
        public Revert3DOrientationQuadCommand(IView3DService view3DService)
        {
            _view3DService = view3DService;
        }

        /// <summary>
        /// Поддерживает ли команда выполнение над объектом
        /// </summary>
        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            // Any selected object that is not a thread container turns the whole command off.
            if (objects.Count == 0 || objects.Any(o => !(o is IThreadContainer)))
            {
                return false;
            }

            // Only for containers with exactly two threads, and only while the 3D view is
            // RightFront.
            return objects.OfType<IThreadContainer>().All(t => t.Threads.Count == 2) && _view3DService.CurrentView == ViewsEnum.RightFront;
        }

        /// <summary>
        /// Выполняет команду над объектом
        /// </summary>
        public void Invoke(ReadOnlyCollection<IAcadObject> objects)
        {
            // Support is expected to be checked first; Invoke itself does not check thread count
            // or view.
            objects.OfType<IThreadContainer>().ForEach(t => t.Revert3DTrace());
        }

        /// <summary>
        /// Имя команды
        /// </summary>
        public string Name
        {
            get
            {
                // Fixed command identifier, not localized, unlike the label.
                return "CW_REVERT_3D_TRACE";
            }
        }

        /// <summary>
        /// Команда контекстного меню
        /// </summary>
        public string Label
        {
            get { return PipingCommonLocalizationDictionary.ИзменитьТрассыОтображениянаСхеме.GetLocalizedString(); }
        }

        /// <summary>
        /// Поддерживат ли выполнение с несколькими объектами
        /// </summary>
        public bool SupportMultipleObjects
        {
            get { return true; }
        }

        #endregion
    }
}
