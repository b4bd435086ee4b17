/*
 * Runs a delegate after a delay on a single coroutine host. Instance creates a GameObject carrying
 * this component on first access, and Play starts a coroutine on it that waits scaled time before
 * invoking the method.
 */
using UnityEngine;
using System.Collections;
class BackgroundWorker : MonoBehaviour
{
    public delegate void DelayRunMethod();

    private static BackgroundWorker instance = null;
    public static BackgroundWorker Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject();
                go.name = "BackgroundWorker";
                instance = go.AddComponent<BackgroundWorker>();
            }
            return instance;
        }
    }

    void Awake()
    {
        // set a non-null value for this object
        if (instance != null) instance = null;
        // Any newly awakened BackgroundWorker becomes the instance, including the one AddComponent
        // creates inside the getter.
        instance = this;
    }

    public void Play(float delay, DelayRunMethod method)
    {
        StartCoroutine(IEPlay(delay, method));
    }

    public IEnumerator IEPlay(float delay, DelayRunMethod method)
    {
        yield return new WaitForSeconds(delay);
        if (method != null)
            method();
        yield return null;
    }
}
