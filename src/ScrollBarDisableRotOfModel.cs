using UnityEngine;

/// <summary>
/// Marks a GUI element that only slides a scroll bar, so dragging it does not rotate the model.
/// </summary>
public class ScrollBarDisableRotOfModel : MonoBehaviour
{
}
