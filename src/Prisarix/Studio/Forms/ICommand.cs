/*
 * An executable command with Supported and Enabled flags, a settable tree-item Target, and Do.
 */
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Forms
{
    public interface ICommand
    {
        bool Supported { get; }
        bool Enabled { get; }
        IItem Target { get; set; }
        void Do();
    }
}
