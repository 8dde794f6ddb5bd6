using System;
using UnityEngine;

/// <summary>
/// Small helpers to build a scene's objects in code, as the editor would have saved them.
/// </summary>
public static class SceneKit
{
    /// <summary>
    /// A named object under parent (or at the root) with the given components.
    /// </summary>
    public static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
            go.transform.localPosition = Vector3.zero;
        }
        foreach (Type type in components)
        {
            go.AddComponent(type);
        }
        return go;
    }

    public static GameObject Make(string name, GameObject parent, bool active, string tag = null)
    {
        GameObject go = Make(name, parent);
        if (tag != null)
        {
            go.tag = tag;
        }
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// A named object under parent holding one component of type T, which is returned.
    /// </summary>
    public static T Add<T>(string name, GameObject parent, bool active = true) where T : Component
    {
        GameObject go = Make(name, parent, active);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// A button: BoxCollider and tk2dUIItem. With a target and method, a click sends that message
    /// to the target as the inspector would; without, the scripts hook OnClick themselves.
    /// </summary>
    public static tk2dUIItem Button(string name, GameObject parent, GameObject target = null, string method = null, bool active = true)
    {
        GameObject go = Make(name, parent, active);
        go.AddComponent<BoxCollider>();
        tk2dUIItem item = go.AddComponent<tk2dUIItem>();
        item.sendMessageTarget = target;
        item.SendMessageOnClickMethodName = method;
        return item;
    }

    /// <summary>
    /// A text label; the scripts parse some labels as numbers, so it starts with "0" unless told.
    /// </summary>
    public static TextMesh Label(string name, GameObject parent, string text = "0", bool active = true)
    {
        TextMesh label = Add<TextMesh>(name, parent, active);
        label.text = text;
        return label;
    }

    /// <summary>
    /// Marks go and its children as an asset that only Instantiate brings to life.
    /// </summary>
    public static GameObject Prefab(GameObject go)
    {
        return EngineHost.AsPrefab(go);
    }

    /// <summary>
    /// A hidden dialog with its text and, when a handler is named, a Continue button sending it to
    /// the dialog's parent.
    /// </summary>
    public static GameObject Dialog(GameObject parent, string name, string text, string method)
    {
        GameObject dialog = Make(name, parent, false);
        Label(name + "Text", dialog, text);
        if (method != null)
        {
            Button(name + "Continue", dialog, parent, method);
        }
        return dialog;
    }
}
