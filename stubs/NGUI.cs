// Stand-in for the NGUI user interface kit: only the members that src/ calls. Nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIRoot : MonoBehaviour
{
	public float pixelSizeAdjustment = 1;
}

public static class RealTime
{
	// The unscaled length of the last frame, set by the frame loop.
	public static float deltaTime;
}
