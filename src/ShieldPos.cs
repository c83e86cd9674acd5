/*
 * Keeps the shield on the cube every frame. While fadeStart is 1, it hides the shield once the
 * sprite alpha reaches 0.
 */
using UnityEngine;

public class ShieldPos : MonoBehaviour
{
    public GameObject cube;
    public static int fadeStart = 1;
    // Update is called once per frame
    void Update()
    {
        gameObject.transform.position = cube.transform.position;
        if(fadeStart == 1)
        {
            if(GetComponent<SpriteRenderer>().color.a == 0)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
