/*
 * Drives a spawned enemy toward the player and handles its removal and layer changes on contact.
 * Start faces the enemy at the player's transform, picks one of five movement modes and plays a
 * random clip. Update moves it forward along its local x axis every frame; modes 0 and 1 keep
 * turning toward the player and expire after lifeLimit seconds, while modes 2 to 4 fly straight at
 * a fixed multiple of the base speed. Trigger callbacks react to Limit, Player, Wave and Sonar
 * colliders, using Manager.Instance for the special meter.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
    public float _velocity;
    public Transform _target;
    public int _rangeMode;
    public float velRate;
    public SpriteRenderer sprite;
    public TypeSpawn type;
    public Manager ger;

    public float lifeTime;
    public float lifeLimit;

    public int randomAudio;
    public AudioClip[] clips;
    public AudioSource source;
    public int maxRangeClips;

    private void Awake()
    {
    }
    // Start is called before the first frame update
    void Start()
    {
        // Both singletons are set in Awake of their own objects, which runs before this Start for
        // objects already in the scene.
        ger = Manager.Instance;
        _target = PlayerInstance.InstanceTransform;

        // The integer overload excludes the upper bound, so this yields 0 to 4, one per branch in
        // Update.
        _rangeMode = Random.Range(0, 5);

        Vector3 vectorToTarget = _target.transform.position - transform.position;
        // Atan2 gives the angle of the vector to the player; rotating about the z axis by it
        // points the local x axis at the player.
        float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        Quaternion q = Quaternion.AngleAxis(angle, Vector3.forward);
        transform.rotation = q;

        // The inspector speed is kept in velRate so Update can derive _velocity from it every
        // frame without compounding, e.g. a base of 2 gives 8 units per second in mode 3.
        velRate = _velocity;

        // maxRangeClips must not exceed clips.Length, or the indexing below throws.
        randomAudio = Random.Range(0, maxRangeClips);

        source.PlayOneShot(clips[randomAudio]);
    }

    // Update is called once per frame
    void Update()
    {
        if (_rangeMode.Equals(0))
        {
            _velocity = velRate * 2;
            lifeTime += Time.deltaTime;
            // Re-aiming every frame makes modes 0 and 1 follow the player, unlike modes 2 to 4,
            // which keep their Start heading.
            Vector3 vectorToTarget = _target.transform.position - transform.position;
            float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
            Quaternion q = Quaternion.AngleAxis(angle, Vector3.forward);
            transform.rotation = q;
            if(lifeTime >= lifeLimit)
            {
                sprite.color = Color.red;
                gameObject.layer = 6;
                // The delay leaves the red colour visible briefly before removal; since lifeTime
                // keeps growing, this call repeats on each frame until then.
                Destroy(gameObject, 0.1f);
            }
        }
        else if (_rangeMode.Equals(1))
        {
            lifeTime += Time.deltaTime;
            _velocity = velRate * 3;
            Vector3 vectorToTarget = _target.transform.position - transform.position;
            float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
            Quaternion q = Quaternion.AngleAxis(angle, Vector3.forward);
            transform.rotation = q;
            if (lifeTime >= lifeLimit)
            {
                sprite.color = Color.red;
                gameObject.layer = 6;
                Destroy(gameObject, 0.1f);
            }
        }
        else if (_rangeMode.Equals(2))
        {
            _velocity = velRate * 3;
        }
        else if (_rangeMode.Equals(3))
        {
            _velocity = velRate * 4;
        }
        else if (_rangeMode.Equals(4))
        {
            _velocity = velRate * 3.5f;
        }
        // Translate works in local space by default, so this pushes the enemy along its current
        // facing.
        transform.Translate(new Vector3(_velocity * Time.deltaTime, 0f));
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.CompareTag("Limit"))
        {
            Destroy(gameObject);
        }
        if (col.gameObject.CompareTag("Player"))
        {
            // Only bats are turned red and moved to layer 6 on touching the player; other types
            // just turn yellow.
            if (type.Equals(TypeSpawn.bat))
            {
                sprite.color = Color.red;
                gameObject.layer = 6;
            }
            else
            {
                sprite.color = Color.yellow;
            }

            Destroy(gameObject, 0.2f);
            Debug.Log("Destroyed");

        }
        if (type.Equals(TypeSpawn.bat))
        {
            if (col.gameObject.CompareTag("Wave"))
            {
                // Points are added only while the special is inactive, so hits during an active
                // special don't refill the meter.
                if (!ger.SpecialActive)
                {
                    ger.AddSpecialPoints();
                }
                
                Destroy(gameObject, 0.2f);
                Debug.Log("Destroyed");

            }
        }


    }

    /// <summary>
    /// Destroyed bats are set red and to layer 6 on the way out.
    /// </summary>
    private void OnDestroy()
    {
        if (type.Equals(TypeSpawn.bat))
        {
            gameObject.layer = 6;
            sprite.color = Color.red;
        }
    }

    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject.CompareTag("Sonar"))
        {
            // Being inside a Sonar collider keeps the enemy on layer 6; leaving it returns the
            // enemy to layer 7.
            gameObject.layer = 6;

            if (ger.SpecialActive)
            {
                if (type.Equals(TypeSpawn.bat))
                {
                    Destroy(gameObject, 0.2f);
                    // Killing a bat with the sonar while the special is active empties the meter,
                    // which Manager then reads as inactive on its next Update.
                    ger.SpecialContReset();
                }
                
            }
            
        }
    }
    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.CompareTag("Sonar"))
        {
            gameObject.layer = 7;
            Debug.Log("Saiu");

        }


    }
}
