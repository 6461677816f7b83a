/*
 * Swaps a button icon between its normal and selected sprites and records the flag; PowerCalls
 * supplies the sprites and drives SetSelect.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectedIconStatus : MonoBehaviour
{
    public Image thisIconImage;
    public bool isSelected;
    public Button thisButton;
    public Sprite staticSprite;
    public Sprite selectSprite;


    public void SetSelect(bool selectStatus)
    {
        thisIconImage.sprite = selectStatus ? selectSprite : staticSprite;
        isSelected = selectStatus;
    }
}
