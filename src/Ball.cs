using UnityEngine;

/// <summary>
/// The player's ball. In Gameplay it turns to face lanes 0-3 (up, right, down, left), one step
/// every turnTime seconds. A touch while it faces the shown lane sends it to that lane's last
/// point, where it scores; a touch at a hidden lane, or the tile timer, bursts it.
/// </summary>
public class Ball : MonoBehaviour
{
	private static Ball ball;

	public enum BallState { Idle, Moving, Burst }
	public BallState currentBallState;

	public float turnTime = 0.25f;
	public float speed = 25f;

	int facing;
	int turn = 1;
	float turnElapsed;
	Vector3 target;

	public static Ball instance
	{
		get
		{
			if (ball == null)
			{
				ball = FindObjectOfType<Ball>();
			}

			return ball;
		}
	}

	void OnEnable()
	{
		InputManager.Instance.OnClicked += Touch;
	}

	void OnDisable()
	{
		InputManager.Instance.OnClicked -= Touch;
	}

	void Start()
	{
		PathManager.Instance.UpdatePath(transform);
	}

	void Update()
	{
		if (GameManager.Instance.CurrentState != GameManager.GameState.Gameplay)
			return;

		// The ball stays in the scene after bursting; ContinueButton replaces it.
		if (currentBallState == BallState.Burst)
		{
			GameManager.Instance.ChangeGameState(GameManager.GameState.GameOver);
		}
		else if (currentBallState == BallState.Moving)
		{
			Move();
		}
		else
		{
			Turn();
		}
	}

	public void ChangeRotation()
	{
		turn = -turn;
	}

	void Turn()
	{
		turnElapsed += Time.deltaTime;
		if (turnElapsed >= turnTime)
		{
			turnElapsed = 0f;
			facing = (facing + turn + 4) % 4;
			transform.rotation = Quaternion.Euler(0, 0, -90 * facing);
		}
	}

	/// <summary>
	/// Touches count in Gameplay once the tutorial is closed, while the ball is not moving.
	/// </summary>
	void Touch()
	{
		if (GameManager.Instance.CurrentState != GameManager.GameState.Gameplay || PlayerManager.instance.isFirstTime || currentBallState != BallState.Idle)
			return;

		GameObject lane = PathManager.Instance.paths[facing];
		if (lane.GetComponent<SpriteRenderer>().enabled)
		{
			target = lane.transform.GetChild(lane.transform.childCount - 1).position;
			currentBallState = BallState.Moving;
		}
		else
		{
			AudioManager.instance.PlaySound("Explode");
			currentBallState = BallState.Burst;
		}
	}

	void Move()
	{
		transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
		if (transform.position == target)
		{
			currentBallState = BallState.Idle;
			PlayerManager.instance.IncreaseScore();
			TimeManager.instance.ResetTime();
			PathManager.Instance.UpdatePath(transform);
			PathManager.Instance.DisablePath();
			PathManager.Instance.GeneratePath();
		}
	}
}
