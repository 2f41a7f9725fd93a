/*
 * Spins a Rigidbody around its Y axis through physics each fixed step, at 100 degrees per second
 * multiplied by speed.
 */
using UnityEngine;

public class Rotating1 : MonoBehaviour
{
  	[SerializeField] private Rigidbody rotatingPart;
    [SerializeField] public float speed;
	Vector3 m_EulerAngleVelocity;
    // Start is called before the first frame update
   void Start()
    {
		m_EulerAngleVelocity = new Vector3(0, 100, 0);
    }

    void FixedUpdate()
    {
		if (rotatingPart != null) {
            // Inside FixedUpdate, deltaTime is the fixed step. With speed 2 and a 0.02 s step, the
            // body turns 4 degrees per step, added on top of its current rotation.
            Quaternion deltaRotation = Quaternion.Euler(m_EulerAngleVelocity * speed * Time.deltaTime);
            rotatingPart.MoveRotation(rotatingPart.rotation * deltaRotation);
        }
         
    }
  
}
