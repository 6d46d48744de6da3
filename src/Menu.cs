using UnityEngine;

public class Menu : MonoBehaviour
{

	Animator _animtor;
	CanvasGroup _cancvasGroup;

	public bool IsOpen {
		get { return _animtor.GetBool ("IsOpen"); }
		set { _animtor.SetBool ("IsOpen", value); }
	}

	public void Awake ()
	{
		_animtor = GetComponent<Animator> ();
		_cancvasGroup = GetComponent<CanvasGroup> ();
		
		RectTransform rect = GetComponent<RectTransform> ();
		// Stretches the panel to fill its parent by zeroing both offsets.
		rect.offsetMax = rect.offsetMin = new Vector2 (0,0);
	}

	public void ResetObject ()
	{
		gameObject.SetActive (false);
	}

	void Update ()
	{
		// Input is allowed only while layer 0 is in the "Open" state, so menus that are still
		// animating in or out or are closed cannot be clicked.
		if (!_animtor.GetCurrentAnimatorStateInfo (0).IsName ("Open")) {
			if (_cancvasGroup != null) {
				_cancvasGroup.blocksRaycasts = _cancvasGroup.interactable = false;
			}
		} else {
			if (_cancvasGroup != null) {
				_cancvasGroup.blocksRaycasts = _cancvasGroup.interactable = true;
			}
		}
	}
}
