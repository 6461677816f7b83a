using System.Collections.Generic;
using Calls;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the game scene's microwave prefabs and panel entries, and builds the popup's buttons from
/// them. Only one panel is built at a time.
/// </summary>
public class ObjectsSaver : MonoBehaviour
{
    public static ObjectsSaver Instance;

    // Indexed by GlobalObserver.numeric_value.
    public List<GameObject> microwaves;
    public List<PowerCalls> PowerCallses;
    public List<ItemsCalls> ItemsCallses;
    public GameObject powerButton;
    public GameObject itemButton;

    List<GameObject> generated = new List<GameObject>();

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Clears the earlier panel first, since popupHandler swaps panels without clearing.
    /// </summary>
    public void GenerateCalls(CallsType type, RectTransform parent)
    {
        Clear();
        if (type == CallsType.powers)
        {
            foreach (PowerCalls call in PowerCallses)
                call.Initialize(Generate(powerButton, parent));
        }
        else
        {
            foreach (ItemsCalls call in ItemsCallses)
                call.Initialize(Generate(itemButton, parent));
        }
    }

    Button Generate(GameObject prefab, RectTransform parent)
    {
        GameObject button = Instantiate(prefab, parent);
        generated.Add(button);
        return button.GetComponent<Button>();
    }

    public void Clear()
    {
        foreach (GameObject button in generated)
            Destroy(button);
        generated.Clear();
    }
}
