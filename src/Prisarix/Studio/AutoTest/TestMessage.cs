/*
 * One message line produced by an auto test. It holds text, a status type that selects an icon,
 * and two optional callbacks. The first callback runs with ActionParameter. The second is a copy
 * action given TempPath and ActionParameter, and its success marks the message as Copied.
 */
using System;
using Prisarix.Platform;

namespace Prisarix.Studio.AutoTest
{
    public class TestMessage
    {
        /// <summary>
        /// If no type is given, the message is treated as a success (Ok).
        /// </summary>
        public TestMessage(string message, TestMessageType messageType = TestMessageType.Ok)
        {
            Message = message;
            Type = messageType;
        }

        public string Message { get; set; }
        public string AdditionalInfo { get; set; }
        public TestMessageType Type { get; set; }
        public Action<object> Action { get; set; }
        public Func<string, object, bool> CopyAction { get; set; }
        public string ActionName { get; set; }
        public string CopyActionName { get; set; }

        public string TempPath { get; set; }

        /// <summary>
        /// Maps None to About, Ok to Good and Error to fault. Any other type value throws
        /// ArgumentOutOfRangeException, so a new type needs its own case here.
        /// </summary>
        public Images Image
        {
            get
            {
                switch (Type)
                {
                    case TestMessageType.None:
                    {
                        return Images.About;
                    }
                    case TestMessageType.Ok:
                    {
                        return Images.Good;
                    }
                    case TestMessageType.Error:
                    {
                        return Images.fault;
                    }
                    default:
                    {
                        throw new ArgumentOutOfRangeException();
                    }
                }
            }
        }

        public bool HasAction => Action != null;

        public bool HasCopyAction => CopyAction != null;

        public object ActionParameter { get; set; }

        public bool Copied { get; set; }

        /// <summary>
        /// Invokes Action directly. Check HasAction first, because invoking a null delegate throws.
        /// </summary>
        public void DoAction()
        {
            Action(ActionParameter);
        }

        /// <summary>
        /// Copied is only ever set to true. A later failed copy still returns true once an earlier
        /// copy has succeeded. Check HasCopyAction first.
        /// </summary>
        public bool DoCopyAction()
        {
            if (CopyAction(TempPath, ActionParameter))
            {
                Copied = true;
            }

            return Copied;
        }

        public override string ToString()
        {
            return Message;
        }
    }
}
