using UnityEngine;
using DG.Tweening;

/// <summary>
/// A pooled HUD effect (coin, score, heart, star, nut) that flies to its HUD counter and then
/// hides itself so the pool can reuse it.
/// </summary>
public class CoinEffect : MonoBehaviour
{
    /// <summary>The HUD counter to fly to.</summary>
    public Transform target;
    public float flyTime = 0.6f;
    /// <summary>How far, in local units, the coins of a burst scatter around the start.</summary>
    public float spread = 40f;

    /// <summary>
    /// Starts at its pool spot (local zero). isBurst is true for each coin of a burst of several,
    /// which start scattered by up to spread so they do not fly as one.
    /// </summary>
    public void Init(bool isBurst)
    {
        transform.localPosition = isBurst ? new Vector3(Random.Range(-spread, spread), Random.Range(-spread, spread), 0) : Vector3.zero;
        Fly();
    }

    /// <summary>
    /// Starts at the HUD point over the world position from.
    /// </summary>
    public void Init(Vector3 from)
    {
        Vector3 p = UICamera.currentCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(from));
        p.z = 0;
        transform.position = p;
        Fly();
    }

    public void Reset()
    {
        transform.DOKill();
        gameObject.SetActive(false);
    }

    void Fly()
    {
        transform.DOKill();
        transform.DOMove(target.position, flyTime).SetEase(Ease.OutQuad).OnComplete(delegate
        {
            gameObject.SetActive(false);
        });
    }
}
