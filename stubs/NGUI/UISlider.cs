// Stand-in for the NGUI library's UISlider: a progress bar the player drags.
public class UISlider : UIProgressBar
{
}
