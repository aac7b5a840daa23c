using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    public float MaxScore;
    public Text txtScore;
    public float temp;

    // Start is called before the first frame update
    void Start()
    {
        // Reads 0 when the key was never saved.
        temp = PlayerPrefs.GetFloat("Score");
        // A missing or non-positive best score is replaced by 1 before display.
        if(temp <= 0)
        {
            PlayerPrefs.SetFloat("Score", 1);
            MaxScore = PlayerPrefs.GetFloat("Score");
        }
        else
        {
            MaxScore = PlayerPrefs.GetFloat("Score");
        }

        // The "#.#" format drops a zero integer part, so 0.5 shows as ".5".
        txtScore.text = MaxScore.ToString("#.#");

    }

    // Update is called once per frame
    void Update()
    {

    }
}
