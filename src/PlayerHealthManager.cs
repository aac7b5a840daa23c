/*
 * Tracks the player's health on a slider, heals on Moth contact, damages on Bat contact, and ends
 * the run at zero. Awake publishes the instance for Manager and SpawnEnemyScript; Update flips
 * IsAlive, which stops Manager's timer and spawning.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealthManager : MonoBehaviour
{
    [SerializeField] private int initLife;
    [SerializeField] public int currentLife;
    public Slider slider;
    public int rand;
    public static PlayerHealthManager Instance;
    public Animator animGameOver;
    public Text finalScore;
    public bool IsAlive;

    // Start is called before the first frame update
    void Start()
    {
        // Any inspector value is overwritten, so the player always starts at 100.
        initLife = 100;
        slider.value = initLife;
        currentLife = initLife;
        animGameOver.SetTrigger("Idle");
        IsAlive = true;
    }
    private void Awake()
    {
        Instance = this;
    }
    // Update is called once per frame
    void Update()
    {
        slider.value = currentLife;

        // Runs on every frame after life reaches zero, repeatedly firing the game-over trigger and
        // refreshing the score text.
        if(currentLife < initLife && currentLife <= 0)
        {
            IsAlive = false;
            animGameOver.SetTrigger("Active");
            finalScore.text = "Final Score: " + Manager.Instance.ScreenTimer.ToString("#.#");
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.CompareTag("Moth"))
        {
            if (currentLife < initLife && currentLife > 0)
            {
                // The upper bound is excluded, so healing is 1 or 2; at 99 life this can reach
                // 101.
                rand = Random.Range(1, 3);
                currentLife += rand;
            }
        }
        if (col.gameObject.CompareTag("Bat"))
        {
            // The check allows one more hit at exactly 0, so life can go below zero, e.g. 0 minus
            // 3 gives -3.
            if (currentLife >= 0)
            {
                rand = Random.Range(1, 5);
                currentLife -= rand;
            }
        }
    }
}
