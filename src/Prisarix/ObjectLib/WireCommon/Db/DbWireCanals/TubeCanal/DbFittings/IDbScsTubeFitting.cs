/*
 * Gives tube fittings a settable FittingType and defines its values: ANGLE to OTHER (1 to 4) carry
 * captions, while the rest have none.
 */
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.CAE.Model.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbFittings
{
	/// <summary>
	/// Тип изделия
	/// </summary>
	public interface IDbScsTubeFitting
	{
		ScsTubeFittingTypeEnum FittingType{get;set;}
	}
	
	/// <summary>
	/// Angular is an alias of ANGLE, so both hold 1; Straight, UNDEFINED and WithConnectorCover are
	/// 6, 7 and 8; a default value of 0 names no member.
	/// </summary>
	[Enum(new object[]{ScsTubeFittingTypeEnum.ANGLE,WireCommonLocalizationDictionary.Угол,ScsTubeFittingTypeEnum.TRIPLE,WireCommonLocalizationDictionary.Т_переход,ScsTubeFittingTypeEnum.CROSS,WireCommonLocalizationDictionary.X_переход,ScsTubeFittingTypeEnum.OTHER,CaeModelLocalizationDictionary.Other})]
	  public enum ScsTubeFittingTypeEnum{ANGLE=1,TRIPLE=2,CROSS=3, OTHER=4,
		// Members the callers name beyond the ones above.
		Angular = ANGLE,
		Straight = 6,
		UNDEFINED = 7,
		WithConnectorCover = 8 };
}
