/*
 * Scales the attached GUITexture's pixel inset once on Awake by the global screen scale, and can
 * report the inset's center as an offset from the transform in screen fractions.
 */
using UnityEngine;

public class GUITextureScaler : MonoBehaviour {
    void Awake() {
        GlobalDefine.init();
        if (guiTexture) {
            float tempX = guiTexture.pixelInset.x * GlobalDefine.screenScale.x;
            float tempY = guiTexture.pixelInset.y * GlobalDefine.screenScale.y;
            float tempWidth = guiTexture.pixelInset.width * GlobalDefine.screenScale.x;
            float tempHeight = guiTexture.pixelInset.height * GlobalDefine.screenScale.y;

            guiTexture.pixelInset = new Rect(tempX, tempY, tempWidth, tempHeight);
        }
    }

    public Vector3 getCenterPos() {
        // The center in pixels is divided by the screen size: inset x 100 and width 200 on an
        // 800-wide screen give 200/800 = 0.25.
        float x = (guiTexture.pixelInset.width * 0.5f + guiTexture.pixelInset.x) / Screen.width;
        float y = (guiTexture.pixelInset.height * 0.5f + guiTexture.pixelInset.y) / Screen.height;
        return transform.position + new Vector3(x, y, 0);
    }

    private void scaleImg(Vector2 scale) {
        Rect rect = guiTexture.pixelInset;
        guiTexture.pixelInset = new Rect(rect.x * scale.x, rect.y * scale.y, rect.width * scale.x, rect.height * scale.y);
    }
}
