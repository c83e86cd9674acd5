/*
 * Resolves the player cube's collisions. Pickups add shards or start buffs, CM objects add
 * distance, and landing resets the jump count and starts sparkles. A spike either uses up the
 * extra life or ends the run. The buff flags are static so that Jump and TrailSpawn can read them.
 * After a death, the scene reloads after 1.1 real seconds or as soon as the black overlay is
 * opaque.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CubeCollider : MonoBehaviour
{
    public GameObject cube;
    public GameObject sparkle;
    public GameObject white;
    public GameObject shield;
    public Image black;
    public Animator animator;
    public GameObject shardCount;
    public Camera mainCamera;
    public static bool high_buff;
    public static bool strength_buff;
    public static bool extra_life;
    public static bool dead = false;
    /// <summary>
    /// One enumerator is reused for every start and stop, so leaving the ground halts the same
    /// routine that landing started.
    /// </summary>
    IEnumerator sparkleRoutine;
    void Awake()
    {
        // Reset here because the static value survives the reload that follows a death.
        dead = false;
    }
    void Start()
    {
        sparkleRoutine = SpawnSparkle();
        if(Global.buynum >= 11)
        {
            // Granted only at scene start; once it is spent, it stays off until the next load.
            extra_life = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Ground")
        {
            StopCoroutine(sparkleRoutine);
        }
    }
    void OnTriggerEnter2D( Collider2D other)
    {
        if (other.gameObject.tag == "Shard")
        {
            Global.shards++;
            Destroy(other.gameObject);
            Global.global.SaveShards();
        }
        if (other.name == "x5Shard(Clone)")
        {
            Global.shards += 5;
            Destroy(other.gameObject);
            Global.global.SaveShards();
        }
        if (other.name == "Strength(Clone)")
        {
            strength_buff = true;
            StartCoroutine(Shield());
            shield.SetActive(true);
            Destroy(other.gameObject);
            // The body is heavier while shielded; Shield() restores mass 5 after 5 real seconds.
            cube.GetComponent<Rigidbody2D>().mass = 25f;
        }
        if (other.name == "High(Clone)")
        {
            high_buff = true;
            TrailSpawn.spCount = 1;
            Destroy(other.gameObject);
        }
        if (other.gameObject.tag == "CM")
        {
            Global.distance += 1;
            StatsCount.cur += 1;
            Destroy(other.gameObject);
            Global.global.SaveShards();
        }
        if (other.gameObject.tag == "Ground" && Global.buynum >= 1)
        {
            GetComponent<ConstantForce2D>().torque = 0f;
            Jump.jumped = 0;
            StartCoroutine(sparkleRoutine);
        }
        // A spike hit while shielded is ignored. Without a shield, a remaining extra life starts
        // the same 5-second shield a Strength pickup gives; otherwise the run ends.
        if(other.gameObject.tag == "Spike" && !strength_buff && extra_life)
        {
            extra_life = false;
            strength_buff = true;
            StartCoroutine(Shield());
            shield.SetActive(true);
            cube.GetComponent<Rigidbody2D>().mass = 25f;
        } 
        else if(other.gameObject.tag == "Spike" && !strength_buff && !extra_life)
        {
            dead = true;
            mainCamera.orthographicSize = 4f;
            Global.deaths += 1;
            Global.global.SaveShards();
            shardCount.SetActive(false);
            // A time scale of 0.1 blocks Jump, and it is also the state that Update checks before
            // reloading.
            Time.timeScale = 0.1f;
            animator.Play("FadeOut");
            StartCoroutine(Fading());
        }
    }
    void Update()
    {
        if(black.color.a == 1f && Time.timeScale == 0.1f)
        {
            SceneManager.LoadScene("SampleScene");
        }
    }
    IEnumerator SpawnSparkle()
    {
        while (true)
        {
            if (Random.Range(0, 2) == 1)
            {
                Instantiate(sparkle, new Vector2(cube.transform.localPosition.x - 0.4421f, cube.transform.localPosition.y - 0.4421f), Quaternion.identity);
                float s = Random.Range(0.015f, 0.035f);
                sparkle.transform.localScale = new Vector3(s, s, s);
            } else
            {
                Instantiate(white, new Vector2(cube.transform.localPosition.x - 0.4421f, cube.transform.localPosition.y - 0.4421f), Quaternion.identity);
                float r = Random.Range(0.015f, 0.035f);
                white.transform.localScale = new Vector3(r, r, r);
            }
            yield return new WaitForSeconds(0.1f);
        }
    }
    IEnumerator Shield()
    {
        // The wait uses real time, so the 5 seconds are not stretched or shortened by the 1.1 or
        // 1.5 time scale.
        yield return new WaitForSecondsRealtime(5);
        shield.SetActive(false);
        strength_buff = false;
        cube.GetComponent<Rigidbody2D>().mass = 5f;
    }
    IEnumerator Fading()
    {
        yield return new WaitForSecondsRealtime(1.1f);
        SceneManager.LoadScene("SampleScene");
    }
}
