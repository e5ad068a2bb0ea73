namespace Prisarix.CAE
{
    /// <summary>
    /// Общий признак участников мастер-слейв формирования: мастеров (<see cref="IPortMaster"/>)
    /// и подчинённых (<see cref="IPortSlave"/>). Узлы дерева подключений хранят объект под этим
    /// типом и выясняют его роль проверкой на конкретный интерфейс.
    /// </summary>
    public interface IPortMasterSlave
    {
    }
}
