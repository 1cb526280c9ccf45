// Working replacement of the iTween tween library, written for this project from its callers' use (not the original iTween source).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Frame-by-frame tweens. Each running tween is an iTween component on its target, updated in
/// Update and destroyed when it ends (or when stopped or replaced), so
/// <c>GetComponent&lt;iTween&gt;() == null</c> tells that no tween runs on an object.
/// Start values are read when the tween actually starts (after its delay), like iTween.
/// A new tween of the same kind (move, rotate, scale, colour/fade, audio) on a target replaces
/// the running one of that kind; stabs never conflict.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType { easeInCubic, easeInOutSine, easeOutCubic, easeOutSine, linear }

    public enum LoopType { none, pingPong }

    private const string CameraFadeName = "iTween Camera Fade";

    // Depth (transform z) of a new camera fade: in front of every other GUITexture until the
    // caller sets its own depth with CameraFadeDepth.
    private const float DefaultCameraFadeDepth = 999999f;

    private enum Kind { Move, Rotate, Scale, Color, Audio, Stab }

    // Every tween that is alive, so conflicts and Stop do not depend on engine lookups.
    private static readonly List<iTween> live = new List<iTween>();

    // The colour tween that began last on each object. iTween puts a tween on every child, and the
    // later one on an object ends the earlier, so a fade begun on a child takes it over from a fade
    // on its parent (and the other way round), for good; an entry is applied only by its object's owner.
    private static readonly Dictionary<object, iTween> colorOwner = new Dictionary<object, iTween>(ReferenceEqualityComparer.Instance);
    private static iTween beginning;

    private GameObject tweenTarget;
    private Kind tweenKind;
    private float tweenTime;
    private float tweenDelay;
    private bool hasEase;
    private EaseType easeType;
    private LoopType loopType;
    private string onComplete;
    private bool ignoreTimeScale;
    // Called once when the delay is over: reads the start values and returns the function that
    // applies an eased fraction (0 = start, 1 = end); null means nothing more to do (stab).
    private Func<Action<float>> begin;
    private Action<float> apply;
    private bool started;
    private bool finished;
    private bool reverse;
    private float elapsed;

    // ------------------------------------------------------------------ camera fade

    /// <summary>Creates the full-screen black camera fade (alpha 0) once; later calls return it.</summary>
    public static GameObject CameraFadeAdd()
    {
        GameObject existing = GameObject.Find(CameraFadeName);
        if (existing != null)
        {
            return existing;
        }
        GameObject fade = new GameObject(CameraFadeName);
        // A GUITexture centred on the screen (viewport 0.5, 0.5) with scale 1 covers the screen.
        fade.transform.position = new Vector3(0.5f, 0.5f, DefaultCameraFadeDepth);
        fade.transform.localScale = new Vector3(1f, 1f, 1f);
        GUITexture texture = fade.AddComponent<GUITexture>();
        texture.color = new Color(0f, 0f, 0f, 0f);
        return fade;
    }

    /// <summary>Sets the drawing depth (transform z) of the camera fade.</summary>
    public static void CameraFadeDepth(int depth)
    {
        GameObject fade = FindCameraFade();
        if (fade == null)
        {
            return;
        }
        Vector3 position = fade.transform.position;
        fade.transform.position = new Vector3(position.x, position.y, depth);
    }

    /// <summary>Tweens the camera fade's alpha to "amount" (keys: amount, time, delay, easetype,
    /// looptype, oncomplete, ignoretimescale).</summary>
    public static void CameraFadeTo(Hashtable args)
    {
        GameObject fade = FindCameraFade();
        if (fade == null)
        {
            return;
        }
        Hashtable clean = Clean(args);
        if (!clean.ContainsKey("amount"))
        {
            Warn("CameraFadeTo needs an \"amount\".");
            return;
        }
        clean["alpha"] = clean["amount"];
        FadeTo(fade, clean);
    }

    public static void CameraFadeTo(float amount, float time)
    {
        CameraFadeTo(Hash("amount", amount, "time", time));
    }

    // ------------------------------------------------------------------ arguments

    /// <summary>Builds a Hashtable from key, value pairs.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        if (args == null)
        {
            return hash;
        }
        if (args.Length % 2 != 0)
        {
            Warn("Hash needs an even number of arguments (key, value pairs); the last one is ignored.");
        }
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] != null)
            {
                hash[args[i]] = args[i + 1];
            }
        }
        return hash;
    }

    // ------------------------------------------------------------------ audio

    /// <summary>
    /// Tweens the volume of the target's AudioSource to <paramref name="volume"/>. The game's own
    /// comments (MusicManager) read the two numbers after the volume as the fade time and the delay
    /// before it ("fades volume to 0 over 1 s after a 1.5 s delay", and DoCross waits 1.5 + 1 s),
    /// so that is how they are used here; pitch is left alone.
    /// </summary>
    public static void AudioTo(GameObject target, float volume, float time, float delay)
    {
        if (!CheckTarget(target, "AudioTo"))
        {
            return;
        }
        Hashtable args = Hash("volume", volume, "time", time, "delay", delay);
        Launch(target, Kind.Audio, args, delegate
        {
            AudioSource source = target.GetComponent<AudioSource>();
            if (source == null)
            {
                return delegate { };
            }
            float from = source.volume;
            return delegate (float e) { source.volume = e >= 1f ? volume : from + (volume - from) * e; };
        });
    }

    // ------------------------------------------------------------------ colour and fade

    public static void ColorTo(GameObject target, Color color, float time)
    {
        ColorTo(target, Hash("color", color, "time", time));
    }

    /// <summary>Tweens the colour of every material, GUIText and GUITexture of the target and its
    /// children to "color".</summary>
    public static void ColorTo(GameObject target, Hashtable args)
    {
        if (!CheckTarget(target, "ColorTo"))
        {
            return;
        }
        Hashtable clean = Clean(args);
        if (!(clean["color"] is Color))
        {
            Warn("ColorTo needs a \"color\".");
            return;
        }
        Color color = (Color)clean["color"];
        Launch(target, Kind.Color, clean, delegate { return ColorTween(target, false, color, 0f); });
    }

    public static void FadeTo(GameObject target, float alpha, float time)
    {
        FadeTo(target, Hash("alpha", alpha, "time", time));
    }

    /// <summary>Tweens only the alpha of every material, GUIText and GUITexture of the target and
    /// its children to "alpha".</summary>
    public static void FadeTo(GameObject target, Hashtable args)
    {
        if (!CheckTarget(target, "FadeTo"))
        {
            return;
        }
        Hashtable clean = Clean(args);
        if (!clean.ContainsKey("alpha"))
        {
            Warn("FadeTo needs an \"alpha\".");
            return;
        }
        float alpha = ToFloat(clean["alpha"], 0f);
        Launch(target, Kind.Color, clean, delegate { return ColorTween(target, true, new Color(0f, 0f, 0f, alpha), alpha); });
    }

    // ------------------------------------------------------------------ move

    /// <summary>Moves the target (world position) by "amount".</summary>
    public static void MoveAdd(GameObject target, Hashtable args)
    {
        if (!CheckTarget(target, "MoveAdd"))
        {
            return;
        }
        Hashtable clean = Clean(args);
        Vector3 amount;
        if (!TryVector(clean, "amount", out amount))
        {
            Warn("MoveAdd needs an \"amount\".");
            return;
        }
        Transform tr = target.transform;
        Launch(target, Kind.Move, clean, delegate
        {
            Vector3 from = tr.position;
            Vector3 to = Add(from, amount);
            return delegate (float e) { tr.position = Lerp(from, to, e); };
        });
    }

    /// <summary>Puts the target at "position" at once, then moves it back to where it was.</summary>
    public static void MoveFrom(GameObject target, Hashtable args)
    {
        if (!CheckTarget(target, "MoveFrom"))
        {
            return;
        }
        Hashtable clean = Clean(args);
        Vector3 from;
        if (!TryPosition(clean, out from))
        {
            Warn("MoveFrom needs a \"position\".");
            return;
        }
        Transform tr = target.transform;
        Vector3 to = tr.position;
        tr.position = from;
        Launch(target, Kind.Move, clean, delegate
        {
            return delegate (float e) { tr.position = Lerp(from, to, e); };
        });
    }

    /// <summary>Moves the target (world position) to "position".</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        if (!CheckTarget(target, "MoveTo"))
        {
            return;
        }
        Hashtable clean = Clean(args);
        Vector3 to;
        if (!TryPosition(clean, out to))
        {
            Warn("MoveTo needs a \"position\".");
            return;
        }
        Transform tr = target.transform;
        Launch(target, Kind.Move, clean, delegate
        {
            Vector3 from = tr.position;
            return delegate (float e) { tr.position = Lerp(from, to, e); };
        });
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("position", position, "time", time));
    }

    // ------------------------------------------------------------------ rotate

    /// <summary>Turns the target by "amount" euler degrees about its own axes.</summary>
    public static void RotateAdd(GameObject target, Hashtable args)
    {
        if (!CheckTarget(target, "RotateAdd"))
        {
            return;
        }
        Hashtable clean = Clean(args);
        Vector3 amount;
        if (!TryVector(clean, "amount", out amount))
        {
            Warn("RotateAdd needs an \"amount\".");
            return;
        }
        LaunchRotation(target, clean, amount);
    }

    public static void RotateAdd(GameObject target, Vector3 amount, float time)
    {
        RotateAdd(target, Hash("amount", amount, "time", time));
    }

    /// <summary>Turns the target by "amount" full turns (amount * 360 degrees) about its own axes.</summary>
    public static void RotateBy(GameObject target, Hashtable args)
    {
        if (!CheckTarget(target, "RotateBy"))
        {
            return;
        }
        Hashtable clean = Clean(args);
        Vector3 amount;
        if (!TryVector(clean, "amount", out amount))
        {
            Warn("RotateBy needs an \"amount\".");
            return;
        }
        LaunchRotation(target, clean, new Vector3(amount.x * 360f, amount.y * 360f, amount.z * 360f));
    }

    // ------------------------------------------------------------------ scale

    /// <summary>Grows the target's localScale by "amount".</summary>
    public static void ScaleAdd(GameObject target, Hashtable args)
    {
        if (!CheckTarget(target, "ScaleAdd"))
        {
            return;
        }
        Hashtable clean = Clean(args);
        Vector3 amount;
        if (!TryVector(clean, "amount", out amount))
        {
            Warn("ScaleAdd needs an \"amount\".");
            return;
        }
        Transform tr = target.transform;
        Launch(target, Kind.Scale, clean, delegate
        {
            Vector3 from = tr.localScale;
            Vector3 to = Add(from, amount);
            return delegate (float e) { tr.localScale = Lerp(from, to, e); };
        });
    }

    /// <summary>Tweens the target's localScale to <paramref name="scale"/>.</summary>
    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        if (!CheckTarget(target, "ScaleTo"))
        {
            return;
        }
        Transform tr = target.transform;
        Launch(target, Kind.Scale, Hash("time", time), delegate
        {
            Vector3 from = tr.localScale;
            return delegate (float e) { tr.localScale = Lerp(from, scale, e); };
        });
    }

    // ------------------------------------------------------------------ stab

    public static void Stab(GameObject target, AudioClip audioclip, float delay)
    {
        Stab(target, Hash("audioclip", audioclip, "delay", delay));
    }

    /// <summary>After "delay", plays "audioclip" once on the target's AudioSource (added if
    /// missing), at "volume" (default 1, set on the source as iTween does).</summary>
    public static void Stab(GameObject target, Hashtable args)
    {
        if (!CheckTarget(target, "Stab"))
        {
            return;
        }
        Hashtable clean = Clean(args);
        AudioClip clip = clean["audioclip"] as AudioClip;
        float volume = ToFloat(clean["volume"], 1f);
        // A stab is instant: only its delay counts.
        clean["time"] = 0f;
        Launch(target, Kind.Stab, clean, delegate
        {
            if (clip != null)
            {
                AudioSource source = target.GetComponent<AudioSource>();
                if (source == null)
                {
                    source = target.AddComponent<AudioSource>();
                }
                source.volume = volume;
                source.PlayOneShot(clip);
            }
            return null;
        });
    }

    // ------------------------------------------------------------------ stop

    /// <summary>Stops and removes every tween on the target (not its children); no oncomplete.</summary>
    public static void Stop(GameObject target)
    {
        if (target == null)
        {
            return;
        }
        Prune();
        foreach (iTween tween in live.ToArray())
        {
            if (tween.tweenTarget == target)
            {
                tween.Kill();
            }
        }
    }

    // ------------------------------------------------------------------ the component

    void Update()
    {
        if (finished)
        {
            return;
        }
        if (tweenTarget == null)
        {
            Kill();
            return;
        }
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!started)
        {
            tweenDelay -= delta;
            if (tweenDelay > 0f)
            {
                return;
            }
            // Time left over after the delay counts towards the tween.
            delta = -tweenDelay;
            started = true;
            beginning = this;
            apply = begin();
            beginning = null;
            if (apply == null)
            {
                Finish();
                return;
            }
        }

        if (tweenTime <= 0f)
        {
            apply(1f);
            Finish();
            return;
        }

        elapsed += delta;
        if (elapsed >= tweenTime)
        {
            if (loopType == LoopType.none)
            {
                apply(1f);
                Finish();
                return;
            }
            elapsed = elapsed % tweenTime;
            if (loopType == LoopType.pingPong)
            {
                reverse = !reverse;
            }
        }
        float fraction = elapsed / tweenTime;
        apply(Ease(reverse ? 1f - fraction : fraction));
    }

    void OnDestroy()
    {
        finished = true;
        live.Remove(this);
    }

    // Ends normally: the component goes, then "oncomplete" is sent to the target.
    private void Finish()
    {
        Kill();
        if (!string.IsNullOrEmpty(onComplete) && tweenTarget != null)
        {
            tweenTarget.SendMessage(onComplete, null, SendMessageOptions.DontRequireReceiver);
        }
    }

    // Ends without oncomplete (stopped, replaced or target gone).
    private void Kill()
    {
        finished = true;
        live.Remove(this);
        Destroy(this);
    }

    // ------------------------------------------------------------------ helpers

    private static void Launch(GameObject target, Kind kind, Hashtable args, Func<Action<float>> begin)
    {
        Hashtable clean = Clean(args);
        Prune();
        if (kind != Kind.Stab)
        {
            foreach (iTween running in live.ToArray())
            {
                if (running.tweenTarget == target && running.tweenKind == kind)
                {
                    running.Kill();
                }
            }
        }

        iTween tween = target.AddComponent<iTween>();
        tween.tweenTarget = target;
        tween.tweenKind = kind;
        tween.tweenTime = Math.Max(0f, ToFloat(clean["time"], 1f));
        tween.tweenDelay = Math.Max(0f, ToFloat(clean["delay"], 0f));
        tween.hasEase = TryEase(clean["easetype"], out tween.easeType);
        tween.loopType = ToLoopType(clean["looptype"]);
        tween.onComplete = clean["oncomplete"] as string;
        tween.ignoreTimeScale = ToBool(clean["ignoretimescale"], false);
        tween.begin = begin;
        live.Add(tween);
    }

    private static void LaunchRotation(GameObject target, Hashtable args, Vector3 degrees)
    {
        Transform tr = target.transform;
        Launch(target, Kind.Rotate, args, delegate
        {
            Quaternion from = tr.localRotation;
            // Rebuilt from the total angle each frame, so several full turns are kept.
            return delegate (float e)
            {
                tr.localRotation = from * Quaternion.Euler(degrees.x * e, degrees.y * e, degrees.z * e);
            };
        });
    }

    // Drops tweens whose component or target the engine has destroyed (Unity's null test).
    private static void Prune()
    {
        live.RemoveAll(delegate (iTween tween) { return tween == null || tween.finished || tween.tweenTarget == null; });
        foreach (object owned in new List<object>(colorOwner.Keys))
        {
            if ((GameObject)owned == null)
            {
                colorOwner.Remove(owned);
            }
        }
    }

    private float Ease(float t)
    {
        if (t <= 0f)
        {
            return 0f;
        }
        if (t >= 1f)
        {
            return 1f;
        }
        if (!hasEase)
        {
            // No easetype given: the callers were written against iTween, whose default curve is
            // easeOutExpo, so that curve (not in the EaseType enum the game uses) is the default.
            return 1f - (float)Math.Pow(2.0, -10.0 * t);
        }
        switch (easeType)
        {
            case EaseType.easeInCubic:
                return t * t * t;
            case EaseType.easeOutCubic:
                {
                    float u = 1f - t;
                    return 1f - u * u * u;
                }
            case EaseType.easeInOutSine:
                return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
            case EaseType.easeOutSine:
                return (float)Math.Sin(t * Math.PI / 2.0);
            default:
                return t;
        }
    }

    private sealed class ColorEntry
    {
        public Color From;
        public Color To;
        public Action<Color> Set;
        public GameObject Owner;
    }

    // Reads the colours of the target's and its children's renderer materials (all materials of
    // each renderer, TextMesh renderers included), GUIText materials and GUITextures.
    private static Action<float> ColorTween(GameObject target, bool alphaOnly, Color color, float alpha)
    {
        List<ColorEntry> entries = new List<ColorEntry>();
        HashSet<object> seen = new HashSet<object>(ReferenceEqualityComparer.Instance);

        iTween tween = beginning;
        Action<GameObject, Color, Action<Color>> add = delegate (GameObject owner, Color from, Action<Color> set)
        {
            Color to = alphaOnly ? new Color(from.r, from.g, from.b, alpha) : color;
            entries.Add(new ColorEntry { From = from, To = to, Set = set, Owner = owner });
            if (tween != null)
            {
                colorOwner[owner] = tween;
            }
        };
        Action<Renderer> addRenderer = delegate (Renderer renderer)
        {
            if (renderer == null || !seen.Add(renderer))
            {
                return;
            }
            Material[] materials = renderer.materials;
            if (materials == null)
            {
                return;
            }
            foreach (Material material in materials)
            {
                if (material != null && seen.Add(material))
                {
                    Material m = material;
                    add(renderer.gameObject, m.color, delegate (Color c) { m.color = c; });
                }
            }
        };

        foreach (Renderer renderer in target.GetComponentsInChildren<Renderer>())
        {
            addRenderer(renderer);
        }
        foreach (TextMesh textMesh in target.GetComponentsInChildren<TextMesh>())
        {
            if (textMesh != null)
            {
                addRenderer(textMesh.renderer);
            }
        }
        foreach (GUIText text in target.GetComponentsInChildren<GUIText>())
        {
            if (text == null)
            {
                continue;
            }
            Material material = text.material;
            if (material != null && seen.Add(material))
            {
                add(text.gameObject, material.color, delegate (Color c) { material.color = c; });
            }
        }
        foreach (GUITexture texture in target.GetComponentsInChildren<GUITexture>())
        {
            if (texture != null && seen.Add(texture))
            {
                GUITexture t = texture;
                add(t.gameObject, t.color, delegate (Color c) { t.color = c; });
            }
        }

        return delegate (float e)
        {
            foreach (ColorEntry entry in entries)
            {
                iTween last;
                if (tween != null && colorOwner.TryGetValue(entry.Owner, out last) && !ReferenceEquals(last, tween))
                {
                    continue;
                }
                entry.Set(e >= 1f ? entry.To : new Color(
                    entry.From.r + (entry.To.r - entry.From.r) * e,
                    entry.From.g + (entry.To.g - entry.From.g) * e,
                    entry.From.b + (entry.To.b - entry.From.b) * e,
                    entry.From.a + (entry.To.a - entry.From.a) * e));
            }
        };
    }

    private static GameObject FindCameraFade()
    {
        GameObject fade = GameObject.Find(CameraFadeName);
        if (fade == null)
        {
            Warn("add a camera fade with CameraFadeAdd() before using camera fading.");
        }
        return fade;
    }

    // Callers pass GameObject.Find results; a missing object is reported and skipped.
    private static bool CheckTarget(GameObject target, string method)
    {
        if (target == null)
        {
            Warn(method + " was given no target (null GameObject); nothing is tweened.");
            return false;
        }
        return true;
    }

    private static void Warn(string message)
    {
        Debug.LogWarning("iTween: " + message);
    }

    // Copy with lower-case string keys, as iTween reads its keys case-insensitively.
    private static Hashtable Clean(Hashtable args)
    {
        Hashtable clean = new Hashtable();
        if (args == null)
        {
            return clean;
        }
        foreach (DictionaryEntry entry in args)
        {
            string key = entry.Key as string;
            clean[key != null ? key.ToLowerInvariant() : entry.Key] = entry.Value;
        }
        return clean;
    }

    private static bool TryPosition(Hashtable args, out Vector3 position)
    {
        object value = args["position"];
        if (value is Transform)
        {
            position = ((Transform)value).position;
            return true;
        }
        return TryVector(args, "position", out position);
    }

    private static bool TryVector(Hashtable args, string key, out Vector3 vector)
    {
        object value = args[key];
        if (value is Vector3)
        {
            vector = (Vector3)value;
            return true;
        }
        vector = new Vector3(0f, 0f, 0f);
        return false;
    }

    private static float ToFloat(object value, float fallback)
    {
        if (value == null)
        {
            return fallback;
        }
        if (value is float)
        {
            return (float)value;
        }
        try
        {
            return Convert.ToSingle(value, CultureInfo.InvariantCulture);
        }
        catch (Exception)
        {
            return fallback;
        }
    }

    private static bool ToBool(object value, bool fallback)
    {
        if (value is bool)
        {
            return (bool)value;
        }
        bool parsed;
        if (value is string && bool.TryParse((string)value, out parsed))
        {
            return parsed;
        }
        return fallback;
    }

    private static bool TryEase(object value, out EaseType ease)
    {
        if (value is EaseType)
        {
            ease = (EaseType)value;
            return true;
        }
        if (value is string && Enum.TryParse<EaseType>((string)value, true, out ease))
        {
            return true;
        }
        ease = EaseType.linear;
        return false;
    }

    private static LoopType ToLoopType(object value)
    {
        if (value is LoopType)
        {
            return (LoopType)value;
        }
        LoopType loop;
        if (value is string && Enum.TryParse<LoopType>((string)value, true, out loop))
        {
            return loop;
        }
        return LoopType.none;
    }

    private static Vector3 Add(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    // Exact end value at e = 1, so finished tweens land precisely on their target.
    private static Vector3 Lerp(Vector3 a, Vector3 b, float e)
    {
        if (e >= 1f)
        {
            return b;
        }
        return new Vector3(a.x + (b.x - a.x) * e, a.y + (b.y - a.y) * e, a.z + (b.z - a.z) * e);
    }
}
