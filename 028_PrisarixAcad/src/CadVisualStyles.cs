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
    VS_REALISTIC = 2
}
