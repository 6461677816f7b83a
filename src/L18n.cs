using UnityEngine;
using UnityEngine.UI;

public class L18n : MonoBehaviour {

    public string key;
	// Use this for initialization
	void Start ()
	{
	    // The text is set once, in Start. An unknown key shows "parse error".
	    GetComponent<Text>().text = Localization.inst.GetString(key);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
