using System.Collections.Generic;
using Prisarix.Reflection;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.SCS.Module
{
    /// <summary>
    /// Кнопка для PropertyGrid для выбора типа коммутации (Переключение DbId SCS Промежуточного распределительного блока) пользователем.
    /// <remarks>Должен вызывать сервис IScsReplaceService</remarks>
    /// </summary>
    public sealed class ScsCrossDbIdChangerButtonHandler : PropPageButtonHandler
    {
        /// <summary>
        /// Сервис работы с SCS, используется для непосредственной работы с ScsBaseCross
        /// </summary>
        private readonly IScsReplaceService _scsReplaceService;

        /// <summary>
        /// Определяет новый экземпляр класса ScsCrossDbIdChangerButtonHandler с указанной реализацией IScsReplaceService.
        /// </summary>
        /// <param name="replaceService">Сервис работы с SCS, <see cref="IScsReplaceService"/>.</param>
        /// <exception cref="System.ArgumentNullException"> <paramref name="replaceService"/> — <see langword="null"/>.</exception>
        public ScsCrossDbIdChangerButtonHandler(IScsReplaceService replaceService)
        {
            Guard.ThrowIf.Argument.IsNull(replaceService, nameof(replaceService));
            _scsReplaceService = replaceService;
        }

        /// <summary>
        /// Выполнение команда
        /// </summary>
        public override void Do()
        {
            // Takes every object being edited in the property grid, so one click updates a whole
            // multi-selection.
            List<object> currDevList = ObjectTypeDescriptor.GetEditedObjects(ObjDesc);
            // The new type comes from the first object that exposes a DbId and is applied to all
            // selected crosses.
            _scsReplaceService.UpdateCross(currDevList);
        }
    }
}
