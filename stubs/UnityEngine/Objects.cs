// A plain stand-in for the Unity engine's objects: GameObject, its components, and Transform.
using N = System.Numerics;

namespace UnityEngine;

public class Object
{
    public virtual string name { get; set; }

    // Clones a GameObject with a copy of each of its components into the scene.
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        // Unlike Unity, children are not cloned and each component is a shallow MemberwiseClone.
        var clone = new GameObject(original.name) { layer = original.layer };
        foreach (var component in original.components.Skip(1)) {
            clone.Add((Component)component.MemberwiseClone());
        }
        clone.transform.localScale = original.transform.localScale;
        clone.transform.position = position;
        clone.transform.rotation = rotation;
        return clone;
    }

    // Takes the object and its children out of the scene.
    public static void Destroy(GameObject obj)
    {
        // Removes at once; Unity destroys at the end of the frame.
        PlayerLoop.scene.RemoveAll(o => {
            for (var t = o.transform; t != null; t = t.parent) {
                if (t == obj.transform) return true;
            }
            return false;
        });
    }
}

public class GameObject : Object
{
    public int layer;
    internal readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        Add(new Transform());
        PlayerLoop.scene.Add(this);
    }

    public Transform transform => (Transform)components[0];

    public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    internal Component Add(Component component)
    {
        component.gameObject = this;
        components.Add(component);
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    internal bool started;
}

// A child follows its parent's position and rotation.
public class Transform : Component
{
    /// <summary>
    /// Assigning a parent here keeps localPosition, so the world position moves; Unity's parent
    /// setter keeps the world position.
    /// </summary>
    public Transform parent;
    public Vector3 localPosition;
    public Vector3 localScale = new(1, 1, 1);
    N.Quaternion local = N.Quaternion.Identity;

    public Vector3 position
    {
        // Parent scale is ignored here, unlike Unity, where it scales the child's offset.
        get => parent == null ? localPosition : parent.position + parent.rotation.Turn(localPosition);
        set => localPosition = parent == null ? value : new Quaternion(N.Quaternion.Inverse(parent.rotation.q)).Turn(value - parent.position);
    }

    public Quaternion rotation
    {
        get => new(parent == null ? local : parent.rotation.q * local);
        set => local = parent == null ? value.q : N.Quaternion.Inverse(parent.rotation.q) * value.q;
    }

    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    public Vector3 localEulerAngles { get => new Quaternion(local).eulerAngles; set => local = Quaternion.Euler(value).q; }

    public Vector3 forward { get => rotation.Turn(new(0, 0, 1)); set => LookAt(position + value); }
    public Vector3 right => rotation.Turn(new(1, 0, 0));
    public Vector3 up => rotation.Turn(new(0, 1, 0));

    // About its own axes.
    public void Rotate(float x, float y, float z) => local *= Quaternion.Euler(new(x, y, z)).q;

    public void LookAt(Vector3 point)
    {
        var d = point - position;
        eulerAngles = new(Quaternion.Degrees(MathF.Atan2(-d.y, MathF.Sqrt(d.x * d.x + d.z * d.z))), Quaternion.Degrees(MathF.Atan2(d.x, d.z)), 0);
    }
}
