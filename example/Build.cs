/*
 * Builds scene content in code: game objects, UI pieces, popups, the camera and prefabs, with
 * placeholder art and sound made on demand. Sprites and clips are cached by name in two static
 * dictionaries, so each request for a name returns the same object, and a size or length passed on
 * a later call is ignored. Obj is the base of the other helpers; Img, Btn and Popup add components
 * on top of it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    // Shared helpers of the scene builders: objects, UI parts, blank named art, popups, prefabs.
    public static class Build
    {
        /// <summary>
        /// Both caches are static and nothing in this class clears them, so a cached entry outlives
        /// scene loads.
        /// </summary>
        static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
        static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

        public static GameObject Obj(string name, Transform parent = null, bool active = true)
        {
            GameObject g = new GameObject(name);
            // SetParent with worldPositionStays false keeps the local values, so a new object sits
            // at its parent's origin.
            if (parent != null) g.transform.SetParent(parent, false);
            g.SetActive(active);
            return g;
        }

        public static T Obj<T>(string name, Transform parent = null, bool active = true) where T : Component
        {
            return Obj(name, parent, active).AddComponent<T>();
        }

        /// <summary>A blank placeholder sprite with a name, one per name.</summary>
        public static Sprite Art(string name, int width = 100, int height = 100)
        {
            // Only the first call for a name creates the texture: Art("hand", 50, 50) after
            // Art("hand") returns the 100 by 100 sprite.
            if (!sprites.TryGetValue(name, out Sprite s))
            {
                Texture2D t = new Texture2D(width, height) { name = name };
                sprites[name] = s = Sprite.Create(t, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
            }
            return s;
        }

        public static Sprite[] Arts(string prefix, int count)
        {
            Sprite[] list = new Sprite[count];
            // Names are the prefix plus the index, e.g. Arts("levelBackground", 4) gives
            // levelBackground0 to levelBackground3, the same sprites a direct Art call with those
            // names returns.
            for (int i = 0; i < count; i++) list[i] = Art(prefix + i);
            return list;
        }

        /// <summary>A silent clip of the given length, one per name.</summary>
        public static AudioClip Clip(string name, float seconds = 0.5f)
        {
            // The sample count is seconds times 44100, truncated, in mono at 44100 Hz: the default
            // 0.5 s gives 22050 samples.
            if (!clips.TryGetValue(name, out AudioClip c)) clips[name] = c = AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
            return c;
        }

        public static AudioSource Sound(Transform parent, string name, float seconds = 0.5f, bool loop = false)
        {
            AudioSource a = Obj<AudioSource>(name, parent);
            // Sources with the same name share one clip.
            a.clip = Clip(name, seconds);
            a.loop = loop;
            return a;
        }

        public static Image Img(string name, Transform parent, string sprite = null, bool active = true)
        {
            Image i = Obj<Image>(name, parent, active);
            if (sprite != null) i.sprite = Art(sprite);
            return i;
        }

        public static Text Txt(string name, Transform parent, string text = "", bool active = true)
        {
            Text t = Obj<Text>(name, parent, active);
            t.text = text;
            return t;
        }

        public static Button Btn(string name, Transform parent, UnityAction onClick = null, bool active = true)
        {
            // The button's image uses art named after the button itself, so buttons with the same
            // name show the same sprite.
            Button b = Img(name, parent, name, active).gameObject.AddComponent<Button>();
            if (onClick != null) b.onClick.AddListener(onClick);
            return b;
        }

        /// <summary>A popup or menu: inactive until shown, with the Animator and Menu that MenuManager drives.</summary>
        public static GameObject Popup(string name, Transform parent, bool active = false)
        {
            // Unlike Obj, a popup starts inactive unless the caller passes true.
            GameObject g = Obj(name, parent, active);
            g.AddComponent<Image>().sprite = Art(name);
            g.AddComponent<Animator>();
            g.AddComponent<Menu>();
            return g;
        }

        /// <summary>The scene's main camera (tag MainCamera, orthographic).</summary>
        public static Camera MainCamera()
        {
            Camera c = Obj<Camera>("Main Camera");
            c.tag = "MainCamera";
            c.transform.localPosition = new Vector3(0, 0, -10);
            return c;
        }

        /// <summary>Takes the object out of the scene, as a prefab asset that Instantiate copies.</summary>
        public static GameObject Prefab(GameObject g)
        {
            Player.MakePrefab(g);
            return g;
        }
    }
}
