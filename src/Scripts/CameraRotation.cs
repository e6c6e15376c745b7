using UnityEngine;

public class CameraRotation : MonoBehaviour
{
    public GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Re-aims every frame at the player's current position.
        transform.LookAt(player.transform.position);
    }
}
