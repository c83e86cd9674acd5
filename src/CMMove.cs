/*
 * Moves the object left at the shared cmSpeed per scaled second and destroys it once its local x
 * reaches -10.
 */
using UnityEngine;

public class CMMove : MonoBehaviour
{
    public static float cmSpeed = 5f;
    void Update()
    {
        if(gameObject.transform.localPosition.x <= -10)
        {
            Destroy(gameObject);
        } else
        {
            gameObject.transform.position -= new Vector3(cmSpeed * Time.deltaTime, 0f, 0f);
        }
    }
}
