using UnityEngine;

// The Unity editor's part: the scene that the scripts expect, in blank boxes.
public class Arena
{
    public GameObject player;
    public GameObject boss;

    public static Arena Build(bool playerMovement = false)
    {
        PlayerLoop.Reset();
        var arena = new Arena();
        Box("Ground", null, new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100));

        if (playerMovement) {
            arena.player = Box<CharacterController>("Player", null, new Vector3(0, 1, -7), new Vector3(1, 2, 1));
            arena.player.AddComponent<PlayerMovement>();
        } else {
            arena.player = Box("Player", null, new Vector3(0, 1, -7), new Vector3(1, 2, 1));
            arena.player.AddComponent<Rigidbody>();
            arena.player.AddComponent<Movement>();
        }
        var swordParent = new GameObject("PlayerSwordParent");
        swordParent.transform.parent = arena.player.transform;
        Blade("PlayerSword5", 7, swordParent.transform, new Vector3(-1.5f, 0, 0), new Vector3(1, 0.2f, 1));
        arena.player.AddComponent<PlayerAbilities>().playerSwordParent = swordParent;

        arena.boss = Box("Boss", null, new Vector3(0, 2, 0), new Vector3(3, 4, 3));
        var body = arena.boss.AddComponent<Rigidbody>();
        body.mass = 30;
        body.drag = 3;
        var abilities = arena.boss.AddComponent<BossAbilities>();
        abilities.player = arena.player;

        abilities.sword = new GameObject("Sword");
        abilities.sword.transform.parent = arena.boss.transform;
        abilities.sword.transform.localEulerAngles = new Vector3(16, -30, -16);
        Blade("BossSword3", 6, abilities.sword.transform, new Vector3(0, 0, 2.5f), new Vector3(1, 1, 3));

        // Each marker is three levels under the ring, 90° from the next.
        var ring = new GameObject("Ring");
        ring.transform.parent = arena.boss.transform;
        ring.transform.localPosition = new Vector3(0, -1, 0);
        ring.AddComponent<CircleSpin>();
        abilities.fourSquares = new GameObject[4];
        for (int i = 0; i < 4; i++) {
            var arm = new GameObject("Arm");
            arm.transform.parent = ring.transform;
            arm.transform.localEulerAngles = new Vector3(0, i * 90, 0);
            var hand = new GameObject("Hand");
            hand.transform.parent = arm.transform;
            abilities.fourSquares[i] = new GameObject("Marker");
            abilities.fourSquares[i].transform.parent = hand.transform;
            abilities.fourSquares[i].transform.localPosition = new Vector3(0, 0, 3);
        }

        abilities.square = Prefab(Blade("Square", 6, null, Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f)));
        abilities.square.AddComponent<Rigidbody>().useGravity = false;
        abilities.outerExplosionObject = Prefab(Box("OuterExplosion", null, Vector3.zero, new Vector3(1, 0.1f, 1)));
        abilities.outerExplosionObject.GetComponent<Collider>().isTrigger = true;
        abilities.innerExplosionObject = Prefab(Blade("InnerExplosion", 6, null, Vector3.zero, new Vector3(1, 0.1f, 1)));
        abilities.outerExplosion = new GameObject("OuterExplosion");
        abilities.innerExplosion = new GameObject("InnerExplosion");
        return arena;
    }

    static GameObject Box<T>(string name, Transform parent, Vector3 localPosition, Vector3 localScale) where T : Collider, new()
    {
        var box = new GameObject(name);
        box.transform.parent = parent;
        box.transform.localPosition = localPosition;
        box.transform.localScale = localScale;
        box.AddComponent<T>();
        return box;
    }

    static GameObject Box(string name, Transform parent, Vector3 localPosition, Vector3 localScale) => Box<Collider>(name, parent, localPosition, localScale);

    // A trigger box that hits with the last digit of its name, on layer 6 the player, on layer 7 the boss.
    static GameObject Blade(string name, int layer, Transform parent, Vector3 localPosition, Vector3 localScale)
    {
        var blade = Box(name, parent, localPosition, localScale);
        blade.GetComponent<Collider>().isTrigger = true;
        blade.layer = layer;
        blade.AddComponent<OnHit>();
        return blade;
    }

    // A prefab: a template for Instantiate, kept out of the scene so that its scripts don't run.
    static GameObject Prefab(GameObject template)
    {
        PlayerLoop.scene.Remove(template);
        return template;
    }
}
