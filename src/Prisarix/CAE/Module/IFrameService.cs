/*
 * Creates and changes frames. Settings are chosen with a predicate over offered names, and
 * PutFrame places a frame block in a net at a corner, taking its texts from a given block.
 */
using Prisarix.Acad;
using Prisarix.Acad.Frame;
using Prisarix.Acad.Objects;
using Prisarix.Utils.Point3d;
using System;

namespace Prisarix.CAE.Module;

public interface IFrameService
{
	void CreateFrame();

	void ChangeFrame(AcadBlockObject blockObj);

	FrameSettings ChooseSettings(FrameSettings settings, Func<string, bool> offered);

	AcadBlockObject PutFrame(IAcadNet net, FrameSettings settings, Point3d corner, AcadBlockObject textsFrom);
}
