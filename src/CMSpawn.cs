/*
 * After the first upgrade, spawns a CM object 2 units right of this object, but only while no
 * CM-tagged object exists and this object is at x ≤ -2.4.
 */
using UnityEngine;

public class CMSpawn : MonoBehaviour
{
    public GameObject cm;

    void Update()
    {
        if(Global.buynum >= 1 && GameObject.FindGameObjectsWithTag("CM").Length < 1)
        {
            if(transform.localPosition.x <= -2.4f)
            {
                Instantiate(cm, new Vector2(transform.localPosition.x + 2f, transform.localPosition.y), Quaternion.identity);
            }
        }
    }
}
