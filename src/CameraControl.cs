/*
 * Follows a target every LateUpdate in one of several modes: a non-player target, easing back to
 * the player, flight, weightless bounce, or normal follow with a horizontal dead zone and a
 * vertical threshold. Setting ChangeProjection asks for an animated switch between orthographic
 * and perspective. Update turns that request into a transition, and LateUpdate runs ChangeCamera
 * before the position update. targetPosition and wantedPosition persist between frames and are
 * shared by the follow methods.
 */
using System.Collections;
using UnityEngine;
using ZP.DB;
using ZPStudio;

public class CameraControl : MonoBehaviour
{
	public static CameraControl self;

	//以下参数是算法调节要用的
	[Header("摄像机调试位置")]
	public Vector3 adjustments;

	[Header("在摄像机返回玩家时的速度")]
	public float maxMoveDistance;

	[Header("当玩家在Y轴移动超过该值时摄像机跟随移动")]
	public float limitY;

	[Header("改变Y轴时的速度")]
	public float xDamping;

	[Header("当大于零时需要玩家移动了该距离后摄像机才会跟随移动")]
	public float fixInnerW = 0.0f;

	[HideInNormalInspector]
	public bool doFollow;
	[HideInNormalInspector]
	public bool backToPlayer;

	Vector3 curAdjust;
	Vector3 targetPosition;
	Vector3 wantedPosition;
	float yDis;
	float yMovement;

	[Header("改变摄像机Z轴位置")]
	public float CamDistance = -47;
	[HideInInspector]
	public float ProjectionChangeTime = 2;
	[HideInInspector]
	public bool ChangeProjection;
	bool _changing;

	//过度的比例，正交的Size，透视的FOV可以任选一个
	[HideInInspector]
	public float finalSize;
	[HideInInspector]
	public float startMoveSize;
	[HideInInspector]
	public float endMoveSize;
	float _currentT;
	bool changeCount;
	Matrix4x4 orthoMat;
	Matrix4x4 persMat;

	Transform target;
	Transform tr;

	//战斗相关特效
	[Header("渐晕透镜")]
	public MonoBehaviour vignet;
	[Header("全屏泛光")]
	public MonoBehaviour bloom;
	[Header("收集的星星")]
	public GameObject Star;

	public Transform Target { get => target; }
	bool isTestGame = false;

    void Awake()
    {
        self = this;
        tr = transform;
		doFollow = true;
		
		// Reading IsTestGame creates a ConfigManager when none exists and reports a test game, and
		// in that case player initialization and the active toggle are skipped.
		if (self != null && IsTestGame)
		{
			return;
		}
		InitPlayer.initPlayer();
		// Deactivating and then reactivating runs OnEnable again, so HandleCameraAction repeats
		// after the player is initialized.
		gameObject.SetActive(false);
		gameObject.SetActive(true);
    }
	IEnumerator delayInitPlayer()
	{
		yield return new WaitForSeconds(2);
	}

    private void OnDestroy()
    {
    }

    /// <summary>
    /// Unlike ChangeTarget, this also resets targetPosition and snaps the camera to the target plus
    /// adjustments, with no smoothing.
    /// </summary>
    public void SetTarget(GameObject obj)
	{
		target = obj.transform;
		targetPosition = target.position;
		tr.position = target.position + adjustments;
	}

	public void Update()
	{
		TurnChangeCamera();
	}

	void LateUpdate()
	{
		ChangeCamera();
		UpdateCameraPosition();
	}

	// move the camera
	void UpdateCameraPosition()
	{
		if (target == null || GameState.state == eGameState.dead
			|| GameState.state == eGameState.mission_complete || !doFollow)
			return;

		// A target other than the player gets an exact x and the vertical threshold only, and the
		// player modes below are skipped.
		if (target != PlayerControl.self.transform)
		{
			targetPosition = target.position;

			yDis = target.position.y - tr.position.y;
			if (Mathf.Abs(yDis) > limitY)
			{
				yMovement = yDis - Mathf.Sign(yDis) * limitY;
				targetPosition.y += yMovement;
				tr.position += Vector3.up * yMovement;
			}

			UpdataCamPos();
			tr.position = wantedPosition;
			return;
		}

		if (backToPlayer)
		{
			targetPosition = target.position;

			UpdataCamPos();
			tr.position = Vector3.MoveTowards(tr.position, wantedPosition, maxMoveDistance * Time.deltaTime);

			// Exact equality is reached because MoveTowards returns the destination itself once it
			// is within one step.
			if (tr.position == wantedPosition)
			{
				backToPlayer = false;
				if (BossTalkPanel.Instance != null && BossTalkPanel.Instance.gameObject.activeSelf)
				{
					WDebug.WLog("boss talk exist");
				}
				else
                {
					//没有对话框就弹出game running
					UIManager.instance.ShowPanel("game_running");
				}
			}

			return;
		}

		if (PlayerControl.self.flight.flightEnable)
		{
			UpdateFlightPosition();
			return;
		}

		if (PlayerControl.self.isWeightlessnessBounce && !PlayerControl.self.isGrounded)
		{
			UpdateWeightlessnessBouncePos();
			return;
		}

		UpdatePosition();
	}

	/// <summary>
	/// targetPosition.x moves only when the target leaves a band of fixInnerW on either side, and
	/// then it trails the target by fixInnerW. With fixInnerW 1 and targetPosition.x 0, a target at
	/// 1.5 sets it to 0.5. For y, with limitY 2, camera y 5 and target y 10, yMovement is 3, so the
	/// camera jumps to 8.
	/// </summary>
	void UpdatePosition()
	{
		if (target.position.x < targetPosition.x - fixInnerW)
		{
			targetPosition.x = target.position.x + fixInnerW;
		}
		else if (target.position.x > targetPosition.x + fixInnerW)
		{
			targetPosition.x = target.position.x - fixInnerW;
		}

		yDis = target.position.y - tr.position.y;
		if (Mathf.Abs(yDis) > limitY)
		{
			yMovement = yDis - Mathf.Sign(yDis) * limitY;
			targetPosition.y += yMovement;
			tr.position += Vector3.up * yMovement;
		}

		UpdataCamPos();
		tr.position = wantedPosition;
	}

	//失重状态下，摄像机直接跟随玩家的Y轴坐标
	public void UpdateWeightlessnessBouncePos()
	{
		if (target.position.x < targetPosition.x - fixInnerW)
		{
			targetPosition.x = target.position.x + fixInnerW;
		}
		else if (target.position.x > targetPosition.x + fixInnerW)
		{
			targetPosition.x = target.position.x - fixInnerW;
		}

		// Y copies the target directly, bypassing limitY and the smoothing lerp.
		targetPosition.y = target.position.y;

		wantedPosition = targetPosition + adjustments;
		tr.position = wantedPosition;
	}


	void UpdateFlightPosition()
	{
		// Lerp clamps its fraction, so an xDamping times deltaTime of 1 or more snaps the camera,
		// and anything smaller closes that share of the gap each frame, z included.
		wantedPosition = Vector3.Lerp(tr.position, target.position + adjustments, xDamping * Time.deltaTime);
		tr.position = wantedPosition;
	}

	/// <summary>
	/// Eases curAdjust toward adjustments and lerps y and z, but sets x outright to
	/// targetPosition.x plus curAdjust.x, so horizontal follow is smoothed only through the eased
	/// offset. Callers then assign wantedPosition to the camera.
	/// </summary>
	void UpdataCamPos()
	{
		curAdjust = Vector3.Lerp(curAdjust, adjustments, xDamping * Time.deltaTime);

		wantedPosition = Vector3.Lerp(tr.position, targetPosition + adjustments, xDamping * Time.deltaTime);
		wantedPosition.x = targetPosition.x + curAdjust.x;
	}

	public void OnGround(float _yAxis)
	{
		targetPosition.y = _yAxis;
	}

	/// <summary>
	/// z is zeroed so that only adjustments.z sets the depth that later lerps aim for.
	/// </summary>
	public void OnEntranceFinished()
	{
		targetPosition = tr.position;
		targetPosition.z = 0;
		doFollow = true;
	}

	private void OnEnable()
	{
		HandleCameraAction();
	}

	private void OnDisable()
	{ }

	private void HandleCameraAction()
	{
		// Both fields must be assigned in the Inspector, because this runs on every enable.
		vignet.enabled = false;
		bloom.enabled = false;
	}

	public void ChangeTarget(GameObject go)
	{
		target = go.transform;
	}


	/// <summary>
	/// With no ConfigManager present, the getter creates one on a new GameObject and sets
	/// isTestGame to true, and it stays true on later reads.
	/// </summary>
	public bool IsTestGame 
	{
		get {
			if (ConfigManager.Instance == null)
			{
				GameObject Config = new GameObject();
				Config.name = "ConfigManager";
				Config.AddComponent<ConfigManager>();
				isTestGame = true;
			}

			return isTestGame;
		}
	}

	private void ChangeCamera()
	{
		if (!_changing)
		{
			return;
		}

		// Each frame this briefly flips the mode and resets the projection to capture the other
		// mode's default matrix, then restores the flag so the matrix can be interpolated.
		// changeCount makes sure the starting mode's matrix is captured on the first frame only.
		bool isOrthographic = Camera.main.orthographic;

		if (isOrthographic)
		{
			if (!changeCount)
			{
				WDebug.WLog("改变摄像机位置");
				orthoMat = Camera.main.projectionMatrix;
				changeCount = true;
			}

			Camera.main.orthographic = !isOrthographic;
			Camera.main.ResetProjectionMatrix();
			persMat = Camera.main.projectionMatrix;
		}
		else
		{
			if (!changeCount)
			{
				persMat = Camera.main.projectionMatrix;
				WDebug.WLog("改变摄像机位置");
				changeCount = true;
			}

			Camera.main.orthographic = !isOrthographic;
			Camera.main.ResetProjectionMatrix();
			orthoMat = Camera.main.projectionMatrix;
		}

		WDebug.WLog("当前摄像机是否是正交模式", isOrthographic);

		Camera.main.orthographic = isOrthographic;

		// With ProjectionChangeTime 2 at 60 frames per second, each frame adds about 0.0083, so
		// the transition takes roughly 120 frames.
		_currentT += Time.deltaTime / ProjectionChangeTime;

		if (_currentT < 1f)
		{
			if (isOrthographic)
			{
				Camera.main.projectionMatrix = MatrixLerp(orthoMat, persMat, _currentT, true);
			}
			else
			{
				Camera.main.projectionMatrix = MatrixLerp(persMat, orthoMat, _currentT, false);
			}


		}
		else
		{
			// The mode flips for good only here, and the reset gives the camera the new mode's own
			// projection.
			_changing = false;
			changeCount = false;
			Camera.main.orthographic = !isOrthographic;
			Camera.main.ResetProjectionMatrix();

			WDebug.WLog("改变摄像机模式");
		}
	}

	/// <summary>
	/// A request made during a transition is dropped, not queued, and an accepted request restarts
	/// _currentT at 0.
	/// </summary>
	private void TurnChangeCamera()
	{
		//如果正在改变那么其他情况就不执行了。
		if (_changing)
		{
			ChangeProjection = false;
		}
		else if (ChangeProjection)
		{
			ChangeProjection = false;
			_changing = true;
			_currentT = 0;
		}
	}

	/// <summary>
	/// Lerps the matrix element by element, row by row. Leaving orthographic (isReset true) it
	/// lerps orthographicSize from startMoveSize to endMoveSize and holds fieldOfView at finalSize,
	/// and the other direction swaps those two roles.
	/// </summary>
	private Matrix4x4 MatrixLerp(Matrix4x4 from, Matrix4x4 to, float t, bool isReset = false)
	{
		t = Mathf.Clamp(t, 0.0f, 1.0f);

		Matrix4x4 _m = new Matrix4x4();
		_m.SetRow(0, Vector4.Lerp(from.GetRow(0), to.GetRow(0), t));
		_m.SetRow(1, Vector4.Lerp(from.GetRow(1), to.GetRow(1), t));
		_m.SetRow(2, Vector4.Lerp(from.GetRow(2), to.GetRow(2), t));
		_m.SetRow(3, Vector4.Lerp(from.GetRow(3), to.GetRow(3), t));

		if (isReset)
		{
			Camera.main.orthographicSize = Mathf.Lerp(startMoveSize, endMoveSize, t);

			Camera.main.fieldOfView = finalSize; 
		}
		else
		{
			Camera.main.fieldOfView = Mathf.Lerp(startMoveSize, endMoveSize, t);

			Camera.main.orthographicSize = finalSize;
		}

		return _m;
	}

}
