/*
 * Transform record of six doubles, three coordinates and three angles, registered as UGO type 117.
 * The property grid shows them under the orientation category with labels X, Y, Z, Alpha, Beta and
 * Gamma.
 */
using Prisarix.Acad.Localization;
using Prisarix.Reflection;

using PropertyAttribute = Prisarix.Reflection.PropertyAttribute;

namespace Prisarix.Acad;

[UgoType(117, Text = CadToolwareLocalizationDictionary.МатрицаТрансформации, Version = 2)]
public sealed class AcadObjectTransform
{
	/// <summary>
	/// Holds the same value as the Version given in the UgoType attribute above.
	/// </summary>
	public const int Version = 2;

	[UgoProperty]
	[PropertyAttribute(Text = "X", Category = CadToolwareLocalizationDictionary.Ориентация)]
	public double X { get; set; }

	[UgoProperty]
	[PropertyAttribute(Text = "Y", Category = CadToolwareLocalizationDictionary.Ориентация)]
	public double Y { get; set; }

	[UgoProperty]
	[PropertyAttribute(Text = "Z", Category = CadToolwareLocalizationDictionary.Ориентация)]
	public double Z { get; set; }

	[UgoProperty]
	[PropertyAttribute(Text = "Alpha", Category = CadToolwareLocalizationDictionary.Ориентация)]
	public double AlphaAngle { get; set; }

	[UgoProperty]
	[PropertyAttribute(Text = "Beta", Category = CadToolwareLocalizationDictionary.Ориентация)]
	public double BetaAngle { get; set; }

	[UgoProperty]
	[PropertyAttribute(Text = "Gamma", Category = CadToolwareLocalizationDictionary.Ориентация)]
	public double GammaAngle { get; set; }
}
