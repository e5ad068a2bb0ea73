/*
 * Tree items for the selection window: RecordItem shows a name with the given image and carries
 * the list of global ids taken from a MyKeyValuePair.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Studio.Tree;

namespace Prisarix.SCS.Selection
{
    /// <summary>
    /// Обертка элемента отображения для окна выбора.
    /// </summary>
    public sealed class RecordItem : ItemCompositeSingleImage
    {
        #region Fields
        public List<GlobalId> ObjList;
        #endregion Fields

        #region Construction

        /// <summary>
        /// The base receives a default enum and the image is set afterwards. ObjList refers to the
        /// same list object the pair holds.
        /// </summary>
        public RecordItem(MyKeyValuePair pair, System.Enum image) : base(default(System.Enum))
        {
            Text = pair.Name;
            Image = image;
            ObjList = pair.List;
        }
        #endregion Construction
    }

    public sealed class MyKeyValuePair
    {
        public string Name { get; set; }

        /// <summary>
        /// The list starts empty, so a new pair has a list even if none is assigned.
        /// </summary>
        public List<GlobalId> List { get; set; } = new List<GlobalId>();
    }
}
