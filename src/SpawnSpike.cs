/*
 * Declares a MonoBehaviour whose only member is a static counter, spawnc, initially 1.
 */
using UnityEngine;

public class SpawnSpike : MonoBehaviour
{
    public static int spawnc = 1;
}
