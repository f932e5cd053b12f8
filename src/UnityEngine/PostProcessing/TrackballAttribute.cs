/*
 * Defines an attribute that stores a method name as a string, fixed at construction; nothing here
 * calls that method, and the name is only kept for code that reads the attribute.
 */
namespace UnityEngine.PostProcessing
{
    /// <summary>
    ///     Trackball attribute for custom properties
    /// </summary>
    public sealed class TrackballAttribute : PropertyAttribute
    {
#pragma warning disable 0649
        /// <summary>
        ///     Method to call
        /// </summary>
        public readonly string method;
#pragma warning restore 0649

        /// <summary>
        ///     Initializes a new instance of the <see cref="TrackballAttribute" /> class.
        /// </summary>
        /// <param name="method">Method to call.</param>
        public TrackballAttribute(string method)
        {
            this.method = method;
        }
    }
}
