namespace Prisarix.SCS;

/// <summary>
/// Holds the luminance class scale used in reports.
/// </summary>
public class EnvLumScale
{

    /// <summary>
    /// Шкала яркости по классам
    /// </summary>
    public static string LumScaleString { get; } = "0,2/0,3/0,5/1/2/3/4/5/6/7/10/15/20/30/50/75/100/150/200/300/400/500/600/750/1000/1250/1500/2000/2500/3000/3500/4000/4500/5000";
}
