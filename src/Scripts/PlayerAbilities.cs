/*
 * Swings the player's sword when the left mouse button is held: 90 frames of 2 degrees sweep it
 * 180 degrees, then ResetAttack turns it back.
 */
using UnityEngine;

public class PlayerAbilities : MonoBehaviour
{   
    public GameObject playerSwordParent;
    int i;
    bool canAttack = false;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Holding the button keeps re-arming the swing, so swings repeat back to back.
        if (Input.GetMouseButton(0))
        {
            canAttack = true;
        }

        if (canAttack)
        {
            if (i < 90)
            {
                playerSwordParent.transform.Rotate(0, 2, 0);
                i++;
            }
            else
            {
                ResetAttack();
            }
        }
    }

    void ResetAttack()
    {
        canAttack = false;
        i = 0;
        playerSwordParent.transform.Rotate(0, -180, 0);
    }   
}
