/*
 * Shares the player's best score as plain text through the Android share chooser, using a
 * coroutine started from a button handler. The isProcessing flag stops a second share from
 * starting until the coroutine ends, and the coroutine finishes only after OnApplicationFocus
 * reports focus again.
 */
using System.Collections;
using UnityEngine;

public class ShareScript : MonoBehaviour
{

    /// <summary>
    /// Set when the coroutine starts and cleared only when it finishes; while it is true, button
    /// presses are ignored.
    /// </summary>
    private bool isProcessing = false;    
    /// <summary>
    /// Written by OnApplicationFocus and read by the WaitUntil in ShareScreenshot.
    /// </summary>
    private bool isFocus = false;

    public void ShareButtonPress()
    {
        //returns if shareButton is clicked
        if (!isProcessing)
        {
            StartCoroutine(ShareScreenshot());
        }
    }

    private IEnumerator ShareScreenshot()
    {
        // Set before the first yield, so presses made during the waits do not start a second
        // coroutine.
        isProcessing = true;
        //end of frame
        yield return new WaitForEndOfFrame();

        //brief delay
        yield return new WaitForSecondsRealtime(0.3f);

        // The Java bridge calls are skipped in the editor, but the focus wait below still runs
        // there.
        if (!Application.isEditor)
        {
            //intent to allow sharing

            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            // PlayerPrefs.GetInt returns 0 when the currentBestScore key has never been saved, so
            // the message can show a score of 0.
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "My best score in Light Flight game is " + PlayerPrefs.GetInt("currentBestScore").ToString() + ". Can you beat it? https://play.google.com/store/apps/details?id=com.Seldavo.LightFlight");
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share your Best Score");
            currentActivity.Call("startActivity", chooser);

            //brief delay
            yield return new WaitForSecondsRealtime(1.0f);
        }
        // If focus is already true, this wait ends at its next check.
        yield return new WaitUntil(() => isFocus == true);
        isProcessing = false;
        Debug.Log("SHARED");
    }

    private void OnApplicationFocus(bool focus)
    {
        isFocus = focus;
    }
}
