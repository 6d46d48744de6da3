/*
 * Animated UI panel whose open state lives in the Animator's "IsOpen" bool, accepting input only
 * while layer 0 is in the "Open" state.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{

	Animator _animator;
	CanvasGroup _canvasGroup;

	public bool IsOpen {
		get { return _animator.GetBool ("IsOpen"); }
		set { _animator.SetBool ("IsOpen", value); }
	}

	public void Awake ()
	{
		_animator = GetComponent<Animator> ();
		_canvasGroup = GetComponent<CanvasGroup> ();
		
		RectTransform rect = GetComponent<RectTransform> ();
		// Zeroing both offsets makes the panel's edges match its anchors.
		rect.offsetMax = rect.offsetMin = new Vector2 (0,0);
	}

	public void ResetObject ()
	{
		gameObject.SetActive (false);
	}

	void Update ()
	{
		if (!_animator.GetCurrentAnimatorStateInfo (0).IsName ("Open")) {
			if (_canvasGroup != null) {
				_canvasGroup.blocksRaycasts = _canvasGroup.interactable = false;
			}
		} else {
			if (_canvasGroup != null) {
				_canvasGroup.blocksRaycasts = _canvasGroup.interactable = true;
			}
		}
	}
}
