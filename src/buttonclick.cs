using UnityEngine;

/// <summary>
/// This class has no behaviour, because Start and Update are both empty.
/// </summary>
public class buttonclick : MonoBehaviour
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
