/*
 * Plays the BlueGround animation once when the mountain background is active and colChange is
 * raised. In every other frame it sets the sprite colour instead.
 */
using UnityEngine;

public class GroundCol : MonoBehaviour
{
    public GameObject mount;
    public SpriteRenderer sprite;
    public Animator groundAnim;
    public static int colChange = 0;
    // Update is called once per frame
    void Update()
    {
        if(mount.activeSelf == true && colChange == 1)
        {
            colChange = 0;
            groundAnim.Play("BlueGround");
        } else
        {
            sprite.color = new Color(255f, 255f, 255f);
        }
    }
}
