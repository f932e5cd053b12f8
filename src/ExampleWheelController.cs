/*
 * Spins a rigidbody wheel on its x axis while Up or Down is held, and each frame feeds its spin
 * rate to a shader value on an optional renderer.
 */
#pragma warning disable 0649
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
    public float acceleration;
    public Renderer motionVectorRenderer;

    private Rigidbody m_Rigidbody;

    static class Uniforms
    {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        m_Rigidbody.maxAngularVelocity = 100;
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(-1.0f * acceleration, 0f, 0f), ForceMode.Acceleration);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(1.0f * acceleration, 0f, 0f), ForceMode.Acceleration);
        }

        // The world-space x spin is divided by 100 and its sign flipped before the clamp below, so
        // a spin of -40 rad/s gives 0.4, which is sent as 0.25.
        var forward = -m_Rigidbody.angularVelocity.x / 100.0f;

        if (motionVectorRenderer)
        {
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(forward, -0.25f, 0.25f));
        }
    }
}
