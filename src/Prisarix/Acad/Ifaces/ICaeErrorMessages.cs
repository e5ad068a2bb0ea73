namespace Prisarix.Acad.Ifaces
{
    /// <summary>Сервис отправки сообений об ошибках</summary>
    public interface ICaeErrorMessages
    {
        /// <summary>Сообщение: не в пространстве модели. Нельзя создавать или перемещать объект</summary>
        void NotModalSpaceError();
    }
}
