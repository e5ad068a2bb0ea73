namespace Prisarix.Acad;

/// <summary>
/// Kind of view: 2D plan or section, or 3D.
/// </summary>
public enum ViewsEnum
{
    NOT_SET = 0,            // не определено
    VIEW_2D = 1,            // План или разрез
    VIEW_3D = 2             // 3D вид

};
