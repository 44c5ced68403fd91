using UnityEngine;
public class LevelLabelsAnimations : MonoBehaviour {
	
	public AnimationClip levelLabelClip;
	public GameObject imageLabelAnimation;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Does nothing when imageLabelAnimation is unassigned. The clip must be one added to that
	/// object's Animation component.
	/// </summary>
	public void PlayStageLabelAnimation(){
		if (imageLabelAnimation) {
			imageLabelAnimation.GetComponent<Animation>().Play(levelLabelClip.name);
		}
	}
}
