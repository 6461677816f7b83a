/*
 * Level-select tile that loads scene 2 for its bag number when unlocked, or opens the unlock popup
 * keyed by its GameObject name when locked. The lock lives in PlayerPrefs as an int under that
 * name, 0 meaning locked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using DG.Tweening;
using GlobalStats;


public class Selector : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public bool isLock;
	public int numberBag;
	public GameObject lockobject;
	Image img;

	void Start ()
    {
		img = GetComponent<Image>();
        Unlocker();
	}

	/// <summary>
	/// On first run this stores the inspector isLock (locked → 0). Later runs read it back, so
	/// ShowUnityAd writing 1 and calling this method unlocks the tile.
	/// </summary>
	public void Unlocker()
    {
		if (PlayerPrefs.HasKey(gameObject.name))
        {
			isLock = PlayerPrefs.GetInt(gameObject.name) == 0;
        }
        else
            PlayerPrefs.SetInt(gameObject.name, isLock ? 0 : 1);
		
		lockobject.SetActive(isLock);
	}
	
	void Update () {
		
	}	
	public void Loadgame(int chooseBag)
	{
        // Stored in a static before the scene load so the next scene can read the chosen bag.
        GlobalObserver.numeric_value = chooseBag;
        SceneManager.LoadScene(2);
        AdMobController.Instance.SceneLoading ();
	}

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        SoundController.Instance.Play("click");
		if(isLock)
        {

			popup.inst.Init(gameObject.name);
		}
		else
		Loadgame(numberBag);
    }


}
