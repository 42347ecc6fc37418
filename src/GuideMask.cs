/*
 * Tutorial mask made of four sprites laid around a centre rectangle, leaving that rectangle open
 * as a hole. init records the screen size in UI units and sets the hole, which redraws the four
 * strips in design-resolution coordinates centred on the origin. setVisible tints the strips.
 * Every change is skipped while any strip lacks a sprite, an atlas or a sprite name.
 */
using UnityEngine;

public class GuideMask : MonoBehaviour
{
    public UISprite edgeL;
    public UISprite edgeR;
    public UISprite edgeU;
    public UISprite edgeD;

    public GuideMask()
    {
    }

    private Rect totalRect;
    private Rect centerRect;

    private void setTotalRect(Rect r) {
        totalRect = r;
    }

    private void setCenterRect(Rect r) {
        centerRect = r;
        refreshSprites();
    }

    public void init(Rect rect) {
        // Dividing by uiToScreenScale turns screen pixels into UI units.
        setTotalRect(new Rect(0, 0, Screen.width / GameRoot.uiToScreenScale, Screen.height/ GameRoot.uiToScreenScale));
        setCenterRect(rect);
    }

    //获得四个面板的Rect
    private void refreshSprites() {
        if(!isSpriteReady()) {
            return;
        }
        // With design width W and height H, the left and right strips cover the hole's height from
        // the screen edge to the hole; for example, a hole starting at x=-50 gives a left strip
        // W/2-50 wide. The up and down strips span the full width, from the hole to the top and
        // bottom edges.
        edgeL.SetRect(-GameConstants.DISIGN_RESOLUTION_FOR_UI_WIDTH / 2, centerRect.yMin,
            centerRect.xMin + GameConstants.DISIGN_RESOLUTION_FOR_UI_WIDTH / 2, centerRect.yMax - centerRect.yMin);
        edgeU.SetRect(-GameConstants.DISIGN_RESOLUTION_FOR_UI_WIDTH / 2, centerRect.yMax,
            GameConstants.DISIGN_RESOLUTION_FOR_UI_WIDTH, GameConstants.DISIGN_RESOLUTION_FOR_UI_HEIGHT / 2 - (centerRect.yMax));
        edgeR.SetRect(centerRect.xMax, centerRect.yMin,
            GameConstants.DISIGN_RESOLUTION_FOR_UI_WIDTH / 2- (centerRect.xMax), centerRect.yMax - centerRect.yMin);
        edgeD.SetRect(-GameConstants.DISIGN_RESOLUTION_FOR_UI_WIDTH / 2, -GameConstants.DISIGN_RESOLUTION_FOR_UI_HEIGHT / 2, 
            GameConstants.DISIGN_RESOLUTION_FOR_UI_WIDTH, centerRect.yMin + GameConstants.DISIGN_RESOLUTION_FOR_UI_HEIGHT / 2);
    }

    public bool isSpriteReady() {
        UISprite[] sprites = {edgeL, edgeR, edgeU, edgeD};
        foreach(UISprite sp in sprites) {
            if(sp == null || sp.atlas == null || sp.spriteName == string.Empty) {
                Debug.Log("sprites not ready");
                return false;
            }
        }
        return true;
    }

    public void setVisible(bool visible) {
        if(!isSpriteReady()) {
            return;
        }
        UISprite[] sprites = {edgeL, edgeR, edgeU, edgeD};
        Color c;
        if(visible) {
            // Both states are nearly transparent; visible only doubles the alpha, from 0.01 to
            // 0.02.
            c = new Color(1,1,1, 0.02F);
        }else {
            c = new Color(1,1,1, 0.01F);
        }
        foreach(UISprite sp in sprites) {
            sp.color = c;
        }
    }

    void OnEnabled() {
        setTotalRect(new Rect(0, 0, Screen.width, Screen.height));
    }
}
