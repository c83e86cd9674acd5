/*
 * Scrolls a background tile left and chains the next tile. Once its x reaches 3, it spawns one
 * copy 17.68 units to the right, and that copy does the same, giving an endless strip. Tiles past
 * x = -19 are destroyed.
 */
using UnityEngine;


public class BackgroundScript : MonoBehaviour
{
    public GameObject obj;
    /// <summary>
    /// Set to 0 after the first spawn, so each tile creates at most one successor.
    /// </summary>
    private int spawnCount = 1;
    [SerializeField] private float bgSpeed = 4f;

    void Update()
    {
        if (transform.localPosition.x <= 3f && spawnCount == 1 && Global.buynum < 10)
        {
            spawnCount = 0;
            Instantiate(obj, new Vector2(transform.localPosition.x + 17.68f, transform.localPosition.y), Quaternion.identity);
        } else if (transform.localPosition.x <= 3f && spawnCount == 1)
        {
            spawnCount = 0;
            Instantiate(obj, new Vector2(transform.localPosition.x + 17.68f - 0.023f, transform.localPosition.y), Quaternion.identity);
        }
        transform.position -= new Vector3(bgSpeed * Time.deltaTime, 0f, 0f);
        if(transform.localPosition.x <= -19)
        {
            Destroy(gameObject);
        }
    }
}
