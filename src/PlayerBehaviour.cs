/*
 * On the host's own player start, the scene object named bat turns blue.
 */
using UnityEngine;
using UnityEngine.Networking;


public class PlayerBehaviour : NetworkBehaviour {

    public GameObject bat; //バット

    //Start
    void Start()
    {
    }

    /// <summary>
    /// Unity calls this only for the locally owned player object.
    /// </summary>
    public override void OnStartLocalPlayer()
    {
        //ホストの場合
        if (isServer)
        {
            //バット取得
            bat = GameObject.Find("bat");
            bat.GetComponent<SpriteRenderer>().color = Color.blue;
        }

    }

    void Update()
    {

    }
}
