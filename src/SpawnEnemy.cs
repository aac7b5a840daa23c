/*
 * Keeps one enemy alive at a time: whenever count is zero, it spawns the enemy prefab at a
 * randomly chosen side and tells it which way to move.
 */
using UnityEngine;

public class SpawnEnemy : MonoBehaviour
{
    public Vector3 spawn1, spawn2;
    public GameObject enemy;
    public float timeSpawn = 3;
    public float currentTime = 0;
    /// <summary>
    /// EnemyBehaviour.DestroyEnemy decrements this, which triggers the next spawn on the following
    /// Update.
    /// </summary>
    public int count = 0;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
        if ( count == 0)
        {
            GameObject clone;
            // The integer overload excludes 2, so side is 0 or 1 with equal chance.
            int side = Random.Range(0, 2);
            if (side == 0) // esquerda
            {
                clone = Instantiate(enemy, spawn1, Quaternion.identity);
                // An enemy from the first point gets +1 and heads right along x.
                clone.GetComponent<EnemyBehaviour>().side = 1;
            }
            else //direita
            { 
                clone = Instantiate(enemy, spawn2, Quaternion.identity);
                clone.GetComponent<EnemyBehaviour>().side = -1;
            }
            currentTime = 0;
            // Raising count blocks further spawns until this enemy is destroyed.
            count++;
        }
    }
}
