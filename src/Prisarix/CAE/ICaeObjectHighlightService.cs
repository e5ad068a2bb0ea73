using System.Collections.Generic;
using Prisarix.Acad;

namespace Prisarix.CAE
{
    /// <summary>
    /// Интерфейс подсветки структуры объектов.
    /// </summary>
    public interface ICaeObjectHighlightService
    {
        /// <summary>
        /// Objects are sorted into roles (main, true, friend, simple, wrong) before
        /// HighlightStructure is called; Reset and ResetWithResponse clear the highlight.
        /// </summary>
        void AddFriendObject(GlobalId id);
        void AddTrueObject(GlobalId id);
        void HighlightStructure(ConnectHighlightInfo hlArg);
        void ResetWithResponse(string responseString);
        /// <summary>
        /// This overload also takes a message to go with the highlight.
        /// </summary>
        void HighlightStructure(ConnectHighlightInfo hlArg, string message);
        void Reset();
        void AddMainObject(GlobalId id);

        /// <summary>
        /// Добавляет информацию о "главных" объектах, которые относятся к выделяемой структуре.
        /// </summary>
        /// <param name="ids">Объекты, которые подсвечиваются.</param>
        void AddMainObjects(IReadOnlyList<GlobalId> ids);

        /// <summary>
        /// Добавляет информацию о "верных" объектах, которые относятся к выделяемой структуре.
        /// </summary>
        /// <param name="ids">Объекты, которые подсвечиваются.</param>
        void AddTrueObjects(IReadOnlyList<GlobalId> ids);
        
        /// <summary>
        /// Добавляет информацию о "двойственных" объектах, которые относятся к выделяемой структуре.
        /// </summary>
        /// <param name="ids">Объекты, которые подсвечиваются.</param>
        void AddFriendObjects(IReadOnlyList<GlobalId> ids);
        
        void AddSimpleObject(GlobalId id);
        void AddWrongObject(GlobalId id);
    }
}
