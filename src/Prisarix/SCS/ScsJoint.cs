/*
 * Gives the SCS module its own cable joint type, with IsVisibleInUgoEditor off and all behaviour
 * taken from AcadJoint.
 */
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using System;

namespace Prisarix.SCS
{
    [Serializable]
    [UgoType(2025, Text = WireCommonLocalizationDictionary.CableJoint, Version =3, IsVisibleInUgoEditor = false)]
    public sealed class ScsJoint : AcadJoint    
    {
        public new const int Version = 3;


        public ScsJoint(IAcadNet net) : base(net)
        {
        }
    }
}
