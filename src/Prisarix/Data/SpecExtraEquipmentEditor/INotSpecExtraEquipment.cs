namespace Prisarix.Data.SpecExtraEquipmentEditor
{
    /// <summary>
    /// Marks a database table whose records are not offered as extra equipment of a
    /// specification (reference tables, settings, materials and the like): the extra-equipment
    /// editor leaves the tables whose record type implements it out of its choice.
    /// </summary>
    public interface INotSpecExtraEquipment
    {
    }
}
