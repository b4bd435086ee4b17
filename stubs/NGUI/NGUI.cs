// Stand-in for NGUI: the widgets, the scale tweener, NGUITools and UICamera that the game uses.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color { get; set; } = Color.white;

	public virtual Texture mainTexture { get; set; }

	/// <summary>NGUI sizes the widget to its art here; the stand-in keeps no widget size, so there is nothing to change.</summary>
	public virtual void MakePixelPerfect()
	{
	}
}

public class UILabel : UIWidget
{
	public string text { get; set; }
}

public class UISprite : UIWidget
{
	public string spriteName { get; set; }
}

public class UITexture : UIWidget
{
}

public class UIButton : MonoBehaviour
{
}

/// <summary>
/// Plays once forward while enabled, on unscaled time as NGUI does by default, then disables itself.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	float factor;

	public void ResetToBeginning()
	{
		factor = 0;
		OnUpdate(0);
	}

	public void PlayForward()
	{
		enabled = true;
	}

	protected void Update()
	{
		factor = Mathf.Clamp01(factor + (duration > 0 ? Time.unscaledDeltaTime / duration : 1));
		OnUpdate(factor);
		if (factor >= 1)
			enabled = false;
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}

public static class NGUITools
{
	static AudioSource soundSource;

	/// <summary>Instantiates the prefab under the parent, on the parent's layer, at local zero with unit scale.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}

	/// <summary>Plays the clip once on a hidden kept AudioSource; null when there is no clip or the volume is too low.</summary>
	public static AudioSource PlaySound(AudioClip clip, float volume)
	{
		if (clip == null || volume <= 0.01f)
			return null;
		if (soundSource == null)
		{
			GameObject go = new GameObject("NGUI Sound");
			Object.DontDestroyOnLoad(go);
			soundSource = go.AddComponent<AudioSource>();
		}
		soundSource.PlayOneShot(clip, volume);
		return soundSource;
	}
}

public class UICamera : MonoBehaviour
{
	public static Camera currentCamera;

	void Awake()
	{
		currentCamera = GetComponent<Camera>();
	}
}
