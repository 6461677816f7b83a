/*
 * Returns to another scene when its button is clicked or when Escape is released: all sounds are
 * stopped, a click is played, the scene at build index Index is loaded and the ad controller is
 * notified.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BackHandler : MonoBehaviour {
    public int Index;
    // Use this for initialization
    void Start () {
        GetComponent<Button>().onClick.AddListener(() => Back());
    }

    private void Back()
    {
        // Existing sounds are stopped before the click is played, so the click itself is not cut
        // off.
        SoundController.Instance.StopAllSrc();
        SoundController.Instance.Play("click2",false);
        SceneManager.LoadScene(Index);
        AdMobController.Instance.SceneLoading();
    }
	// Update is called once per frame
	void Update () {
	    if (Input.GetKeyUp(KeyCode.Escape))
	    {
	        Back();
	    }
	}
}
