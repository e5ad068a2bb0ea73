/*
 * Wraps a Revit Material and passes color and transparency reads and writes straight to it. Color
 * is rebuilt from the material on each read. Setters change the document, so they need an open
 * Revit transaction.
 */
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
	#region Using Directives

	using Autodesk.Revit.DB;

	#endregion

	/// <summary>
	/// Представляет материал в узлах Revit
	/// </summary>
	public sealed class RevitMaterial : RevitElement, IRevitMaterial
	{
		#region Constructors

		public RevitMaterial(Material material)
			: base(material)
		{
			Guard.ThrowIf.Argument.IsNull(material, nameof(material));
			Material = material;
		}

		#endregion

		#region Properties

		internal Material Material { get; }

		#endregion

		#region IRevitMaterial Members

		public IRevitColor Color => new RevitColor(Material.Color);

		public int Transparency
		{
			get => Material.Transparency;
			set => Material.Transparency = value;
		}

		public void SetColor(byte red, byte green, byte blue)
		{
			// The whole color is replaced by a new one built from the three byte channels.
			Material.Color = new Color(red, green, blue);
		}

		#endregion
	}
}
