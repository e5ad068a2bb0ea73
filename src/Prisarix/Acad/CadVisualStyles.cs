namespace Prisarix.Acad;

/// <summary>
/// Стили документа.
/// </summary>
public enum CadVisualStyles
{
    /// <summary>
    /// 2D рамка.
    /// </summary>
    VS_2DFRAME = 0,

    /// <summary>
    /// 3D рамка.
    /// </summary>
    VS_3DFRAME = 1,

    /// <summary>
    /// Реалистичный.
    /// </summary>
    VS_REALISTIC = 2,

    /// <summary>
    /// Концептуальный (заливка без текстур).
    /// </summary>
    Conceptual = 3,

    // The CAE callers' names for the same styles: the realistic style of the building model, the shaded
    // style of the axonometric view and the wireframe line drawing of every other view.
    VSSBRealistic = VS_REALISTIC,
    Others = VS_REALISTIC,
    LineDrawing = VS_2DFRAME
}
