/*
 * Moves the player by _velocity units per second with W/A/S/D or the arrow keys.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float _velocity;
     // Update is called once per frame
    void Update()
    {
        Movement();
    }

    void Movement()
    {
        // Each direction has its own if, so pressing two directions moves diagonally and opposite
        // keys cancel.
        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
        {
            // Translate uses local space, so a rotated player moves along its own axes rather than
            // world axes.
            transform.Translate(new Vector3(0, _velocity * Time.deltaTime, 0));
        }
        if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
        {
            transform.Translate(new Vector3(0, -_velocity * Time.deltaTime, 0));
        }
        if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
        {
            transform.Translate(new Vector3(_velocity * Time.deltaTime, 0, 0));
        }
        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
        {
            transform.Translate(new Vector3(-_velocity * Time.deltaTime, 0));
        }
    }
}
