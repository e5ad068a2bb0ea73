namespace Prisarix.Acad.Ifaces.Contours
{
  /// <summary>
  /// Контур BIM объекта, который является сплошным телом (здание): лучи, встретившие его, к нему прикрепляются.
  /// </summary>
  public interface IBimSolidAreaContour : IBimAreaContour
  {
  }
}
