/*
 * Applies trigger hits to the shared health in CharacterInfo: objects on layer 6 hurt the Player,
 * and objects on layer 7 hurt the Boss.
 */
using UnityEngine;

public class OnHit : MonoBehaviour
{
    int playerLife;
    int bossLife;
    int hitModifier;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Damage is the last character of the object's name, so the name must end in a digit; for
        // example, Cube2 deals 2.
        hitModifier = int.Parse(name.Substring(name.Length - 1));
    }

    void OnTriggerEnter(Collider other) {
        if (other.name == "Player" && gameObject.layer == 6) {
            CharacterInfo.playerLife -= hitModifier;
            Debug.Log("Player life is: " + CharacterInfo.playerLife);
        }

        if (other.name == "Boss" && gameObject.layer == 7) {
            CharacterInfo.bossLife -= hitModifier;
            Debug.Log("Boss life is: " + CharacterInfo.bossLife);
        }

    }


}
