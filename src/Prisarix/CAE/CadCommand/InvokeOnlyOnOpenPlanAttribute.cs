/*
 * Class marker; InvokeOnlyOnOpenPlanChecker lets marked commands run only while IsCurrentDoc
 * holds.
 */
using System;

namespace Prisarix.CAE.CadCommand;

[AttributeUsage(AttributeTargets.Class)]
public sealed class InvokeOnlyOnOpenPlanAttribute : Attribute
{
}
