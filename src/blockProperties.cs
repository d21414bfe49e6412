using UnityEngine;

/// <summary>
/// Only holds an item reference set in the Inspector; it has no behaviour.
/// </summary>
public class blockProperties : MonoBehaviour
{
    public GameObject item;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
