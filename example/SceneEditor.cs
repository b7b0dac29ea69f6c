// What the Unity editor does for a saved scene: creates its objects and components, wires fields
// and handlers, and only then activates the scene's root objects, so Awake sees the wiring.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class SceneEditor {
    static readonly List<GameObject> activeRoots = new List<GameObject>();

    /// <summary>A root object, held inactive until Open.</summary>
    public static GameObject Root(string name, bool active = true) {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        if (active) {
            activeRoots.Add(go);
        }
        return go;
    }

    /// <summary>Activates the roots that the scene shows at its start.</summary>
    public static void Open() {
        foreach (GameObject go in activeRoots) {
            go.SetActive(true);
        }
        activeRoots.Clear();
    }

    /// <summary>An inactive object that pools copy; never shown itself.</summary>
    public static GameObject Prefab(string name) {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    public static GameObject Child(GameObject parent, string name, bool active = true) {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    public static GameObject Animated(GameObject parent, string name, string state = null) {
        GameObject go = Child(parent, name);
        go.AddComponent<Animator>().Play(state);
        return go;
    }

    public static Text Label(GameObject parent, string name, string text = "") {
        Text label = Child(parent, name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>A clickable object; a caption puts a child Label Text under it.</summary>
    public static GameObject Clickable(GameObject parent, string name, string caption, Action<GameObject> onClick) {
        GameObject go = Child(parent, name);
        go.AddComponent<Clickable>().onClick = onClick;
        if (caption != null) {
            Label(go, "Label", caption);
        }
        return go;
    }

    public static SimpleObjectPool Pool(GameObject parent, string name, GameObject prefab) {
        SimpleObjectPool pool = Child(parent, name).AddComponent<SimpleObjectPool>();
        pool.prefab = prefab;
        return pool;
    }

    public static Sprite Sprite(string name) {
        Sprite sprite = UnityEngine.Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    public static AudioClip Clip(string name) {
        return new AudioClip { name = name };
    }

    /// <summary>The shop and the IAPManager, the same in both scenes.</summary>
    public static ShopController Shop() {
        GameObject shop = Root("Shop", false);
        ShopController controller = shop.AddComponent<ShopController>();
        shop.AddComponent<Animator>();
        controller.CreditsLabelText = Label(shop, "CreditsLabelText");
        controller.NoAdsPriceText = Label(shop, "NoAdsPriceText");
        controller.Credits200PriceText = Label(shop, "Credits200PriceText");
        controller.Credits800PriceText = Label(shop, "Credits800PriceText");
        Clickable(shop, "BuyNoAds", "Remove ads", go => controller.BuyNoAds());
        Clickable(shop, "BuyCredits200", "200 credits", go => controller.BuyCredits200());
        Clickable(shop, "BuyCredits800", "800 credits", go => controller.BuyCredits800());
        Clickable(shop, "Restore", "Restore purchases", go => IAPManager.Instance.RestorePurchases());
        Clickable(shop, "CloseShop", "Close", go => controller.Hide());
        Root("IAPManager").AddComponent<IAPManager>();
        return controller;
    }
}
