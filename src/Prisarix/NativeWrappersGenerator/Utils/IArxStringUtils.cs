using System.Reflection;

namespace Prisarix.NativeWrappersGenerator.Utils
{
    /// <summary>
    /// IArxStringUtils
    /// </summary>
    public interface IArxStringUtils
    {
        /// <summary>
        /// Gets the arx string instance method information.
        /// </summary>
        /// <value>
        /// The arx string instance method information.
        /// </value>
        MethodInfo GetArxStringInstanceMethodInfo { get; }
        /// <summary>
        /// Gets the arx string buffer method information.
        /// </summary>
        /// <value>
        /// The arx string buffer method information.
        /// </value>
        MethodInfo GetArxStringBufferMethodInfo { get; }
        /// <summary>
        /// Gets the delete arx string instance method information.
        /// </summary>
        /// <value>
        /// The delete arx string instance method information.
        /// </value>
        MethodInfo DeleteArxStringInstanceMethodInfo { get; }
        /// <summary>
        /// Gets the get arx string data instance method information.
        /// </summary>
        /// <value>
        /// The get arx string data instance method information.
        /// </value>
        MethodInfo GetArxStringDataInstanceMethodInfo { get; }
        /// <summary>
        /// Gets the delete arx string data instance method information.
        /// </summary>
        /// <value>
        /// The delete arx string data instance method information.
        /// </value>
        MethodInfo DeleteArxStringDataInstanceMethodInfo { get; }
    }
}
