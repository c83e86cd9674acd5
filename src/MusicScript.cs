using UnityEngine;

public class MusicScript : MonoBehaviour
{
    // 1 while an ad plays, 0 once it has finished, been skipped or failed.
    public static int adMusic = 0;
}
