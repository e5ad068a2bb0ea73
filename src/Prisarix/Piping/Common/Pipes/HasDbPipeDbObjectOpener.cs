/*
 * Registers a database object opener that accepts any IHasDbPipe and labels it with the localized
 * pipe title. Every other object is rejected by CanShow and gets an empty string as its text. The
 * priority is fixed at 1, and construction passes the database proxy component to the default
 * opener.
 */
using Prisarix.CAE.Evos.Ui;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.PipingDB.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Pipes;

[Component]
public class HasDbPipeDbObjectOpener : DefaultDbObjectOpener
{
    public HasDbPipeDbObjectOpener(IDatabaseProxyComponent databaseProxyComponent) : base(databaseProxyComponent)
    {
    }

    public override int Priority { get; } = 1;

    public override bool CanShow(object o)
    {
        return o is IHasDbPipe;
    }

    public override string GetObjectText(object o)
    {
        if (o is IHasDbPipe)
        {
            return PipingDBLocalizationDictionary.PipeTitle.GetLocalizedString();
        }

        return string.Empty;
    }
}
