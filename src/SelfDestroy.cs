using UnityEngine;

/// <summary>
/// Removes its object three seconds after it appears.
/// </summary>
public class SelfDestroy : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Called every frame, each call scheduling another destroy; the first one still removes it
        // after about 3 seconds.
        Destroy(gameObject,3f);
    }
}
