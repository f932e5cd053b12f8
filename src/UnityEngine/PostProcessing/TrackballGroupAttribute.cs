namespace UnityEngine.PostProcessing
{
    /// <summary>
    ///     Trackball group attribute.
    /// </summary>
    public sealed class TrackballGroupAttribute : PropertyAttribute
    { }
}
