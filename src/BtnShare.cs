/*
 * Shares a localized message, with a hashtag and link appended, together with the texture tex
 * under a generated image name.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnShare : MonoBehaviour {
    public Texture2D tex;
	// Use this for initialization
	void Start () {
	    GetComponent<Button>().onClick.AddListener(() =>
	    {
	        string strImage = "#valvavio https://link.example/app";
	        // The time in milliseconds with dots removed gives the name, e.g. 12.3456 s gives
	        // "img_12345".
	        string nmImage = "img_" + (Time.time*1000).ToString().Replace(".", string.Empty);
	        string textRes = Localization.inst.GetString("share") + " " + Localization.inst.GetString("appName") +
	                         strImage;
	        Share.Instance.OnShareTextWithImage(textRes, tex, nmImage);
	    });
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
