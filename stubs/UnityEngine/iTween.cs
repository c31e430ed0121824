// Stand-in for the iTween plug-in: Hash and ValueTo only. ValueTo goes linearly from "from" to "to"
// over "time" seconds of game time and, each frame, calls the method named by "onUpdate" on the
// target's components with the value, ending on "to". Easing is not applied.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.StartCoroutine(tween.Run(Convert.ToSingle(args["from"]), Convert.ToSingle(args["to"]), Convert.ToSingle(args["time"]), (string)args["onUpdate"]));
    }

    IEnumerator Run(float from, float to, float time, string onUpdate)
    {
        float elapsed = 0f;
        while (elapsed < time)
        {
            yield return null;
            elapsed += Time.deltaTime;
            object[] value = { from + (to - from) * Math.Min(elapsed / time, 1f) };
            foreach (Component component in gameObject.GetComponents<Component>())
            {
                component.GetType().GetMethod(onUpdate, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, new[] { typeof(float) })?.Invoke(component, value);
            }
        }
    }
}
