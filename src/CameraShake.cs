using UnityEngine;

/// <summary>
/// Jitters the main camera in its xy plane around the local position it had at Start; a timed
/// shake and the perma shake can overlap, and the stronger of the two wins.
/// </summary>
public class CameraShake : MonoBehaviour {

	private static CameraShake instance;

	Vector3 restPosition;
	float shakeTime;
	float shakeAmount;
	bool permaShake;
	float permaAmount;

	public static CameraShake Instance {
		get { return instance; }
	}

	void Awake () {
		instance = this;
	}

	void Start () {
		restPosition = transform.localPosition;
	}

	/// <summary>
	/// A shake arriving while another runs keeps the longer remaining time and the larger amount.
	/// </summary>
	public void Shake (float duration, float amount) {
		shakeAmount = (shakeTime > 0f) ? Mathf.Max(shakeAmount, amount) : amount;
		shakeTime = Mathf.Max(shakeTime, duration);
	}

	public void StartPermaShake (float amount) {
		permaShake = true;
		permaAmount = amount;
	}

	public void StopPermaShake () {
		permaShake = false;
	}

	void Update () {
		// Counted down first, so the camera jitters exactly while less than duration has passed.
		if (shakeTime > 0f) {
			shakeTime -= Time.deltaTime;
		}
		float amount = (shakeTime > 0f) ? shakeAmount : 0f;
		if (permaShake) {
			amount = Mathf.Max(amount, permaAmount);
		}
		if (amount > 0f) {
			Vector2 offset = Random.insideUnitCircle * amount;
			transform.localPosition = restPosition + new Vector3(offset.x, offset.y, 0f);
		} else {
			transform.localPosition = restPosition;
		}
	}
}
