// Stand-in for UnityEngine.Rigidbody (3D physics body): forces change velocity by ForceMode; the physics step moves the transform.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity, centerOfMass;
        public float mass = 1f, maxAngularVelocity = 7f;
        public bool isKinematic, useGravity = true;

        // Pending per-step acceleration and velocity change (linear, angular); inertia is taken as the mass.
        Vector3 acc, dv, angAcc, dw;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { Apply(force, Vector3.zero, mode); }

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { Apply(Vector3.zero, torque, mode); }

        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            Apply(force, Vector3.Cross(position - transform.TransformPoint(centerOfMass), force), mode);
        }

        void Apply(Vector3 f, Vector3 t, ForceMode mode)
        {
            if (mode == ForceMode.Force || mode == ForceMode.Impulse)
            {
                f /= mass;
                t /= mass;
            }
            if (mode == ForceMode.Force || mode == ForceMode.Acceleration)
            {
                acc += f;
                angAcc += t;
            }
            else
            {
                dv += f;
                dw += t;
            }
        }

        internal void Step(float dt)
        {
            if (!isKinematic)
            {
                // No drag or angular drag is applied here, whereas Unity's Rigidbody damps spin
                // with an angularDrag of 0.05 by default.
                velocity += (useGravity ? Physics.gravity : Vector3.zero) * dt + acc * dt + dv;
                angularVelocity += angAcc * dt + dw;
                if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
                transform.position += velocity * dt;
                float w = angularVelocity.magnitude;
                if (w > 0f) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
            }
            acc = dv = angAcc = dw = Vector3.zero;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity, mass = 1f, gravityScale = 1f;
        public bool isKinematic;

        // Pending acceleration and velocity change; angular in degrees, inertia taken as the mass.
        Vector2 acc, dv;
        float angAcc, dw;

        public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode = ForceMode2D.Force)
        {
            Vector2 r = position - (Vector2)transform.position;
            float torque = (r.x * force.y - r.y * force.x) * Mathf.Rad2Deg / mass;
            if (mode == ForceMode2D.Force)
            {
                acc += force / mass;
                angAcc += torque;
            }
            else
            {
                dv += force / mass;
                dw += torque;
            }
        }

        internal void Step(float dt)
        {
            if (!isKinematic)
            {
                velocity += Physics2D.gravity * gravityScale * dt + acc * dt + dv;
                // As with the 3D body, no angular drag is applied, though Unity's Rigidbody2D
                // defaults it to 0.05.
                angularVelocity += angAcc * dt + dw;
                transform.position += (Vector3)(velocity * dt);
                if (angularVelocity != 0f) transform.rotation = Quaternion.AngleAxis(angularVelocity * dt, Vector3.forward) * transform.rotation;
            }
            acc = dv = Vector2.zero;
            angAcc = dw = 0f;
        }
    }
}
