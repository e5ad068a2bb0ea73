/*
 * Declares the note-item contracts. A base exposes a schema table, and two variants extend it. One
 * is for a single string, with a mask and digit and rounding settings. The other is for a list of
 * sub-objects, with its own schema table, element type, masks and a straightening flag.
 */
using Prisarix.Common.Extensions;
using Prisarix.Kit.Doc_Core;
using Prisarix.Kit.Doc_Core.Doc_Settings;
using Prisarix.Kit.Doc_Core.IFaces;
using Prisarix.Kit.ItemComposite;
using Prisarix.Kit.Localization;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System;
using System.Windows.Forms;
using Prisarix.Studio.DocCore;

namespace Prisarix.Kit.Doc_Core.NoreCore
{
    public interface INoteItem
    {
        DocSchemaTable SchemaTable { get; }
    }

    public interface INoteStringItem:INoteItem
    {
        string Mask { get; set; }
        bool HasChildren { get; }
        bool IsDigit { get; }
        /// <summary>
        /// The string variant lets callers set Mask and CeilRound, while the list variant below
        /// exposes only getters.
        /// </summary>
        bool CeilRound { get; set; }
    }

    public interface INoteStringListItem:INoteItem
    {
        string ObjectList { get; }
        /// <summary>
        /// A second schema table for the sub-objects, kept apart from the SchemaTable inherited
        /// from INoteItem.
        /// </summary>
        DocSchemaTable SubObjectsSchemaTable { get; }
        string Mask { get; }
        string GroupMask { get; }
        Type SubObjectType { get; }
        bool AllowStraightening { get; }
    }
}
