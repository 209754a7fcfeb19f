using UnityEngine;

/// <summary>
/// Follows the entrance focus transform with height and yaw damping, and switches to the enemy
/// focus when the level camera state says so.
/// </summary>
public class EntranceCamera : MonoBehaviour {


	public Transform target;
	private float currentDistance;
	public bool shouldTrack;
	public Transform enemyPlayer;
	public Transform ownPlayer;
	public Transform centralPath;
	public bool isEnemyActive;

	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;

	private float countTimer = 100.0f;
	public static EntranceCamera instance;
	public float defaultDistance;
	public float defaultHeight;
	public bool changeDistance;
	public float Distance_2nd = -10f;

    void Start()
    {
        // Only the first instance registers; a later one keeps running but is never reachable
        // through the static field.
        if (instance == null)
        {
            instance = this;
        }
        // Captured before any change so the per-frame reset below can restore the inspector
        // values.
        defaultDistance = distance;
        defaultHeight = height;
        target = GameObject.FindGameObjectWithTag("EntrancePlayerFocus").transform;
        // Turns the focus to face -170 degrees so the camera, which sits behind along its forward
        // axis, ends up roughly in front of the player.
        target.localEulerAngles = new Vector3(target.localEulerAngles.x, -170, target.localEulerAngles.z);

        ownPlayer = target;
    }

    public void ChangeTheDistance()
    {
        changeDistance = true;
    }

    void LateUpdate()
	{
		if (!isEnemyActive)
		{
			if (target == null)
			{
				// The fallback looks up a different tag from the one used in Start; it throws if
				// no object carries it.
				target = GameObject.FindGameObjectWithTag("PlayerCamerFocus").transform;
			}

            if (changeDistance)
            {
                
            }
            else
            {
                distance = defaultDistance;
                height = defaultHeight;

            }
		}
	    else if (isEnemyActive)
        {
            if (enemyPlayer == null)
            {
                
            }

            if (changeDistance)
            {
            }
            else
            {
                distance = defaultDistance;
                height = defaultHeight;

            }
        }

		switch (LevelManager.cameraState)
		{
			// Initial game
			case LevelManager.GameCameraState.PLAYING:
				// PLAYING only lasts one frame here: it is promoted to OWN_FOCUS and following
				// starts on the next LateUpdate.
				LevelManager.cameraState = LevelManager.GameCameraState.OWN_FOCUS;
				break;
			// Own player focus
			case LevelManager.GameCameraState.OWN_FOCUS:
				smoothFollow(target, distance, height, heightDamping, rotationDamping);
				break;
			case LevelManager.GameCameraState.ENEMY_FOCUS:
				if (enemyPlayer == null)
				{
					enemyPlayer = GameObject.FindGameObjectWithTag("EntranceEnemyFocus").transform;
				}
				if (enemyPlayer != null)
				{
					// The enemy view always uses a fixed distance of 4 instead of the distance
					// field.
					smoothFollow(enemyPlayer, 4, height, heightDamping, rotationDamping);
				}
				break;
		}
	}

	void smoothFollow(Transform target, float distance, float height, float heightDamping, float rotationDamping)
	{
		// Calculate the current rotation angles
		var wantedRotationAngle = target.eulerAngles.y;
		var wantedHeight = target.position.y + height;

		var currentRotationAngle = transform.eulerAngles.y;
		var currentHeight = transform.position.y;

		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

		// Damp the height
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// currentDistance is the distance actually applied. It grows at 5 units per second up to the
		// wanted distance and shrinks at 2 per second only once it is over by more than 0.5. With
		// distance 10 it reaches 10 in about 2 seconds; if it is then asked for 4, it shrinks from
		// 10 to 4.5 in about 2.75 seconds and then snaps to 4.
		if (currentDistance < distance)
		{
			currentDistance += Time.deltaTime * 5;
		}
		else if (currentDistance > distance + 0.5f)
		{
			currentDistance -= Time.deltaTime * 2;
		}
		else
		{
			currentDistance = distance;
		}
		// The offset points back along the damped yaw, so the camera swings behind the target
		// gradually instead of jumping.
		transform.position -= (currentRotation * Vector3.forward) * currentDistance;

		// Set the height of the camera
		transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

		// Always look at the target
		transform.LookAt(target, Vector3.up);
	}
}
