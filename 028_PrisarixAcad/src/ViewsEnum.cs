namespace Prisarix.Acad;

/// <summary>
/// Kind of view: 2D plan or section, or 3D.
/// </summary>
public enum ViewsEnum
{
    NOT_SET = 0,            // не определено
    VIEW_2D = 1,            // План или разрез
    VIEW_3D = 2,            // 3D вид

    // The callers' names for the same kinds: a plan and a face (section, elevation) are 2D views; a view of no
    // such kind is not set; the old paper data (written before the 3D views) are of a 2D sheet.
    PLAN_VIEW = VIEW_2D,
    FACE_VIEW = VIEW_2D,
    OTHER_VIEW = NOT_SET,
    PaperDataView = VIEW_2D,
    csPaper3DWnd = VIEW_3D  // the paper of the 3D window

};
