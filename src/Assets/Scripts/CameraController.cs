/*
 * Follows the Player-tagged object each frame at the offset the camera had from it at Start; if
 * the player is destroyed, the camera stays where it was.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{

    public GameObject player; 
    private Vector3 offset; 
    public float dampTime = 0.5f;

    // Use this for initialization
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        offset = transform.position - player.transform.position;
    }

    void Update()
    {

        if (player)
        {
            transform.position = player.transform.position + offset;
        }
    }

    void FixedUpdate()
    {
    }
}
