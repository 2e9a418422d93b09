using UnityEngine;

public class TargetFrameRate : MonoBehaviour
{
	public int target = 30;


	void Start ()
	{
		// We need to disable vsync or our application will never exceed 60,

		//   this is normal.
		QualitySettings.vSyncCount = 0;
	}

	void Update ()
	{
		// Reapplied every frame, so changing target at runtime takes effect.
		if (target != Application.targetFrameRate)
			Application.targetFrameRate = target;
	}
}
