/*
 * Drives a boss that faces the player and runs three independently timed attacks: a sword sweep
 * that lunges the boss forward, a volley of four projectile squares, and a pair of growing
 * shockwaves. Start hides the sword and spawns square and explosion clones below the arena, and
 * each attack later raises or repositions them. In Update, each timer is checked against
 * Time.time. When a timer lapses, its attack starts by setting a flag (basicAttack, canFire,
 * canExplode), and a fresh random delay is drawn. The flagged attack then advances a little every
 * frame. Boss death is read from the shared CharacterInfo.bossLife.
 */
using UnityEngine;

public class BossAbilities : MonoBehaviour
{
    public GameObject player;
    private float abilityTimer = 0;
    private int abilityRNG;
    private float otherAbilityTimer = 0;
    private int otherAbilityRNG;
    private float explosionTimer;
    private int explosionRNG;
    private int abilityCasted;
    public GameObject sword;
    private int bossSpeed = 140;
    private bool basicAttack = false;
    private bool canBasicTimer = false;
    private float basicTimer;
    private int swordIndex = 0;
    private Quaternion startingRotation;

    private bool canFire = false;
    public GameObject square;
    public GameObject[] fourSquares;
    /// <summary>
    /// Keeps the original marker transforms, because Start overwrites the fourSquares entries with
    /// spawned clones; it is sized four, so fourSquares may hold at most four entries.
    /// </summary>
    public Transform[] fourSquaresOT = new Transform[4];
    private float squaresTimer = 0;

    public GameObject outerExplosionObject;
    public GameObject outerExplosion;
    public GameObject innerExplosionObject;
    public GameObject innerExplosion;
    private bool canExplode = false;

    void Start()
    {
        // The sword waits 20 units below its place; BasicAttack raises it and the end of the sweep
        // lowers it again.
        sword.transform.position += new Vector3(0, -20, 0);
        startingRotation = sword.transform.rotation;

        for (int i = 0; i < fourSquares.Length; i++) {
            fourSquaresOT[i] = fourSquares[i].transform;
        }
         
        for (int i = 0; i < fourSquares.Length; i++) {
            // Clones sit 30 units under their markers until Fire moves them; if the prefab carries
            // OnHit, the trailing digit of the name is the damage it parses.
            fourSquares[i] = Instantiate(square, fourSquares[i].transform.position - new Vector3(0, 30, 0), fourSquares[i].transform.rotation);
            fourSquares[i].name = "Cube2";
        } 

        // The inspector-assigned outerExplosion serves only as a placement marker and is then
        // replaced by its clone; innerExplosion works the same way.
        outerExplosion = Instantiate(outerExplosionObject, outerExplosion.transform.position + new Vector3(0, -15, 0), outerExplosion.transform.rotation);
        outerExplosion.name = "OuterExplosion";
        innerExplosion = Instantiate(innerExplosionObject, innerExplosion.transform.position + new Vector3(0, -15, 0), innerExplosion.transform.rotation);
        innerExplosion.name = "InnerExplosion5";

        // The integer overload of Random.Range excludes its maximum, so this yields 3, while the
        // other two give 10 to 11 and 10 to 14 seconds.
        abilityRNG = Random.Range(3, 4);
        explosionRNG = Random.Range(10, 12);
        otherAbilityRNG = Random.Range(10, 15);
    }


    void Update()
    {
        // Destroy takes effect after this frame, so the rest of Update still runs once.
        if (CharacterInfo.bossLife < 0) {
            Destroy(gameObject);

        }

        if (abilityTimer + abilityRNG < Time.time) {
            BasicAttack();
            
            abilityRNG = Random.Range(3, 4);
            abilityTimer = Time.time;
        }

       if (otherAbilityRNG + otherAbilityTimer < Time.time) {
            canFire = true;
            otherAbilityRNG = Random.Range(10, 15);
            otherAbilityTimer = Time.time;
        }

        if (explosionRNG + explosionTimer < Time.time) {
            TriggerExplosion();
            explosionRNG = Random.Range(10, 12);
            explosionTimer = Time.time;
        }

        transform.LookAt(new Vector3(player.transform.position.x, 2, player.transform.position.z));
        

        if (basicAttack) {
            
            if (canBasicTimer) {
                basicTimer = Time.time;
                canBasicTimer = false;
            }

            // The sweep begins half a second after the attack starts; canBasicTimer makes
            // basicTimer capture only the first frame.
            if (basicTimer + 0.5 < Time.time) {
                // This counts frames, not time: at 60 fps, 72 frames at 325 degrees per second
                // turn about 390 degrees, and each frame pushes with 140 × 125 / 60 ≈ 292.
                if (swordIndex < 72) {
                    
                    swordIndex++;
                    sword.transform.Rotate(0, 325f * Time.deltaTime, 0);
                    GetComponent<Rigidbody>().AddForce(transform.forward * bossSpeed * (Time.deltaTime * 125));
                    
                
                } else {
                    Debug.Log("Transform rotation before reassignment: " + sword.transform.rotation.eulerAngles);
                    // Sets a fixed local pose, then hides the sword below again.
                    sword.transform.localEulerAngles = new Vector3(16, -30, -16);
                    Debug.Log("Transform rotation after reassignment: " + sword.transform.rotation.eulerAngles);
                    sword.transform.position += new Vector3(0, -20, 0);
                    swordIndex = 0;
                    basicAttack = false;
                }
            }

        
        }

        if (canFire) {
            
            Fire();
            canFire = false;
        }

        // Fire zeroes the squares' velocity. Once a second has passed, they are driven forward at
        // 30 units per second every frame, including before the first Fire, while squaresTimer is
        // still 0.
        if (Time.time > squaresTimer + 1.0f) {
            for (int i = 0; i < fourSquares.Length; i++) {
                fourSquares[i].GetComponent<Rigidbody>().velocity = fourSquares[i].transform.forward * 30;
            }
        }

        if (canExplode) {
            // The outer ring grows 10 scale units per second from 1 to 20 (about 1.9 s), then the
            // inner ring grows 30 per second (about 0.63 s). Both follow the boss at ground
            // height, then park at y = -20.
            if (outerExplosion.transform.localScale.x < 20) {
                outerExplosion.transform.position = new Vector3(transform.position.x, 0, transform.position.z);
                outerExplosion.transform.localScale += new Vector3(20, 20, 20) * Time.deltaTime * 0.5f;
            } else if (innerExplosion.transform.localScale.x < 20f) {
                innerExplosion.transform.position = new Vector3(transform.position.x, 0, transform.position.z);
                innerExplosion.transform.localScale += new Vector3(20, 20, 20) * Time.deltaTime * 1.5f;

            } else {
                outerExplosion.transform.position = new Vector3(0, -20, 0);
                innerExplosion.transform.position = new Vector3(0, -20, 0);
                canExplode = false;
                

            }
        }



    }

    void Fire() {
        squaresTimer = Time.time;
        for (int i = 0; i < fourSquares.Length; i++) { 
            fourSquares[i].GetComponent<Rigidbody>().velocity = Vector3.zero;
            // Spreads the squares 90 degrees apart around the yaw of each marker's
            // great-grandparent, so markers must sit at least three levels deep.
            fourSquares[i].transform.eulerAngles = fourSquaresOT[i].parent.parent.parent.eulerAngles + new Vector3(0, i * 90, 0);
            fourSquares[i].transform.position = fourSquaresOT[i].position;      
        }
    }

    void BasicAttack() {
        basicAttack = true;
        canBasicTimer = true;
        sword.transform.position += new Vector3(0, 20, 0);
    }

    void TriggerExplosion() {
        // Resetting scale to 1 restarts both rings; canExplode then makes Update grow them.
        outerExplosion.transform.localScale = new Vector3(1, 1, 1);
        innerExplosion.transform.localScale = new Vector3(1, 1, 1);
        canExplode = true;

    }
}
