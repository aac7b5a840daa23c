using UnityEngine;

/// <summary>
/// Removes a wave once it has lived longer than timeDeath seconds.
/// </summary>
public class WaveBehaviour : MonoBehaviour
{
    public float timeDeath;
    float timeAlive = 0f;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        timeAlive += Time.deltaTime;
        // Strictly greater, so a wave with timeDeath 0 survives its first frame only if deltaTime
        // is 0.
        if (timeAlive > timeDeath)
        Destroy(gameObject);
    }
}
