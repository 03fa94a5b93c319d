/*
 * Opens the Android share sheet with a fixed subject and text. ShareText builds an ACTION_SEND
 * intent of type text/plain through the Java bridge, adds the subject and body extras, and starts
 * it from the current Unity activity, so it needs an Android build to run.
 */
using UnityEngine;

public class Share : MonoBehaviour
{

    string subject = "Farming Simulator Tractor Farming Games";
    string body = "https://play.google.com/store/apps/details?id=com.example.tractor.farming.game  Enjoy Farming in the Valleys";

    public void ShareText()
    {
        AndroidJavaClass intentclass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentobject = new AndroidJavaObject("android.content.Intent");
        // The intent's setters return the intent itself, which is why each one is called with an
        // AndroidJavaObject return type.
        intentobject.Call<AndroidJavaObject>("setAction", intentclass.GetStatic<string>("ACTION_SEND"));
        intentobject.Call<AndroidJavaObject>("setType", "text/plain");
        intentobject.Call<AndroidJavaObject>("putExtra", intentclass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentobject.Call<AndroidJavaObject>("putExtra", intentclass.GetStatic<string>("EXTRA_TEXT"), body);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentobject);
    }
}
