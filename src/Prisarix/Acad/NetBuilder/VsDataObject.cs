
/*
 * Net data object whose text form is its title. Its description prefixes the title with the
 * owner's description, or the owner's title when the owner gives no description, joined by " > ".
 * For example, owner "A" and title "B" give "A > B".
 */
namespace Prisarix.Acad.NetBuilder;

public class VsDataObject : AcadData, INetObjectDescription
{
    public const int Version = 3;

    public VsDataObject(IAcadNet net) : base(net)
    {
    }

    public override string ToString()
    {
        return TitleName;
    }

    public string GetNetObjectDescription()
    {
        var parentDescription = MainOwner as INetObjectDescription;
        var mainDescription = parentDescription == null ? MainOwner.TitleName : parentDescription.GetNetObjectDescription();
        return mainDescription + " > " + TitleName;
    }
}
