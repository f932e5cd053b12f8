/*
 * Asks its camera to render a depth texture, which shaders can then sample.
 */
#pragma warning disable 0649
using UnityEngine;

public class DepthTexture : MonoBehaviour
{
    private Camera cam;

    void Start()
    {
        cam = GetComponent<Camera>();
        cam.depthTextureMode = DepthTextureMode.Depth;
    }
}
