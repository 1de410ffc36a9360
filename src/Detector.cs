using UnityEngine;

/// <summary>
/// Holds a target reference. Its trigger handler does nothing.
/// </summary>
public class Detector : MonoBehaviour
{
    public Transform target;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter(Collider hit)
    {
    }
}
