// Stand-in for the editor's and the player's part of the engine, outside UnityEngine: set serialized fields,
// register scenes and prefabs, step frames, tap and drag on the screen.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Host
{
    public static bool Quit => Engine.quit;

    // A new play session: no objects, scenes, prefabs, saved values or time.
    public static void Reset()
    {
        Engine.Unload(true);
        Engine.coroutines.Clear();
        Engine.prefabs.Clear();
        Engine.quit = false;
        Physics.Clear();
        PlayerPrefs.ints.Clear();
        SceneManager.scenes.Clear();
        SceneManager.pending = null;
        Time.frameCount = 0;
    }

    public static void AddScene(string name, Action build) => SceneManager.scenes.Add((name, build));

    // A prefab for Resources.Load("Prefabs/" + name), kept out of the scene.
    public static void AddPrefab(string name, Func<GameObject> build)
    {
        Engine.prefabMode = true;
        Engine.prefabs["Prefabs/" + name] = build();
        Engine.prefabMode = false;
    }

    public static void Load(int index) => SceneManager.Load(index);

    public static void Frame() => Engine.Frame();

    public static GameObject Find(string name) => Engine.live.FirstOrDefault(g => g.name == name);

    // Sets fields by name, [SerializeField] private ones included, as the inspector does.
    public static T Set<T>(T target, params (string name, object value)[] fields)
    {
        foreach ((string name, object value) in fields)
        {
            FieldInfo f = null;
            for (Type t = target.GetType(); f == null; t = t.BaseType)
            {
                f = t.GetField(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            f.SetValue(target, value);
        }
        return target;
    }

    // SendMessage: calls the method on every script of the object.
    public static void Send(GameObject g, string method) => Engine.Send(g, method);

    // A touch on the screen: OnMouseDown on what the ray hits.
    public static void Tap(Vector2 screenPoint)
    {
        if (Physics.Raycast(Camera.main.ScreenPointToRay(screenPoint), out RaycastHit hit, 1000f, ~0))
        {
            Engine.Send(hit.collider.gameObject, "OnMouseDown");
        }
    }

    // Drags a UI element from where it stands to a screen point and drops it there.
    public static void Drag(GameObject g, Vector2 to)
    {
        if (!g.activeInHierarchy) return;
        PointerEventData data = new PointerEventData { position = g.transform.position };
        g.GetComponent<IBeginDragHandler>()?.OnBeginDrag(data);
        data.position = to;
        g.GetComponent<IDragHandler>()?.OnDrag(data);
        g.GetComponent<IEndDragHandler>()?.OnEndDrag(data);
    }
}
