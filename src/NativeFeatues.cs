using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Wraps a native Android plugin class behind one object that persists across scenes. The first
/// instance's Awake passes the current Unity activity to the plugin as its context. Later copies
/// destroy themselves, so inst always refers to the first instance. Each public method calls one
/// static Java method with fixed texts, and does nothing if the class was never loaded.
/// </summary>
public class NativeFeatues : MonoBehaviour
{
    private static AndroidJavaClass nativeJavaClass = null;


    public static NativeFeatues inst;

    void Awake()
    {
        if(inst == null){
            inst = this;
            DontDestroyOnLoad(gameObject);
            // Gets the Java class, reads the current activity from UnityPlayer and passes it to
            // SetContext before any other call.
            nativeJavaClass = new AndroidJavaClass("ozgurgorgulu.unitydeviceinfoplugin.Native");
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            nativeJavaClass.CallStatic("SetContext", activity);
        } else {
            Destroy(gameObject);
        }     
    }
     
    public void ShowShortToast(string mes) {
        if(nativeJavaClass!=null){
            // The boolean selects the toast length: false here for short, true in ShowLongToast
            // for long.
            nativeJavaClass.CallStatic("ShowToast", mes, false);
        }
    }
     
    public void ShowLongToast(string mes) {
        if(nativeJavaClass!=null){
            nativeJavaClass.CallStatic("ShowToast", mes, true);
        }
    }
 
    public void ShowAlertDialog(){
        if(nativeJavaClass!=null){
            // Title, message and button text are fixed. The final argument is passed to the plugin
            // unchanged.
            nativeJavaClass.CallStatic("ShowAlertDialog", "This is alert dialog title.", "Sample message", "Dismiss", true);
        }
    } 
     
    public void Share(){
        if(nativeJavaClass!=null){
            nativeJavaClass.CallStatic("Share", "This is shared text.", "Example share intent");
        }
    } 
     
    public void OpenCamera(){
        if(nativeJavaClass!=null){
            nativeJavaClass.CallStatic("OpenCamera");
        }
    }
     
    public void SendNotification(){
        if(nativeJavaClass!=null){
            nativeJavaClass.CallStatic("SendNotification", "Notification title", "Notification content");
        }
    }  
}
