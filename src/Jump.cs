/*
 * Handles taps on the jump area by setting the cube's upward velocity and spin and by counting
 * jumps and double jumps. Jumping needs at least two upgrades and a time scale of 1.1 or 1.5, so
 * the 0.1 used after death blocks it. CubeCollider resets jumped when the cube lands.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Jump : MonoBehaviour
{
    /// <summary>
    /// Static so CubeCollider can reset it on landing; it counts the jumps made since the last
    /// ground contact.
    /// </summary>
    [SerializeField] public static int jumped = 0;
    [SerializeField] private int jumpHeight = 10;
    private int maxJumps = 1;
    private bool timing = false;
    public GameObject cube;
    void OnMouseDown()
    {
        if (CubeCollider.high_buff)
        {
            // High buff raises this jump to 12; the height is put back to 10 at the end of every
            // tap. One timer at a time, so an old one cannot end a later buff.
            jumpHeight = 12;
            if (!timing)
            {
                timing = true;
                StartCoroutine(Timer());
            }
        }

        if (Global.buynum >= 8)
        {
            // With eight upgrades, a second jump in the air is allowed. jumped == 2 then counts as
            // a double jump and softens the spin to -75.
            maxJumps = 2;
        }
        if (Global.buynum >= 2) {
            if (Time.timeScale == 1.1f || Time.timeScale == 1.5f)
            {
                if (jumped < maxJumps)
                {
                    jumped += 1;
                    if (Global.buynum >= 10)
                    {
                        cube.GetComponent<ConstantForce2D>().torque = -330f;
                    }
                    else
                    {
                        cube.GetComponent<ConstantForce2D>().torque = -300f;
                    }
                    cube.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, jumpHeight);
                    Global.jumps++;
                    if (jumped == 2)
                    {
                        Global.d_jumps++;
                        cube.GetComponent<ConstantForce2D>().torque = -75f;
                    }
                }
            }
        }
        jumpHeight = 10;
    }
    IEnumerator Timer()
    {
        yield return new WaitForSecondsRealtime(5);
        CubeCollider.high_buff = false;
        timing = false;
    }
}
