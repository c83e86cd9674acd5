/*
 * Declares a MonoBehaviour whose only member is a static flag, GameIsPaused, initially false.
 */
using UnityEngine;

public class ShopOpen : MonoBehaviour
{
    public static bool GameIsPaused = false;
}
