using UnityEngine;

public class MirrCamera : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        MirrorFlipCamera(this.gameObject.GetComponent<Camera>());
    }

    /// <summary>
    /// Negating X in the projection mirrors the image horizontally. This also reverses triangle
    /// winding as seen by back-face culling, so culling is inverted while this camera renders.
    /// </summary>
    void MirrorFlipCamera(Camera camera)
    {
        Matrix4x4 mat = camera.projectionMatrix;
        mat *= Matrix4x4.Scale(new Vector3(-1, 1, 1));
        camera.projectionMatrix = mat;
    }

    void OnPreRender()
    {
        GL.invertCulling = true;
    }

    void OnPostRender()
    {
        GL.invertCulling = false;
    }

}
