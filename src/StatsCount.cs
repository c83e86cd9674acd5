using UnityEngine;

public class StatsCount : MonoBehaviour
{
    // Counts the CMs the cube passes.
    public static int cur = 0;
}
