using UnityEngine;

/// <summary>
/// Expanding sonar ring that grows at _velSonar per second and is removed at _LimitSize.
/// </summary>
public class SonarBehaviour : MonoBehaviour
{
    public SpriteRenderer sprite;
    public float _scaleFactor;
    public float _scaleMinus;
    public float _LimitSize;
    public float _StartSize;
    public float _velSonar;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The scale uses the previous frame's factor, offset by _scaleMinus, e.g. factor 2 and
        // minus 0.5 give 1.5.
        gameObject.transform.localScale = new Vector3(_scaleFactor - _scaleMinus, _scaleFactor - _scaleMinus,
        _scaleFactor - _scaleMinus);
        
        _scaleFactor += Time.deltaTime * _velSonar;
        
        // The check follows the increase, so the final size is never displayed.
        if (_scaleFactor >= _LimitSize)
        {
            Destroy(gameObject);
            
        }
        

    }
}
