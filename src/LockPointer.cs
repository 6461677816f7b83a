using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// This component has no behaviour of its own, so attaching it adds no logic.
/// </summary>
public class LockPointer : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
