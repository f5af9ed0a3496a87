/*
 * Spawns short-lived particle effects from prefabs at the world position of a UI RectTransform.
 * Each effect is instantiated with no rotation and scheduled for destruction after a fixed time.
 * The component is a DontDestroyOnLoad singleton set up the same way as GameManager.
 */
#region Import Statements

using UnityEngine;
#endregion

public class ParticleManager : MonoBehaviour {
	#region Inspector variables
	public GameObject sparkle;
	public GameObject pinkSparkle;
	public GameObject levelComplete;
	public GameObject hitItSparkle;
	public GameObject smoke;
	#endregion

	#region Private variables
	static ParticleManager _instance = null;
	#endregion

	#region Public Methods
	public static ParticleManager instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<ParticleManager>();

				DontDestroyOnLoad(_instance.gameObject);
			}

			return _instance;
		}
	}
	#endregion

	#region MonoBehaviour methods
	void Awake () 
	{
        if (_instance == null) {
			_instance = this;

			DontDestroyOnLoad(this);
		} else {
			if (this != _instance) {
				Destroy(gameObject);

                // Stops Awake for the duplicate, which Destroy removes only at the end of the
                // frame.
                return;
			}
		}
	}
	#endregion

	#region Private Methods
	#endregion

	#region Public Methods
	/// <summary>
	/// Selects the prefab by an exact, case-sensitive id. Any other id, including one for the hit
	/// sparkle, spawns nothing.
	/// </summary>
	public void ShowParticle (RectTransform particlePosition, string id)
	{
		Vector3	positionFinal = particlePosition.transform.position;

		switch (id) {
			case "sparkle":
				GameObject	finalSparkle		= Instantiate(sparkle, positionFinal, Quaternion.identity);

				// Sparkle, pink sparkle and level complete effects last 2 seconds; smoke lasts 0.3
				// seconds.
				Destroy(finalSparkle, 2.0f);
				break;
			case "pinkSparkle":
				GameObject	finalPinkSparkle	= Instantiate(pinkSparkle, positionFinal, Quaternion.identity);

				Destroy(finalPinkSparkle, 2.0f);
				break;
			case "levelComplete":
				GameObject	finalCompleteFeedback	= Instantiate(levelComplete, positionFinal, Quaternion.identity);

				Destroy(finalCompleteFeedback, 2.0f);
				break;
			case "smoke":
				GameObject	finalSmokeFeedback	= Instantiate(smoke, positionFinal, Quaternion.identity);

				Destroy(finalSmokeFeedback, 0.3f);
				break;
		}
	}

	/// <summary>
	/// Returns the instance so the caller can move or reparent it, but Destroy still removes it
	/// after 1 second.
	/// </summary>
	public GameObject GenerateHitParticles (RectTransform particlePosition)
	{
		Vector3	positionFinal = particlePosition.transform.position;

		GameObject	finalSparkle		= Instantiate(hitItSparkle, positionFinal, Quaternion.identity);

		Destroy(finalSparkle, 1.0f);

		return finalSparkle;
	}

	#endregion
}
