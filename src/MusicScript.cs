using UnityEngine;

public class MusicScript : MonoBehaviour
{
    // 1 while an ad plays, 0 once it has finished or been skipped.
    public static int adMusic = 0;
}
