/*
 * Spawns prefab 0 or prefab 1 at this object's position on a randomly reset interval, stopping
 * once the player's life reaches zero.
 */
using UnityEngine;

public class SpawnEnemyScript : MonoBehaviour
{
    public float _timeToSpawn;
    public GameObject[] _prefab;
    [SerializeField] private float timer;
    public float _rateTime;
    [SerializeField] private int i;
    public int _randomAvarege;
    public PlayerHealthManager PlayerHealth;

    // Start is called before the first frame update
    void Start()
    {
        PlayerHealth = PlayerHealthManager.Instance;
    }

    /// <summary>
    /// In FixedUpdate, Time.deltaTime returns the fixed step, so with a 0.02 step and _rateTime
    /// 0.08 the timer gains 0.1 per step and a _timeToSpawn of 50 takes 500 steps, about 10
    /// seconds.
    /// </summary>
    void FixedUpdate()
    {
        timer += Time.deltaTime + _rateTime;
        if (timer >= _timeToSpawn && PlayerHealth.currentLife > 0)
        {
            // Values run 0 to 100, so 81 of the 101 outcomes pick prefab 0 and 20 pick prefab 1.
            _randomAvarege = Random.Range(0, 101);
            if (_randomAvarege <= 80)
            {
                i = 0;
                // The upper bound is excluded, giving a next threshold of 25 to 89.
                _timeToSpawn = Random.Range(25, 90);
            }
            else
            {
                i = 1;
                _timeToSpawn = Random.Range(25, 90);
            }
            Instantiate(_prefab[i], this.gameObject.transform.position, this.gameObject.transform.rotation);
            timer = 0;
        }

    }
}
