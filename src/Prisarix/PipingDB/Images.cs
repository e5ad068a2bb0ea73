namespace Prisarix.PipingDB;

/// <summary>
/// Icon keys of the piping catalogue (fittings, joints and their insertion points); the names are
/// the image names, so they are kept as the callers spell them.
/// </summary>
public enum Images
{
	Angle,
	BiplanarCross,
	DnComponent,
	FittingCategory,
	PipeReducer2,
	SpecIco,
	fitDnDnDn,
	АвтоориентацияОсевойЛинии,
	Отвод,
	СоединениеТубЗадано,
	СоединениеТубНеВыполнено,
	СоединениеТубНеЗадано,
	ТочкиВставки
}
