/*
 * Menu button handlers that load the game scene, quit, and toggle the credits and score panels
 * through animator triggers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    public Animator animCredits;
    public Animator animScore;
    void Start()
    {

    }

    void Update()
    {

    }
    public void LoadGame()
    {
        SceneManager.LoadScene("MainGame");
    }
    public void ExitGame()
    {
        Application.Quit();
    }
    public void CreditsOn()
    {
        // The Active and Idle trigger names must exist in the assigned animator controllers.
        animCredits.SetTrigger("Active");
    }
    public void CreditsOff()
    {
        animCredits.SetTrigger("Idle");
    }
    public void ScoreOn()
    {
        animScore.SetTrigger("Active");
    }
    public void ScoreOff()
    {
        animScore.SetTrigger("Idle");
    }
}
