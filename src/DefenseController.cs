using UnityEngine;

/// <summary>
/// A defence the ball can hit. explodeType 0 and 2 play a sound, 1 makes an explosion.
/// </summary>
public class DefenseController : MonoBehaviour {

	public int explodeType;
}
