// Stand-in for UnityEngine.Animator and AvatarIKGoal (animation): keeps the IK goals the game sets; nothing is animated.
namespace UnityEngine
{
    public enum AvatarIKGoal { LeftFoot = 0, RightFoot = 1, LeftHand = 2, RightHand = 3 }

    public class Animator : Behaviour
    {
        readonly Vector3[] ikPosition = new Vector3[4];
        readonly Quaternion[] ikRotation = { Quaternion.identity, Quaternion.identity, Quaternion.identity, Quaternion.identity };
        readonly float[] ikPositionWeight = new float[4], ikRotationWeight = new float[4];
        Vector3 lookAtPosition;
        float lookAtWeight;

        public Vector3 bodyPosition { get; set; }
        public Quaternion bodyRotation { get; set; } = Quaternion.identity;

        public void SetIKPosition(AvatarIKGoal goal, Vector3 p) { ikPosition[(int)goal] = p; }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion r) { ikRotation[(int)goal] = r; }
        public void SetIKPositionWeight(AvatarIKGoal goal, float w) { ikPositionWeight[(int)goal] = w; }
        public void SetIKRotationWeight(AvatarIKGoal goal, float w) { ikRotationWeight[(int)goal] = w; }
        public Vector3 GetIKPosition(AvatarIKGoal goal) { return ikPosition[(int)goal]; }
        public Quaternion GetIKRotation(AvatarIKGoal goal) { return ikRotation[(int)goal]; }
        public float GetIKPositionWeight(AvatarIKGoal goal) { return ikPositionWeight[(int)goal]; }
        public float GetIKRotationWeight(AvatarIKGoal goal) { return ikRotationWeight[(int)goal]; }
        /// <summary>
        /// The look-at weight and position are only stored here, with no getter and no effect,
        /// while Unity turns the head and body toward the look-at position during the IK pass.
        /// </summary>
        public void SetLookAtWeight(float weight) { lookAtWeight = weight; }
        public void SetLookAtPosition(Vector3 p) { lookAtPosition = p; }
    }
}
