using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Restarts the game on R and returns to the menu from a button.
/// </summary>
public class Reloader : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            // R works in any scene holding this component, not only after game over.
            SceneManager.LoadScene("MainGame");
        }
            
    }

    public void BackMenu()
    {
        SceneManager.LoadScene("MenuScene");
    }
}
