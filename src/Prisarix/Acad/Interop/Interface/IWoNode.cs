using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Interop.Interface;

/// Дискретная точка. К точкам привязываются связи
/// \brief Дискретная точка
[NativeAPI]
public interface IWoNode
{
	/// <summary>
	/// Position is passed by reference to native code; the node is the anchor point that links
	/// attach to, so moving it affects every link returned by GetAllLinks.
	/// </summary>
	void SetPosition([Ref] Point3d pos);

	/// <summary>
	/// Returns a copy of the native position; changing the returned value does not move the node,
	/// call SetPosition for that.
	/// </summary>
	Point3d GetPosition();

	///<summary>
	///	Get all links connected to this instance
	///</summary>
	///<param name="links">	On return this value will refer to the memory from the other dll. Delete the memory from outside of the function if you don't need it anymore. </param>
	void GetAllLinks([MarshalAsPrisarixArray(NativeArrayType.Default, "CwCenterCore.dll", "CreateWoLinkArray", "DeleteWoLinkArray")] out Link[] links);

	///<summary>
	/// Add link (parent) to this instance
	///</summary>
	///<param name="link"> link to add </param>
	///<returns> true - link is successfully added </returns>
	bool AddLink([Ref] Link link);

	///<summary>
	///Sets marker to be used for searching in the node structure
	///</summary>
	void SetMarker(int marker);

	///<summary>
	/// Retrieves marker. This marker is used to search link in the node structure
	///</summary>
	int GetMarker();
}
