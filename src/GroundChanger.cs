/*
 * Raises GroundCol.colChange when this object wakes, so GroundCol reapplies its ground animation.
 */
using UnityEngine;

public class GroundChanger : MonoBehaviour
{
    private void Awake()
    {
        GroundCol.colChange = 1;
    }
}
