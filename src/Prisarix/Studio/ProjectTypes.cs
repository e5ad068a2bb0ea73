/*
 * Project type names as Russian display strings, one for each of the six ApplicationTypeEnum
 * products from Electrica to ASU.
 */
namespace Prisarix.Studio;

/// <summary>
/// Возможные типы проектов
/// </summary>
public static class ProjectTypes
{

	public const string Electrica = "Электрика";

	public const string SCS = "СКС";

	public const string OPS = "ОПС";

	public const string WaterSupply = "Водоснабжение";

	public const string Heating = "Отопление";

	public const string ASU = "АСУ";
}
