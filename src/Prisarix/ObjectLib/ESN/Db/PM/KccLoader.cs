/*
 * Lazily created single instance that routes raw file text to one of two format loaders chosen by
 * KccTypeEnum.
 */
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ESN.Db.PM;

public sealed class KccLoader
{
    private static KccLoader _curveLoader;

    private readonly IKccLoader _iesLoader = new IesLoader();

    private readonly IKccLoader _ldtLoader = new LdtLoader();

    private KccLoader()
    {
    }

    public static KccLoader CurveLoader
    {
        get { return _curveLoader ?? (_curveLoader = new KccLoader()); }
    }

    public IKccResult Parse(string content, KccTypeEnum kccType)
    {
        // Every value other than Ies, including any unexpected enum value, goes to the LDT loader.
        return kccType switch
        {
            KccTypeEnum.Ies => _iesLoader.Parse(content),
            _ => _ldtLoader.Parse(content),
        };
    }
}
