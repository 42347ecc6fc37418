// Replacement for NGUI's UISlider: a progress bar the player can drag; here it is the progress bar's value and change list.
public class UISlider : UIProgressBar
{
}
