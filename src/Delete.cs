/*
 * On click, zeroes the save file and reloads the scene so that AfterSpawn loads the zeroed values.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Delete : MonoBehaviour
{
    private void OnMouseDown()
    {
        Global.global.Delete();
        SceneManager.LoadScene("SampleScene");
    }
}
