namespace Prisarix.ObjectLib.ESN.Equipment.Boards.PropertyVisible;

public partial class PropertyVisible
{
}
