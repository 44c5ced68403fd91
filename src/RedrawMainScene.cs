/*
 * Holds content panel, scroll bar and scroll view references; Update is empty.
 */
using UnityEngine;


using UnityEngine.UI;

using ArabicSupport;

public class RedrawMainScene : MonoBehaviour {

	public GameObject contentPanel;
	public GameObject scrollBar;
	public GameObject scrollView;

	void Update() {

    }

}
