/*
 * Gives disposable access to one object through its wrapper, its data and each per-kind interface;
 * it carries the same set of per-kind members that IWsWoWrapper has.
 */
using Prisarix.Acad.CadWoIfaces;
using Prisarix.Cad.DataContainers;
using System;

namespace Prisarix.Acad.Cad.CadObjects;

public interface IObjectData: IDisposable
{
    IWsWoWrapper Wrapper { get; }

    IDsData DsData { get; }
    IWoCadElement WoElement { get; }
    IWoCadConnector WoConnector { get; }
    IWoCadDrawContext WoCadDraw { get; }
    IWoCadContour WoContour { get; }
    IWoCadTextNote WoTextNote { get; }
    IWoCadConnection WoLinks { get; }
    IWoCadComplex WoComplex { get; }
    IWoCadTextElement WoTextElement { get; }
    IWoCadBlockElement WoBlockElement { get; }
    IWoCadDotField WoDotField { get; }
}
