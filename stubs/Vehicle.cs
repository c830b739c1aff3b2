// Stand-in for the vehicle physics asset package (EVP.VehicleController) and its nitro add-on
// (VehicleNitro, global namespace). Each physics step the controller drives the car's Rigidbody:
// throttle speeds it up along its heading up to the top speed, brake slows it, steering turns it while it
// moves, and the velocity follows the heading only gradually, so hard steering at speed slides.
using UnityEngine;

namespace EVP
{
    public class VehicleController : MonoBehaviour
    {
        public float throttleInput, brakeInput, steerInput;
        public float maxSpeedForward = 27f, maxSpeedReverse = 12f, maxDriveForce = 5000f, maxBrakeForce = 8000f;
        /// <summary>Degrees a second the car turns at full lock, and how fast (per second) its velocity follows its heading.</summary>
        const float turnRate = 70f, grip = 2f;

        /// <summary>Speed along the car's heading, m/s (negative in reverse).</summary>
        public float speed => GetComponent<Rigidbody>() == null ? 0f : Vector3.Dot(GetComponent<Rigidbody>().velocity, transform.forward);

        public void ResetVehicle()
        {
            Vector3 heading = transform.forward;
            heading.y = 0f;
            transform.rotation = Quaternion.LookRotation(heading);
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }

        void FixedUpdate()
        {
            Rigidbody rb = GetComponent<Rigidbody>();
            if (rb == null || rb.isKinematic) return;
            float dt = Time.deltaTime;
            Vector3 flat = new Vector3(rb.velocity.x, 0f, rb.velocity.z);
            float s = Vector3.Dot(flat, transform.forward) < 0f ? -flat.magnitude : flat.magnitude;
            float throttle = Mathf.Clamp(throttleInput, -1f, 1f), push = maxDriveForce / rb.mass * dt;
            if (throttle > 0f && s < maxSpeedForward) s = Mathf.Min(s + push * throttle, maxSpeedForward);
            if (throttle < 0f && s > -maxSpeedReverse) s = Mathf.Max(s + push * throttle, -maxSpeedReverse);
            if (throttle != 0f && System.Math.Abs(s) < 1e-3f) s = push * throttle; // under throttle it passes through standstill
            if (s > maxSpeedForward) s = Mathf.MoveTowards(s, maxSpeedForward, push);
            s = Mathf.MoveTowards(s, 0f, maxBrakeForce / rb.mass * Mathf.Clamp01(brakeInput) * dt);
            transform.Rotate(0f, Mathf.Clamp(steerInput, -1f, 1f) * turnRate * Mathf.Clamp(s / 5f, -1f, 1f) * dt, 0f);
            Vector3 heading = transform.forward;
            heading = new Vector3(heading.x, 0f, heading.z).normalized * (s < 0f ? -1f : 1f);
            Vector3 moving = flat.sqrMagnitude > 0.01f && Vector3.Dot(flat, heading) > 0f ? flat.normalized : heading;
            Vector3 dir = Vector3.Lerp(moving, heading, grip * dt).normalized;
            rb.velocity = dir * System.Math.Abs(s) + Vector3.up * rb.velocity.y;
        }
    }
}

/// <summary>While enabled, pushes the car forward by boost m/s each second, past its top speed.</summary>
public class VehicleNitro : MonoBehaviour
{
    const float boost = 10f;

    void FixedUpdate()
    {
        Rigidbody rb = GetComponent<Rigidbody>();
        if (rb != null) rb.velocity += transform.forward * boost * Time.deltaTime;
    }
}
