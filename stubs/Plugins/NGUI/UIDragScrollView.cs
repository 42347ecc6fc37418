// Replacement for NGUI's UIDragScrollView: names the scroll view that dragging this object would scroll; there is no dragging here.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}
