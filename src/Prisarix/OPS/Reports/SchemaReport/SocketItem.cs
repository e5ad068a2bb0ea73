/*
 * Tree node wrapping a slot socket: it shows the socket's title and image and keeps its link type
 * and the socket itself. When the socket has a parent, the tooltip holds the parent's title and
 * the socket's title on separate lines.
 */
using Prisarix.Acad;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.OPS.Reports.SchemaReport;

internal sealed class SocketItem : ItemCompositeSingleImage
{
	public SocketItem(IOpsSlotSocket slotSocket) : base(slotSocket.Image)
	{
		Guard.ThrowIf.Argument.IsNull(slotSocket, nameof(slotSocket));
		Text = slotSocket.TitleName;
		LinkType = slotSocket.LinkType;
		SlotSocket = slotSocket;
			
		// With no parent the Tooltip stays null; a parent titled Panel with socket X1 gives Panel,
		// a newline, then X1.
		if (slotSocket.ParentObject != null)
		{
			var parentObject = slotSocket.ParentObject; 
			if (!string.IsNullOrEmpty(parentObject?.TitleName))
			{
				Tooltip += parentObject.TitleName + "\n";
			}

			Tooltip += slotSocket.TitleName;
		}
	}

	public OpsLinkTypeEnum LinkType { get; }

	public IOpsSlotSocket SlotSocket { get; }      

	public string Tooltip { get; }
}
