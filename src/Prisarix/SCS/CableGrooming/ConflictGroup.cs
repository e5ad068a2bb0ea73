/*
 * Holds three packing groups under one name and conflict label. Each group is created on first
 * read, so callers never get null. IsNotEmpty reports whether any of the three has received
 * cables.
 */
namespace Prisarix.SCS.CableGrooming;

public class ConflictGroup
{
    private PackingGroup _multiPack;
    private PackingGroup _compactLayerPack;
    private PackingGroup _rareLayerPack;

    public string Name { get; set; }

    public PackingGroup MultiPack
    {
        get { return _multiPack ?? ( _multiPack = new PackingGroup() ); }
    }

    public PackingGroup CompactLayerPack
    {
        get { return _compactLayerPack ?? ( _compactLayerPack = new PackingGroup() ); }
    }

    public PackingGroup RareLayerPack
    {
        get { return _rareLayerPack ?? ( _rareLayerPack = new PackingGroup() ); }
    }

    /// <summary>
    ///     Показывает не пустые ли группы для укладки
    /// </summary>
    public bool IsNotEmpty
    {
        get
        {
            // Reading a pack through its property creates it if absent. An early true skips
            // creating the packs not yet checked.
            if ( RareLayerPack.IsNotEmpty ) return true;
            if ( CompactLayerPack.IsNotEmpty ) return true;
            if ( MultiPack.IsNotEmpty ) return true;

            return false;
        }
    }

    public string ConflictLabel { get; set; }
}
