using UnityEngine;

public class CircleSpin : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // 3.125 degrees per second, one full turn every 115.2 seconds.
        transform.Rotate(0, 3.125f * Time.deltaTime, 0);
    }
}
