/*
 * Sends text, an image or an audio file to other Android apps by building ACTION_SEND intents
 * through Unity's AndroidJavaClass/AndroidJavaObject bridge. Each public On* method only logs in
 * the editor; otherwise it starts a coroutine that waits for the end of the frame and then builds
 * the intent. Image sharing first writes the texture as a PNG under persistentDataPath and wraps
 * the intent in a chooser titled "Share". Text and audio start their intent directly. Instance is
 * set in Awake, so the last Share to awake is the one reached through it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Share : MonoBehaviour
{
	public static Share Instance;
	
	void Awake(){
		Instance = this;
	}
	
	IEnumerator ShareAndroidText(string text){
		// Defers all Java calls to the end of the current frame.
		yield return new WaitForEndOfFrame ();
		AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
		// Intent setters return the intent itself, which is why the calls are typed
		// AndroidJavaObject even though the result is discarded.
		intentObject.Call<AndroidJavaObject> ("setAction",intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject> ("setType","text/plain");
		intentObject.Call<AndroidJavaObject> ("putExtra",intentClass.GetStatic<string>("EXTRA_TEXT"),text);
		
		
		AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
		currentActivity.Call ("startActivity",intentObject);
	}
	
	IEnumerator SaveAndShare(string text, Texture2D texture, string filename){
		yield return new WaitForEndOfFrame ();
		// EncodeToPNG needs a readable texture. The file name is filename plus ".png", so sharing
		// "shot" twice overwrites persistentDataPath/shot.png.
		byte[] bytes = texture.EncodeToPNG ();
		string path = Application.persistentDataPath +"/"+ filename + ".png";
		File.WriteAllBytes (path,bytes);
		
		AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
		intentObject.Call<AndroidJavaObject> ("setAction",intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject> ("setType","image/*");
		intentObject.Call<AndroidJavaObject> ("putExtra",intentClass.GetStatic<string>("EXTRA_TEXT"),text);
		
		AndroidJavaClass uriClass =  new AndroidJavaClass ("android.net.Uri");
		AndroidJavaObject fileObject = new AndroidJavaObject ("java.io.File",path);
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject> ("fromFile",fileObject);
		
		// The stream extra is attached only when the file exists; otherwise the intent carries the
		// text alone.
		bool fileExist = fileObject.Call<bool> ("exists");
		Debug.Log ("File exist : "+fileExist);
		if (fileExist) {
			intentObject.Call<AndroidJavaObject>	("putExtra",intentClass.GetStatic<string>("EXTRA_STREAM"),uriObject);
		}
		
		
		AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
		
		// createChooser wraps the intent so the system shows its app picker with the title "Share"
		// instead of launching a default target.
		AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject> ("createChooser",intentObject,"Share");
		currentActivity.Call ("startActivity",jChooser);
		
	}
	
	IEnumerator ShareTextAudio(string text, string path){
		yield return new WaitForEndOfFrame ();
		
		AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
		intentObject.Call<AndroidJavaObject> ("setAction",intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject> ("setType","audio/*");
		intentObject.Call<AndroidJavaObject> ("putExtra",intentClass.GetStatic<string>("EXTRA_TEXT"),text);
		
		AndroidJavaClass uriClass =  new AndroidJavaClass ("android.net.Uri");
		AndroidJavaObject fileObject = new AndroidJavaObject ("java.io.File",path);
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject> ("fromFile",fileObject);
		
		// Same existence check as the image path, applied to a caller-supplied path that this
		// method does not create.
		bool fileExist = fileObject.Call<bool> ("exists");
		Debug.Log ("File exist : "+fileExist);
		if (fileExist) {
			intentObject.Call<AndroidJavaObject>	("putExtra",intentClass.GetStatic<string>("EXTRA_STREAM"),uriObject);
		}
		
		AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
		
		// Unlike the image path, the audio intent is started without a chooser.
		currentActivity.Call ("startActivity",intentObject);
		
	}
	
	public void OnShareSimpleText(string text){
		// The Android intent path runs only outside the editor.
		if (Application.isEditor)
			Debug.Log ("Share with image");
		else
			StartCoroutine (ShareAndroidText (text));
	}
	
	public void OnShareTextWithImage(string text, Texture2D texture, string filename){
		if (Application.isEditor)
			Debug.Log ("Share with image");
		else
			StartCoroutine (SaveAndShare (text, texture, filename));
	}
	
	public void OnShareTextWithAudio(string text, string path){
		if (Application.isEditor)
			Debug.Log ("Share with audio");
		else
			StartCoroutine (ShareTextAudio (text, path));
	}
}
