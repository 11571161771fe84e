// Factory helpers shared by the scene builders: what the Unity editor does when a scene or prefab is made by hand.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Build
{
    // A scene object (or, under a prefab, part of that asset).
    public static GameObject Obj(string name, GameObject parent = null, string tag = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        if (tag != null)
        {
            go.tag = tag;
        }
        go.SetActive(active);
        return go;
    }

    public static GameObject Prefab(string name, string tag = null)
    {
        GameObject go = Host.NewPrefab(name);
        if (tag != null)
        {
            go.tag = tag;
        }
        return go;
    }

    public static T Add<T>(GameObject go) where T : Component
    {
        return go.AddComponent<T>();
    }

    // Sets a field as the inspector would, public or [SerializeField] private.
    public static void Set(object target, string field, object value)
    {
        FieldInfo info = null;
        for (System.Type type = target.GetType(); info == null && type != null; type = type.BaseType)
        {
            info = type.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        }
        if (info == null)
        {
            throw new System.ArgumentException(target.GetType().Name + " has no field " + field);
        }
        info.SetValue(target, value);
    }

    public static Text Text(string name, GameObject parent, string text = "", string tag = null)
    {
        Text label = Obj(name, parent, tag).AddComponent<Text>();
        label.text = text;
        return label;
    }

    public static Button Button(string name, GameObject parent, UnityAction onClick = null, bool active = true)
    {
        GameObject go = Obj(name, parent, null, active);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    // Art is a blank placeholder: a sprite is its name.
    public static Sprite Sprite(string name)
    {
        Sprite sprite = UnityEngine.Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    public static AudioClip Clip(string name)
    {
        return AudioClip.Create(name, 44100, 1, 44100, false);
    }

    public static SpriteRenderer SpriteObj(string name, GameObject parent, string spriteName, string tag = null)
    {
        SpriteRenderer renderer = Obj(name, parent, tag).AddComponent<SpriteRenderer>();
        renderer.sprite = Sprite(spriteName);
        return renderer;
    }

    // A Text filled from PlayerPrefs by a TextManager, as the scenes' translated labels are.
    public static Text PrefText(string name, GameObject parent, string prefKey)
    {
        Text label = Text(name, parent);
        label.gameObject.AddComponent<TextManager>().playerPrefText = prefKey;
        return label;
    }

    // The "loading" overlay that the screens switch on before a scene load: hidden until then.
    public static GameObject Loader(GameObject parent)
    {
        GameObject loader = Obj("Loader", parent, null, false);
        Text(name: "LoaderText", parent: loader, text: "Loading...");
        return loader;
    }

    // A menu scene's camera: orthographic, tagged "MainCamera", kept 9:16 wide by AspectRatioFixing.
    public static Camera MenuCamera(float orthographicSize = 5f)
    {
        GameObject go = Obj("Main Camera", null, "MainCamera");
        Camera camera = go.AddComponent<Camera>();
        camera.orthographicSize = orthographicSize;
        go.AddComponent<AspectRatioFixing>().targetAspect = 9f / 16f;
        return camera;
    }

    // Fonts are placeholders named after the game's: one for the languages in Latin script, others for the rest.
    public static FontManager FontManager(List<Text> bold, List<Text> extraBold, List<Text> regular)
    {
        FontManager fontManager = Add<FontManager>(Obj("FontManager"));
        fontManager.englishOnly = new Font("LatinBold");
        fontManager.moreInfoEnglish = new Font("LatinMoreInfo");
        fontManager.otherLangBold = new Font("WorldBold");
        fontManager.otherLangExtraBold = new Font("WorldExtraBold");
        fontManager.otherLangRegular = new Font("WorldRegular");
        fontManager.bold = bold;
        fontManager.extraBold = extraBold;
        fontManager.regular = regular;
        return fontManager;
    }
}
