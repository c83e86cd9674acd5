/*
 * Tints a sparkle dark green when bgID 2, the forest background, is selected.
 */
using UnityEngine;

public class SparkleColor : MonoBehaviour
{
    public SpriteRenderer sprite;

    private void Start()
    {
        if(Global.bgID == 2)
        {
            sprite.color = new Color(0.094f, 0.25f, 0.16f);
        }
    }
}
