/*
 * Moves a spawned enemy and removes it on contact, telling the spawner that a slot is free.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyBehaviour : MonoBehaviour
{
    public int type; // = 0 bat, 1 = moth
    public int side;
    public GameObject spawnController;
    public Transform _target;
    public int _rangeMode;
    public float velRate;
    public SpriteRenderer sprite;

    // Start is called before the first frame update
    void Start()
    {
        spawnController = GameObject.Find("EnemyController");
    }

    // Update is called once per frame
    void Update()
    {
        if(type == 1)
        {
            // side is +1 or -1 as set by SpawnEnemy, giving 3.5 units per second right or left.
            transform.Translate(new Vector3(side, 0, 0) * Time.deltaTime * 3.5f);
        }
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            DestroyEnemy();
        }
        if(coll.gameObject.tag == "Wave")
        {
            DestroyEnemy();
        }
    }

    void DestroyEnemy()
    {
        // Destroy takes effect at the end of the frame, so the counter decrement below still runs.
        Destroy(gameObject);
        // Lowering count to zero lets SpawnEnemy create the next enemy.
        spawnController.gameObject.GetComponent<SpawnEnemy>().count--;
    }

}
