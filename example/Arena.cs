/*
 * Builds the scene the scripts run in: a ground slab, a player, a camera, and a boss with a sword,
 * a ring of four markers and attack templates. Build resets the player loop first, so each call
 * starts from an empty scene at time 0 and points the static player, boss and camera fields at the
 * new objects. The player gets a CharacterController and PlayerMovement when asked, otherwise a
 * Collider, Rigidbody and Movement. Place, Box and Blade build on one another, each adding one
 * step.
 */
using UnityEngine;

// The Unity editor's part: the scene that the scripts expect, in blank boxes.
public static class Arena
{
    public static GameObject player, boss, camera;

    public static void Build(bool playerMovement = false)
    {
        PlayerLoop.Reset();
        // The slab's top is at y 0 (centre −0.5, height 1), and the player (centre 1, height 2)
        // and the boss (centre 2, height 4) start resting on it.
        Box("Ground", null, new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100));

        player = Place("Player", null, new Vector3(0, 1, -7));
        player.transform.localScale = new Vector3(1, 2, 1);
        if (playerMovement) {
            player.AddComponent<CharacterController>();
            player.AddComponent<PlayerMovement>();
        } else {
            player.AddComponent<Collider>();
            player.AddComponent<Rigidbody>();
            player.AddComponent<Movement>();
        }
        // Colliders are sized by their own localScale only, so the player's (1, 2, 1) scale
        // doesn't stretch this child's blade.
        var swordParent = Place("PlayerSwordParent", player.transform, Vector3.zero);
        Blade("PlayerSword5", 7, swordParent.transform, new Vector3(-1.5f, 0, 0), new Vector3(1, 0.2f, 1));
        player.AddComponent<PlayerAbilities>().playerSwordParent = swordParent;
        camera = Place("Main Camera", null, new Vector3(0, 6, -17));
        camera.AddComponent<CameraRotation>().player = player;

        boss = Box("Boss", null, new Vector3(0, 2, 0), new Vector3(3, 4, 3));
        var body = boss.AddComponent<Rigidbody>();
        body.mass = 30;
        // Drag scales velocity by 1 − 3 × 0.02 = 0.94 every physics step, and mass 30 divides each
        // AddForce by 30.
        body.drag = 3;
        var abilities = boss.AddComponent<BossAbilities>();
        abilities.player = player;
        abilities.sword = Place("Sword", boss.transform, Vector3.zero);
        abilities.sword.transform.localEulerAngles = new Vector3(16, -30, -16);
        Blade("BossSword3", 6, abilities.sword.transform, new Vector3(0, 0, 2.5f), new Vector3(1, 1, 3));

        // Each marker is three levels under the ring, 90° from the next.
        var ring = Place("Ring", boss.transform, new Vector3(0, -1, 0));
        ring.AddComponent<CircleSpin>();
        abilities.fourSquares = new GameObject[4];
        for (int i = 0; i < 4; i++) {
            var arm = Place("Arm", ring.transform, Vector3.zero);
            arm.transform.localEulerAngles = new Vector3(0, i * 90, 0);
            // Arm i turns its hand by i × 90° of yaw, so the marker's local (0, 0, 3) lands 3
            // units from the ring centre: arm 1 puts it at (3, 0, 0) from the ring before the ring
            // turns.
            abilities.fourSquares[i] = Place("Marker", Place("Hand", arm.transform, Vector3.zero).transform, new Vector3(0, 0, 3));
        }

        // Prefabs: templates for Instantiate, kept out of the scene so that their scripts don't run.
        abilities.square = Blade("Square", 6, null, Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f));
        abilities.square.AddComponent<Rigidbody>().useGravity = false;
        abilities.outerExplosionObject = Box("OuterExplosion", null, Vector3.zero, new Vector3(1, 0.1f, 1));
        abilities.outerExplosionObject.GetComponent<Collider>().isTrigger = true;
        abilities.innerExplosionObject = Blade("InnerExplosion", 6, null, Vector3.zero, new Vector3(1, 0.1f, 1));
        // The GameObject constructor put these templates in the scene, and taking them out also
        // keeps them out of the collision pass, while Instantiate can still copy them.
        PlayerLoop.scene.RemoveAll(o => o == abilities.square || o == abilities.outerExplosionObject || o == abilities.innerExplosionObject);
        abilities.outerExplosion = Place("OuterExplosion", null, Vector3.zero);
        abilities.innerExplosion = Place("InnerExplosion", null, Vector3.zero);
    }

    static GameObject Place(string name, Transform parent, Vector3 localPosition)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent;
        gameObject.transform.localPosition = localPosition;
        return gameObject;
    }

    static GameObject Box(string name, Transform parent, Vector3 localPosition, Vector3 localScale)
    {
        var box = Place(name, parent, localPosition);
        box.transform.localScale = localScale;
        box.AddComponent<Collider>();
        return box;
    }

    // A trigger box that hits with the last digit of its name: on layer 6 the player, on layer 7 the boss.
    static GameObject Blade(string name, int layer, Transform parent, Vector3 localPosition, Vector3 localScale)
    {
        var blade = Box(name, parent, localPosition, localScale);
        blade.GetComponent<Collider>().isTrigger = true;
        blade.layer = layer;
        blade.AddComponent<OnHit>();
        return blade;
    }
}
