/*
 * Controls a bat with a shot cooldown and keyboard movement. Each frame it advances a timer; once
 * the timer reaches limitTimer, pressing Space spawns four wave objects at four anchor objects
 * plus a scream effect, then restarts the cooldown. Independently, W/A/S/D or the arrow keys move
 * the bat at velocity units per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class BatBehaviour : MonoBehaviour
{
    public GameObject wavePrefab;
    public GameObject waveDownPrefab;
    public GameObject waveUpPrefab;
    public GameObject batScream;
    public float timer;
    public float limitTimer;
    public bool canShoot;
    public float velocity;
    public GameObject posLeft;
    public GameObject posRight;
    public GameObject posUp;
    public GameObject posDown;

    int life = 100;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Time accumulates from the last shot, so with limitTimer 1.5 the next Space press only
        // fires 1.5 seconds after timer was zeroed.
        timer += Time.deltaTime;
        if (timer < limitTimer)
        {
            canShoot = false;
        }
        else
        {
            canShoot = true;
        }

        if (timer >= limitTimer)
        {
            canShoot = true;
            // GetKeyDown is true only on the frame the key goes down, so holding Space fires once
            // per press, not every frame.
            if (Input.GetKeyDown(KeyCode.Space) && canShoot)
            {
                Instantiate(wavePrefab, posLeft.transform.position, posLeft.transform.rotation);
                Instantiate(wavePrefab, posRight.transform.position, posRight.transform.rotation);
                Instantiate(waveUpPrefab, posUp.transform.position, posUp.transform.rotation);
                Instantiate(waveDownPrefab, posDown.transform.position, posDown.transform.rotation);
                // The scream effect is placed at the lower anchor, not at the bat itself.
                Instantiate(batScream, posDown.transform.position, posDown.transform.rotation);
                canShoot = false;
                // Resetting to zero restarts the cooldown from this frame.
                timer = 0;
            }
        }

        // The four key checks are separate ifs, so two directions combine into diagonal movement
        // and opposite keys cancel out.
        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
        {
            transform.Translate(new Vector3(0, velocity * Time.deltaTime, 0));
        }
        if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
        {
            transform.Translate(new Vector3(0, -velocity * Time.deltaTime, 0));
        }
        if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
        {
            transform.Translate(new Vector3(velocity * Time.deltaTime, 0, 0));
        }
        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
        {
            transform.Translate(new Vector3(-velocity * Time.deltaTime, 0));
        }
    }
}
