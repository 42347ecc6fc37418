// Replacement for NGUI's UIScrollBar: the slider beside a scroll view; here it is the slider's value and change list.
public class UIScrollBar : UISlider
{
}
