// Stand-in for the iTween tweening library, outside code that no registry serves: a small working
// replacement with only the calls that the game makes. Each call puts an iTween component on the target
// that eases its scale, position, rotation or renderer colour linearly to the goal over "time" seconds
// after "delay" seconds, then removes itself.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    string mstrProperty;
    float[] mfFrom;
    float[] mfTo;
    float mfDelay;
    float mfTime;
    float mfElapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        ScaleTo(target, Hash("x", scale.x, "y", scale.y, "z", scale.z, "time", time));
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, "scale", args, false);
    }

    // Starts from the given values and goes back to where the object stood.
    public static void MoveFrom(GameObject target, Hashtable args)
    {
        Launch(target, "position", args, true);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, "rotation", args, false);
    }

    public static void ColorTo(GameObject target, Color color, float time)
    {
        Launch(target, "color", Hash("r", color.r, "g", color.g, "b", color.b, "a", color.a, "time", time), false);
    }

    static void Launch(GameObject target, string strProperty, Hashtable args, bool bFrom)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.mstrProperty = strProperty;
        tween.mfTime = Get(args, "time", 1);
        tween.mfDelay = Get(args, "delay", 0);
        float[] fNow = tween.Read();
        float[] fGoal = (float[])fNow.Clone();
        string[] strKeys = strProperty == "color" ? new[] { "r", "g", "b", "a" } : new[] { "x", "y", "z" };
        for (int i = 0; i < strKeys.Length; i++)
        {
            fGoal[i] = Get(args, strKeys[i], fNow[i]);
        }
        tween.mfTo = fGoal;
        if (bFrom)
        {
            tween.mfFrom = fGoal;
            tween.mfTo = fNow;
            tween.Write(fGoal);
        }
    }

    static float Get(Hashtable args, string strKey, float fDefault)
    {
        return args.ContainsKey(strKey) ? System.Convert.ToSingle(args[strKey]) : fDefault;
    }

    void Update()
    {
        mfElapsed += Time.deltaTime;
        if (mfElapsed < mfDelay)
        {
            return;
        }
        // A tween to a goal starts from where the target stands once its delay is over.
        if (mfFrom == null)
        {
            mfFrom = Read();
        }
        float t = mfTime > 0 ? System.Math.Min(1, (mfElapsed - mfDelay) / mfTime) : 1;
        float[] fNow = new float[mfTo.Length];
        for (int i = 0; i < fNow.Length; i++)
        {
            fNow[i] = mfFrom[i] + (mfTo[i] - mfFrom[i]) * t;
        }
        Write(fNow);
        if (t >= 1)
        {
            Destroy(this);
        }
    }

    float[] Read()
    {
        if (mstrProperty == "color")
        {
            Color c = GetComponent<Renderer>().material.color;
            return new[] { c.r, c.g, c.b, c.a };
        }
        Vector3 v = mstrProperty == "scale" ? transform.localScale : mstrProperty == "position" ? transform.position : transform.eulerAngles;
        return new[] { v.x, v.y, v.z };
    }

    void Write(float[] f)
    {
        Vector3 v = new Vector3(f[0], f[1], f[2]);
        if (mstrProperty == "scale")
            transform.localScale = v;
        else if (mstrProperty == "position")
            transform.position = v;
        else if (mstrProperty == "rotation")
            transform.eulerAngles = v;
        else
            GetComponent<Renderer>().material.color = new Color(f[0], f[1], f[2], f[3]);
    }
}
