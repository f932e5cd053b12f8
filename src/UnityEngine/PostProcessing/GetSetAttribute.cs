/*
 * Defines an attribute that records a property name, fixed at construction, beside a public dirty
 * flag that stays writable so code reading the attribute can mark a change.
 */
namespace UnityEngine.PostProcessing
{
    /// <summary>
    ///     GetSet attribute for custom properties
    /// </summary>
    public sealed class GetSetAttribute : PropertyAttribute
    {
#pragma warning disable 0649
        /// <summary>
        ///     Name of the field property
        /// </summary>
        public readonly string name;

        /// <summary>
        ///     Indicates if the attribute just changed
        /// </summary>
        public bool dirty;
#pragma warning restore 0649

        /// <summary>
        ///     Initializes a new instance of the <see cref="GetSetAttribute" /> class.
        /// </summary>
        /// <param name="name">Field property name</param>
        public GetSetAttribute(string name)
        {
            // The name is readonly after this assignment.
            this.name = name;
        }
    }
}
