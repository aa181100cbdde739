using UnityEngine;

/// <summary>
/// The background behind the tiles. It turns slowly, steps to the next palette colour on each
/// colour change and turns the other way on each rotation change.
/// </summary>
public class BackgroundManager : MonoBehaviour
{
	private static BackgroundManager backgroundManager;

	public SpriteRenderer background;
	public Color32[] palette;
	public Color32 newColor;
	public float turnSpeed = 5f;

	int colour;

	public static BackgroundManager instance
	{
		get
		{
			if (backgroundManager == null)
			{
				backgroundManager = FindObjectOfType<BackgroundManager>();
			}

			return backgroundManager;
		}
	}

	void OnEnable()
	{
		WorldManager.instance.ChangeColour += ChangeColour;
		WorldManager.instance.ChangeRotation += ChangeRotation;
	}

	void Start()
	{
		newColor = palette[0];
		background.color = newColor;
	}

	void Update()
	{
		float angle = background.transform.rotation.eulerAngles.z + turnSpeed * Time.deltaTime;
		background.transform.rotation = Quaternion.Euler(0, 0, angle);
	}

	void ChangeColour()
	{
		colour = (colour + 1) % palette.Length;
		newColor = palette[colour];
		background.color = newColor;
	}

	void ChangeRotation()
	{
		turnSpeed = -turnSpeed;
	}
}
