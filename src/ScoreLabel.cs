/*
 * Floating "+score" label: init maps a world point through the main camera to the screen and then
 * through the UI camera onto the UI plane. Enabling the label starts a one-second, 20-unit rise,
 * after which it deactivates itself and becomes free again in ScoreList's pool.
 */
using UnityEngine;
using DG.Tweening;

public class ScoreLabel : MonoBehaviour 
{
	private Vector3 position;
	public UILabel label;
	
	void OnEnable()
	{
		MoveScore();
	}
	
	public void init(Vector3 pos, int score)
	{
		position = pos;
		
		label.text = "+" + score;
		
		Vector3 p = Camera.main.WorldToScreenPoint(position);
		Vector3 v = UICamera.currentCamera.ScreenToWorldPoint(p);
		v.z = 0;
		transform.position = v;
	}
	
	public void OnShowOver()
	{
		gameObject.SetActive(false);
	}
	
	private void MoveScore()
	{
		transform.DOLocalMoveY(transform.localPosition.y + 20, 1).OnComplete(delegate
		{
			OnShowOver();
		});
	}
}
