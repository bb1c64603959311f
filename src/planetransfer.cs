using UnityEngine;

/// <summary>
/// Keeps the land that GamePlayHandler hands over under the jet as it flies.
/// </summary>
public class planetransfer : MonoBehaviour
{
    public GameObject plane;

    void Update()
    {
        plane.transform.position = new Vector3(transform.position.x, plane.transform.position.y, transform.position.z);
    }
}
