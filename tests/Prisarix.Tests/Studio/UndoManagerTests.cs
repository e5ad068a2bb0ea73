using Prisarix.Studio.Core;
using Prisarix.Studio.Solution;
using Xunit;

namespace Prisarix.Tests.Studio
{
    /// <summary>
    /// Undo and redo of a document's edits as the Studio keeps them (Prisarix.Studio.Solution): the Studio's undo manager hands each
    /// document its own context, and a committed group of commands is undone and redone as one step.
    /// </summary>
    public sealed class UndoManagerTests
    {
        [Fact]
        public void A_committed_group_is_undone_and_redone_as_one_step_and_a_new_edit_drops_the_redo_history()
        {
            var manager = new UndoManager(200);
            var document = new Counter();
            var context = manager.GetContext(document);
            Assert.Same(context, manager.GetContext(document));
            Assert.NotSame(context, manager.GetContext(new Counter()));

            context.Do(new Add(document, 1));
            context.Do(new Add(document, 2));
            context.Commit();
            context.Do(new Add(document, 10));
            context.Commit();
            Assert.Equal(13, document.Value);

            context.Undo();
            Assert.Equal(3, document.Value);
            context.Undo();
            Assert.Equal(0, document.Value);
            Assert.False(context.CanUndo);
            context.Redo();
            Assert.Equal(3, document.Value);
            context.Redo();
            Assert.Equal(13, document.Value);
            Assert.False(context.CanRedo);

            context.Undo();
            context.Do(new Add(document, 5));
            Assert.Equal(8, document.Value);
            Assert.False(context.CanRedo);
            context.Undo();
            Assert.Equal(3, document.Value);
        }

        private sealed class Counter
        {
            public int Value { get; set; }
        }

        // An edit of the counter; its undo command adds the opposite amount.
        private sealed class Add : IUndoCommand
        {
            private readonly Counter _counter;
            private readonly int _amount;

            public Add(Counter counter, int amount)
            {
                _counter = counter;
                _amount = amount;
            }

            public IUndoCommand UndoCommand => new Add(_counter, -_amount);
            public bool Supported => true;
            public bool IsVisible => true;
            public bool Enabled => true;
            public object Target { get; set; }
            public void Do() => _counter.Value += _amount;
        }
    }
}
