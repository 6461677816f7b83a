/*
 * Main menu: keeps the screen awake, asks for webcam access, plays a short sprite-swap splash and
 * wires three buttons that share one lock flag; Escape quits.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuControll : MonoBehaviour 
{
	public Button _Do;
	public Button _More;
	public Button _PrivPolice;
	/// <summary>
	/// Set by the play button and never cleared here, so all later clicks on any button return
	/// early.
	/// </summary>
	bool isBlockButton;
	public Image bangImage;
	public Sprite twoSP;


	void Start ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.RequestUserAuthorization (UserAuthorization.WebCam);
		StartCoroutine (coroBangStart ());

		_Do.onClick.AddListener (delegate {
			if(isBlockButton) {
				return;
			}
			isBlockButton = true;
			SoundController.Instance.Play("click", false);

			// The scene loads only once the 0.2 s scale-up completes, so the zoom shows before the
			// menu is replaced.
			bangImage.transform.DOScale(1.2f,0.2f).OnComplete(delegate { 
				SceneManager.LoadScene (1); 
				AdMobController.Instance.SceneLoading();
			});
		});

		_More.onClick.AddListener (delegate {
			if(isBlockButton) {
				return;
			}
			SoundController.Instance.Play("click", false);
			Application.OpenURL("market://search?q=pub:ExampleStudio");
		});

		_PrivPolice.onClick.AddListener (delegate {
			if(isBlockButton) {
				return;
			}
			SoundController.Instance.Play("click", false);
			Application.OpenURL("https://privacy.example/policy");
		});
		
	}


	IEnumerator coroBangStart()
	{

		yield return new WaitForEndOfFrame();
		bangImage.gameObject.SetActive(true);
		yield return new WaitForSeconds (0.2f);
		// SetNativeSize then resizes the image to the swapped sprite's own pixel size.
		bangImage.sprite = twoSP;
		bangImage.SetNativeSize ();
		yield return new WaitForSeconds (0.2f);
	}

	
	void Update () 
	{
		if(Input.GetKeyUp(KeyCode.Escape)) 
		{
			Application.Quit();
		}
	}

}
