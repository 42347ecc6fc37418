// Replacement for NGUI's UITexture: a widget that shows a texture; only the type and the widget's values are kept, nothing is drawn.
public class UITexture : UIBasicSprite
{
}
