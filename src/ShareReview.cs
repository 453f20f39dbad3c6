/*
 * Wires a UI button to share either a plain text message or a fresh screenshot through an Android
 * send intent, chosen by shareType in Start. The image path runs as a coroutine guarded by
 * isProcessing: it waits for the frame to end, captures the screen, waits again, then builds an
 * intent carrying the file URI, the message and a store link for Application.identifier, and shows
 * a chooser. ShareText builds a similar text-only intent and starts it directly, with no chooser.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.Events;
using System;
using System.Collections;
 
public class ShareReview : MonoBehaviour
{
    public enum ShareType { text, image, rate };
    public string subject;
    public string ShareMessage;
    private bool isProcessing;
    public bool openDialog;
    public string ScreenshotName = "screenshot.png";
    private string fname;
    public ShareType shareType;
    void Start()
    {
        // Only text and image add a click listener; any other shareType leaves the button unwired
        // here.
        if (shareType == ShareType.text) 
        {
            this.GetComponent<Button>().onClick.AddListener(delegate { ShareText();  });
		}
        else if (shareType == ShareType.image) 
        {
            this.GetComponent<Button>().onClick.AddListener(delegate { ShareImage(); });
        }
    }
    public void ShareImage()
    {
        // Ignores taps while a capture is running, since isProcessing stays true until the
        // coroutine ends.
        if (!isProcessing)
        {
            
            // Needs a main camera that has an AudioSource, or this throws before the coroutine
            // starts.
            Camera.main.GetComponent<AudioSource>().Play();
            StartCoroutine(ShareScreenshot());

        }
    }
    // Capture a screenshot, save the image, and open a share dialog
    public IEnumerator ShareScreenshot()
    {
        isProcessing = true;

        
        

        yield return new WaitForEndOfFrame();
        fname = ScreenshotName + ".png";
    

        

        // Take screenshot, and save to persistentDataPath directory
        var screenShotPath = Application.persistentDataPath + "/" + fname;
        yield return new WaitForSeconds(1.0f);

        // fname is a relative name; screenShotPath above assumes the capture lands under
        // persistentDataPath, so both must use the same name.
        ScreenCapture.CaptureScreenshot(fname);
        // The capture is written after this call returns, so this pause gives the file time to
        // exist before the intent points at it.
        yield return new WaitForSeconds(1.0f);

        // In the editor the screenshot is still taken, but no intent is sent.
        if (!Application.isEditor)
        {


        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject =
            new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>
            ("setAction", intentClass.GetStatic<string>("ACTION_SEND")); 

        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>
            ("parse", "file://" + screenShotPath);
        intentObject.Call<AndroidJavaObject>
            ("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);

       
        intentObject.Call<AndroidJavaObject>
            ("setType", "image/png");
        intentObject.Call<AndroidJavaObject>
            ("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), ShareMessage + " https://play.google.com/store/apps/details?id=" + Application.identifier + "&hl=en");  

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>
            ("createChooser", intentObject, "Share Via ... ");
        currentActivity.Call("startActivity", chooser);


        }


        isProcessing = false;
    }
    public void ShareText()
    {
        AudioManager.Tap();

        

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), ShareMessage + " https://play.google.com/store/apps/details?id=" + Application.identifier + "&hl=en");
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }
}
