/*
 * Handles a click on a background option. It stores the option's ID as Global.bgID, raises the
 * one-shot change flags for the ground and background scripts, saves, and plays a video ad whose
 * result reloads the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class BackgroundChoose : MonoBehaviour
{
    [SerializeField] private int ID;

    void OnMouseUp()
    {
        Advertisement.Initialize("YOUR_GAME_ID");
        Global.bgID = ID;
        GroundCol.colChange = 1;
        BackgroundChanger.bgChange = 1;
        // Saving before the ad lets LoadShards restore the chosen id after the reload.
        Global.global.SaveShards();
        MusicScript.adMusic = 1;
        Advertisement.Show("video", new ShowOptions { resultCallback = HandleAdResult });
    }

    void HandleAdResult(ShowResult sr)
    {
        // Any result, a failed ad too, restores music and reloads so the chosen background shows.
        if (sr == ShowResult.Finished || sr == ShowResult.Skipped || sr == ShowResult.Failed)
        {
            MusicScript.adMusic = 0;
            SceneManager.LoadScene("SampleScene");
        }
    }
}
