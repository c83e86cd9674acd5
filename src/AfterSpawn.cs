/*
 * Resets the shared static flags when the scene loads and reloads saved progress. It then turns on
 * features as the upgrade count Global.buynum rises. Start picks the game speed, and Update
 * re-checks the upgrade thresholds every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AfterSpawn : MonoBehaviour
{
    public GameObject music;
    public GameObject black;
    public GameObject bgButton;
    public Sprite newCube;
    public GameObject stats;

    private void Awake()
    {
        SpawnSpike.spawnc = 1;
        ShopOpen.GameIsPaused = false;
        BackgroundChanger.bgChange = 1;
        // This runs in Awake, so the loaded Global.buynum is already set when Start and Update
        // test their thresholds.
        Global.global.LoadShards();
        CubeCollider.high_buff = false;
        CubeCollider.strength_buff = false;
        music.SetActive(true);
    }
    private void Update()
    {
        if(Global.buynum >= 3)
        {
            stats.SetActive(true);
        }
         if (Global.buynum >= 4)
        {
            GetComponent<SpriteRenderer>().sprite = newCube;
        }
        if (Global.buynum >= 7)
        {
            bgButton.SetActive(true);
        }
    }
    void Start()
    {
        black.SetActive(true);
        if (Global.buynum >= 10)
        {
            // Jump only acts while the time scale is exactly 1.1 or 1.5, so these two values also
            // allow jumping.
            Time.timeScale = 1.5f;
        }
        else
        {
            Time.timeScale = 1.1f;
        }
        if (Global.buynum > 0)
        {
            transform.position = new Vector3(-2.2f, -1.8f, 0f);
        }
    }
}
