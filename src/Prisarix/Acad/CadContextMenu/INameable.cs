namespace Prisarix.Acad.CadContextMenu
{
    /// <summary>Объекты, которые имеют наименования</summary>
    public interface INameable
    {
        /// <summary>Наименование объекта</summary>
        string Name { get; }
    }
}
