// Stand-ins for the two Unity standard-asset classes the scripts derive from or call.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public abstract class AbstractTargetFollower : MonoBehaviour { }
}

namespace UnityStandardAssets.Copy._2D
{
    public class PlatformerCharacter2D : MonoBehaviour
    {
        public float m_MaxSpeed = 10f;
        public float m_JumpSpeed = 5f;
        float verticalSpeed, groundY;
        bool grounded = true;

        void Awake() => groundY = transform.position.y;

        /// <summary>Moves by move times the top speed; a jump from the ground rises and falls back.</summary>
        public void Move(float move, bool jump)
        {
            if (jump && grounded) { verticalSpeed = m_JumpSpeed; grounded = false; }
            var p = transform.position + new Vector3(move * m_MaxSpeed * Time.deltaTime, verticalSpeed * Time.deltaTime, 0);
            verticalSpeed += Physics.gravity.y * Time.deltaTime;
            if (p.y <= groundY) { p.y = groundY; verticalSpeed = 0; grounded = true; }
            transform.position = p;
        }
    }
}
