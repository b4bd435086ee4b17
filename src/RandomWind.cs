/*
 * Applies a small horizontal wind force to every spring bone listed on this GameObject's
 * SpringManager while an on-screen toggle is checked.
 */
using UnityEngine;

/**
 *  SpringManagerに風が吹いているのだーと教える。
 */
public class RandomWind : MonoBehaviour
{
    private SpringBone[] springBones;

    void Start()
    {
        springBones = GetComponent<SpringManager>().springBones;
    }

    private bool isChecked = true;

    void Update()
    {
        var randomForce = Vector3.zero;

        if (isChecked) {
            // Perlin noise of roughly 0 to 1, scaled to about 0.01 at most along x.
            randomForce = new Vector3(Mathf.PerlinNoise(Time.time, 0) * 0.01f, 0, 0);
        }

        for (var i = 0; i < springBones.Length; i++) {
            springBones[i].springForce = randomForce;
        }
    }

    void OnGUI()
    {
        var rect = new Rect(10, 10, 400, 30);
        isChecked = GUI.Toggle(rect, isChecked, "Wind!");
    }

}
