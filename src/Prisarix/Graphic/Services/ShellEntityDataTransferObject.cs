/*
 * Serializable carrier for a shell entity. It captures mesh vertices, face indices and colour, and
 * ToShellEntity builds a new ShellEntity from them with a fresh Mesh.
 */
using System;
using System.Collections.Generic;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Utils.Point3d;

namespace Prisarix.Graphic.Services;

[Serializable]
public sealed class ShellEntityDataTransferObject
{
	public ShellEntityDataTransferObject( IShellEntity shellEntity )
	{
		Verticies = shellEntity.Mesh.Verticies;
		Faces     = shellEntity.Mesh.Faces;
		Color     = shellEntity.Color;
	}

	/// <summary>
	/// These properties are private, so the captured values are used only by ToShellEntity.
	/// </summary>
	IReadOnlyList<Point3d> Verticies { get; }
	IReadOnlyList<int>     Faces     { get; }
	EntityColor            Color     { get; }

	public IShellEntity ToShellEntity()
	{
		return new ShellEntity( new EntityGraphics.Mesh( Verticies, Faces ), Color );
	}
}
