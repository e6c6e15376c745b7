// A plain stand-in for the Unity engine's physics: every Collider is an unrotated box, its position ± localScale ÷ 2.
namespace UnityEngine;

public class Rigidbody : Component
{
    public Vector3 velocity;
    public float mass = 1;
    public float drag;
    public bool useGravity = true;

    public void AddForce(Vector3 force) => velocity += force * (Time.deltaTime / mass);
}

public class Collider : Component
{
    public bool isTrigger;

    internal Vector3 Min => transform.position - transform.localScale * 0.5f;
    internal Vector3 Max => transform.position + transform.localScale * 0.5f;

    // Touching counts.
    internal bool Touches(Collider other) =>
        Min.x <= other.Max.x && other.Min.x <= Max.x && Min.y <= other.Max.y && other.Min.y <= Max.y && Min.z <= other.Max.z && other.Min.z <= Max.z;
}

public class CharacterController : Collider
{
    /// <summary>
    /// Moves by the full motion with no collision, unlike Unity, which stops or slides at
    /// colliders.
    /// </summary>
    public void Move(Vector3 motion) => transform.position += motion;
}

public class Collision
{
    public GameObject gameObject;
}

static class Physics
{
    internal static readonly HashSet<(Collider, Collider)> touching = new();

    internal static void Step()
    {
        var colliders = PlayerLoop.scene.SelectMany(o => o.components.OfType<Collider>()).ToList();
        foreach (var body in PlayerLoop.scene.Select(o => o.GetComponent<Rigidbody>()).OfType<Rigidbody>().ToList()) {
            if (body.useGravity) body.velocity.y -= 9.81f * Time.deltaTime;
            body.velocity *= Math.Max(0, 1 - body.drag * Time.deltaTime);
            body.transform.position += body.velocity * Time.deltaTime;
            // A body that sinks from above into a solid box without a Rigidbody is set back on top of it.
            var box = body.GetComponent<Collider>();
            foreach (var solid in colliders.Where(c => box is { isTrigger: false } && !c.isTrigger && c.GetComponent<Rigidbody>() == null)) {
                if (box.Touches(solid) && box.Min.y - body.velocity.y * Time.deltaTime > solid.Max.y - 0.01f) {
                    body.transform.position += new Vector3(0, solid.Max.y - box.Min.y, 0);
                    body.velocity.y = Math.Max(0, body.velocity.y);
                }
            }
        }
        for (int i = 0; i < colliders.Count; i++) {
            for (int j = i + 1; j < colliders.Count; j++) {
                Collider a = colliders[i], b = colliders[j];
                bool now = a.Touches(b);
                if (now == touching.Contains((a, b))) continue;
                if (now) touching.Add((a, b)); else touching.Remove((a, b));
                if (a.isTrigger || b.isTrigger) {
                    // Trigger exits send nothing here; Unity also sends OnTriggerExit.
                    if (now) {
                        PlayerLoop.Send(a.gameObject, "OnTriggerEnter", b);
                        PlayerLoop.Send(b.gameObject, "OnTriggerEnter", a);
                    }
                } else {
                    // Sent between any two solid colliders, even with no Rigidbody on either,
                    // though Unity needs one on at least one of them.
                    string message = now ? "OnCollisionEnter" : "OnCollisionExit";
                    PlayerLoop.Send(a.gameObject, message, new Collision { gameObject = b.gameObject });
                    PlayerLoop.Send(b.gameObject, message, new Collision { gameObject = a.gameObject });
                }
            }
        }
    }
}
