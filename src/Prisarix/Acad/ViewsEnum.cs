namespace Prisarix.Acad;

/// <summary>
/// Kind of view: 2D plan or section, or 3D.
/// </summary>
public enum ViewsEnum
{
    NOT_SET = 0,            // не определено
    VIEW_2D = 1,            // План или разрез
    VIEW_3D = 2,            // 3D вид

    // The piping callers' names of 3D views: the axonometric view shown after a scheme is generated,
    // the 3D view a trace is turned back to, and the front-right orientation of a 3D view.
    Ortho_B = VIEW_3D,
    ShomView3D = VIEW_3D,
    RightFront = VIEW_3D,

    // The callers' names for the same kinds: a plan and a face (section, elevation) are 2D views; a view of no
    // such kind is not set; the old paper data (written before the 3D views) are of a 2D sheet.
    PLAN_VIEW = VIEW_2D,
    FACE_VIEW = VIEW_2D,
    OTHER_VIEW = NOT_SET,
    PaperDataView = VIEW_2D,
    csPaper3DWnd = VIEW_3D,  // the paper of the 3D window

    // The CAE callers' names: a paper with no stored view, the top (plan) view, and the two axonometric
    // views the 3D view toggles between (the first is the 3D view itself, the second its 3D-shaded twin).
    VIEW_NULL = NOT_SET,
    Top = VIEW_2D,
    VIEW_AXON = VIEW_3D,
    VIEW_AXON3D = 3

};
