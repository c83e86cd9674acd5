/*
 * Scrolls a trail piece left at 5 units per scaled second and destroys it once its sprite alpha is
 * 0.
 */
using UnityEngine;

public class TrailScript : MonoBehaviour
{
    void Update()
    {
        gameObject.transform.position -= new Vector3(5f * Time.deltaTime, 0f, 0f);
        if(gameObject.GetComponent<SpriteRenderer>().color.a == 0)
        {
            Destroy(gameObject);
        }
    }
}
