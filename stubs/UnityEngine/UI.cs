// Stand-in for the Unity engine's UI (UnityEngine.UI): the controls the scripts use, with just
// the members they use. Written for this project from the engine's documented behaviour.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class UIBehaviour : MonoBehaviour
	{
	}

	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
	}

	public class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		public string text = string.Empty;
		public Font font;
		public TextAnchor alignment;
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;

		public Image image { get { return GetComponent<Image>(); } }

		/// <summary>
		/// Interactable, enabled and active, with no CanvasGroup above it that blocks input.
		/// </summary>
		public bool IsInteractable()
		{
			if (!interactable || !isActiveAndEnabled) return false;
			for (Transform t = transform; t != null; t = t.parent)
			{
				CanvasGroup group = t.GetComponent<CanvasGroup>();
				if (group != null && group.enabled && (!group.interactable || !group.blocksRaycasts)) return false;
			}
			return true;
		}
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		internal override void OnCloned(Component original)
		{
			onClick = onClick.Copy<ButtonClickedEvent>();
		}
	}

	public class Slider : Selectable
	{
		public float value;
	}

	public class Scrollbar : Selectable
	{
		public float value;
	}

	public class ScrollRect : UIBehaviour
	{
	}
}
