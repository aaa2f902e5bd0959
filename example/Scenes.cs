using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // The engine's part: what the scenes would hold in the editor, made in code when a scene is
    // loaded. Art and sounds are blank placeholders that carry a name.
    public static partial class Scenes
    {
        public static void Register()
        {
            Host.Scenes["Start"] = BuildStart;
            Host.Scenes["Main"] = BuildMain;
            Host.Scenes["Game"] = BuildGame;
        }

        // ---- helpers ----
        static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

        public static Sprite S(string name)
        {
            if (!sprites.TryGetValue(name, out var s)) sprites[name] = s = new Sprite(name);
            return s;
        }

        public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = null)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent);
            go.transform.localPosition = new Vector3(x, y, z);
            if (tag != null) go.tag = tag;
            return go;
        }

        public static SpriteRenderer Spr(GameObject go, string sprite = null)
        {
            var r = go.AddComponent<SpriteRenderer>();
            if (sprite != null) r.sprite = S(sprite);
            return r;
        }

        public static Animator Anim(GameObject go) { return go.AddComponent<Animator>(); }

        public static BoxCollider Box(GameObject go, float sx = 1, float sy = 1, float sz = 1)
        {
            var b = go.AddComponent<BoxCollider>();
            b.size = new Vector3(sx, sy, sz);
            return b;
        }

        // A UI button: the scene's handlers are wired to onClick.
        public static Button Btn(string name, Transform parent, Action onClick)
        {
            var b = Obj(name, parent).AddComponent<Button>();
            b.onClick = onClick;
            return b;
        }

        // Fills every field of type T that the object left empty with a placeholder named after it.
        public static void Placeholders<T>(object target, Func<string, T> make) where T : class
        {
            foreach (var f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (f.FieldType == typeof(T) && f.GetValue(target) == null) f.SetValue(target, make(f.Name));
        }

        // The loading curtain: two halves that close before a scene load and open after it.
        static loadingImgController Curtain()
        {
            var loading = Obj("Loading").AddComponent<loadingImgController>();
            loading.loadingR = Anim(Obj("LoadingR", loading.transform));
            loading.loadingL = Anim(Obj("LoadingL", loading.transform));
            return loading;
        }

        static void Camera(float x, float y, float z, float rx)
        {
            var cam = Obj("Main Camera", null, x, y, z, "MainCamera");
            cam.transform.rotation = Quaternion.Euler(rx, 0, 0);
            cam.AddComponent<Camera>();
        }

        // ---- Start scene ----
        static GameObject mapDataPrefab;

        static void BuildStart()
        {
            Camera(0, 0, -10, 0);
            var start = Obj("StartScene").AddComponent<StartScene>();
            start.exitAni = Anim(Obj("ExitHint"));

            var sound = Obj("SoundManager").AddComponent<SoundManager>();
            sound.bgmOutput = Obj("BgmOutput", sound.transform).AddComponent<AudioSource>();
            sound.eftOutput = Obj("EftOutput", sound.transform).AddComponent<AudioSource>();
            Placeholders(sound, n => new AudioClip(n));
            if (mapDataPrefab == null) mapDataPrefab = Levels.MapDataPrefab();
            sound.mapData = mapDataPrefab;

            Obj("DataBase").AddComponent<DataBase>();
            Btn("StartButton", null, start.menuSceneOn);
        }
    }
}
