/*
 * Scales its transform so a bitmap-font Text matches its set font size: when the Text's fontSize
 * differs from the cached size, it re-reads the size and the font's line height and applies a
 * uniform scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class BitmapFontScaling : MonoBehaviour
{
    [SerializeField]
    private int textSize = 0;
    private float bitmapFontOriginScale = 0;
    private Text targetText;

    public void Update()
    {
        if (targetText == null)
        {
            targetText = gameObject.GetComponent<Text>();
        }

        // Dynamic fonts size themselves, so only bitmap fonts are scaled.
        if (targetText == null || targetText.font == null || targetText.font.dynamic)
        {
            return;
        }

        if (targetText.fontSize != textSize)
        {
            GetFontSize();
            UpdateScale();
        }
    }

    private void GetFontSize()
    {
        textSize = targetText.fontSize;
        bitmapFontOriginScale = targetText.font.lineHeight;
    }

    private void UpdateScale()
    {
        float scale;

        if (textSize <= 0 || bitmapFontOriginScale <= 0)
        {
            scale = 1;
        }
        else
        {
            // E.g. fontSize 40 with line height 20 gives scale 2.
            scale = (float)textSize / bitmapFontOriginScale;
        }

        transform.localScale = new Vector3(scale, scale, scale);
    }
}
