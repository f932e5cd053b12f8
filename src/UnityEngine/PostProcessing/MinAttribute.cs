/*
 * Defines an attribute that holds a single float lower bound for the field it marks, readable
 * through Unity's PropertyAttribute mechanism.
 */
namespace UnityEngine.PostProcessing
{
    /// <summary>
    ///     Min attribute for custom properties
    /// </summary>
    public sealed class MinAttribute : PropertyAttribute
    {
#pragma warning disable 0649
        /// <summary>
        ///     Minimum slider value of the property
        /// </summary>
        public readonly float min;
#pragma warning restore 0649

        /// <summary>
        ///     Initializes a new instance of the <see cref="MinAttribute" /> class.
        /// </summary>
        /// <param name="min">Minimum slider value of the property.</param>
        public MinAttribute(float min)
        {
            // The field is readonly, so the bound is fixed where the attribute is applied, as in
            // [Min(0f)].
            this.min = min;
        }
    }
}
