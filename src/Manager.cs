/*
 * Keeps the run timer, the special meter and the stored best score. Update advances ScreenTimer
 * while the player is alive, saves it under the Score key once dead if it beats the stored value,
 * and sets SpecialActive from specialCont against specialLimit each frame. EnemyMovement adds
 * points through AddSpecialPoints and empties the meter through SpecialContReset.
 */
using UnityEngine;
using UnityEngine.UI;

public enum TypeSpawn
{
    bat, moth
}

public class Manager : MonoBehaviour
{
    public static Manager Instance;
    public float specialCont;
    public int specialLimit;
    public float ScreenTimer;
    public Text TimerTxt;
    public Image Fill;
    public Animator anim;
    public bool SpecialActive;
    private void Awake()
    {
        SpecialActive = false;
        // Set in Awake so other components can read Manager.Instance from their Start.
        Instance = this;
    }
    public void SpecialContReset()
    {
        specialCont = 0;
    }
    // Update is called once per frame
    void Update()
    {
        // PlayerHealthManager.Instance must already be assigned by its own Awake.
        if(PlayerHealthManager.Instance.IsAlive)
        {
            ScreenTimer += Time.deltaTime;
        }
        else
        {
            if(PlayerPrefs.GetFloat("Score") <= 0 || PlayerPrefs.GetFloat("Score") < ScreenTimer)
            {
                PlayerPrefs.SetFloat("Score", ScreenTimer);
            }
                
        }
          

        
        TimerTxt.text = ScreenTimer.ToString("#.#");
        // The fill is scaled against a fixed 500 rather than specialLimit, so with a limit of 50
        // the bar reaches one tenth when the special activates.
        Fill.fillAmount = specialCont / 500f;
        if (specialCont >= specialLimit)
        {
            anim.SetTrigger("Active");
            SpecialActive = true;
            
        }
        else
        {
            anim.SetTrigger("Idle");
            SpecialActive = false;
        }
    }
    public void AddSpecialPoints()
    {
        // The check allows one step past the limit: with specialLimit 10 and specialCont 10 the
        // count becomes 11.
        if (specialCont <= specialLimit)
        {
            specialCont++;
        }
    }
}
