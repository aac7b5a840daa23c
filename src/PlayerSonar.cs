using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Spawns a sonar at the player when Space is pressed and the cooldown is over.
/// </summary>
public class PlayerSonar : MonoBehaviour
{
    public GameObject _sonar;
    public float ShotRatio;
    public float _coolDown;
    public bool canShot;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

        // Stops counting just past _coolDown, so ShotRatio stays bounded while idle.
        if (ShotRatio <= _coolDown)
        {
            ShotRatio += Time.deltaTime;
            canShot = false;
        }
        if (ShotRatio >= _coolDown)
        {
            canShot = true;
        }
        // GetKeyDown fires once per press, so holding Space shoots only once.
        if (Input.GetKeyDown(KeyCode.Space) && canShot)
        {
            Instantiate(_sonar, transform.position, transform.rotation);
            canShot = false;
            // Zero restarts the cooldown of _coolDown seconds.
            ShotRatio = 0;
        }
        
    }
}
