/*
 * Drifts a particle left and up at random speeds set in Start. It is destroyed after moving 1 unit
 * left or rising 0.45 to 0.8 units, whichever comes first.
 */
using UnityEngine;

public class SparkleFly : MonoBehaviour
{
    float speedx = 0.6f;
    float speedy = 1f;
    float finishx = -1.4f;
    float finishy = -2.0f;
    void Start()
    {
        finishy = transform.localPosition.y + Random.Range(0.45f, 0.8f);
        finishx = transform.localPosition.x - 1f;
        speedy = Random.Range(0.5f, 1.6f);
        speedx = Random.Range(1.5f, 2.5f);
    }
    void Update()
    {
        transform.position -= new Vector3(speedx*Time.deltaTime, speedy * Time.deltaTime * -1, 0f);
        if (transform.position.x <= finishx || transform.position.y >= finishy)
        {
            Destroy(gameObject);
        }
    }
}
