/*
 * From the component's context menu, copies world position, world rotation and local scale from
 * each copyedTransform entry onto the copyTransform entry at the same index.
 */
using UnityEngine;

public class CopyTransframEditor : MonoBehaviour {

    
    [Header("复制的控件")]
    public Transform[] copyTransform;
    [Header("被复制的控件")]
    public Transform[] copyedTransform;


        // Use this for initialization
        void Start () {

    }

    // Update is called once per frame
    void Update () {
        
    }
    [ContextMenu("开始拷贝")]
    void Copy()
    {
            Debug.Log(copyTransform.Length + string.Empty + copyedTransform.Length);
        // The loop runs over copyTransform, so copyedTransform needs at least as many entries.
        for (int i = 0; i < copyTransform.Length; i++)
        {
            copyTransform[i].position = copyedTransform[i].position;
            copyTransform[i].localScale = copyedTransform[i].localScale;
            copyTransform[i].rotation = copyedTransform[i].rotation;
        }
    }
}
