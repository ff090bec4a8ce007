/*
 * Unit that pushes its 2D rigidbody with startForce once, in Start, and applies no force after
 * that.
 */
using UnityEngine;

namespace BRIRETO {
    public class Bullet : Unit
    {
        public  Vector2 startForce;

        void Start()
        {
            GetComponent<Rigidbody2D>().AddForce(startForce);
        }

        void Update()
        {
        }
    }

}
