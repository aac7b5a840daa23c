/*
 * Publishes the player object and its transform in static fields during Awake, so enemies can aim
 * at it in Start.
 */
using UnityEngine;

public class PlayerInstance : MonoBehaviour
{
    public static PlayerInstance Instance;
    public static Transform InstanceTransform;
    void Awake()
    {
        Instance = this;
        InstanceTransform = gameObject.transform;
    }
}
