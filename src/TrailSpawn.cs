/*
 * Emits trail pieces at this object's position every 0.1 real seconds while the high buff lasts.
 * CubeCollider sets spCount to 1 on each High pickup, so Update starts the stored coroutine once
 * per pickup and stops it once high_buff is false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class TrailSpawn : MonoBehaviour
{
    public GameObject trail;
    public static int spCount = 1;
    private IEnumerator spawn;
    
    // Start is called before the first frame update
    void Start()
    {
        spawn = SpawnTrail();
    }

    // Update is called once per frame
    void Update()
    {
        if (CubeCollider.high_buff && spCount == 1)
        {
            spCount = 0;
            StartCoroutine(spawn);
        }
        if(!CubeCollider.high_buff)
        {
            StopCoroutine(spawn);
        }
    }
    IEnumerator SpawnTrail()
    {
        while (true)
        {
            Instantiate(trail, transform.position, Quaternion.identity);
            yield return new WaitForSecondsRealtime(0.1f);
        }
    }

}
