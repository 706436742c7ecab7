/*
 * Blends two rectangles by interpolating their minimum corner and their size separately with the
 * same factor t, which Mathf.Lerp clamps to 0..1.
 */
using UnityEngine;

public static class ScreenFaderUtility {
    public static Rect Lerp(Rect from, Rect to, float t) {
        return new Rect(
            Mathf.Lerp(from.xMin, to.xMin, t),
            Mathf.Lerp(from.yMin, to.yMin, t),
            Mathf.Lerp(from.width, to.width, t),
            Mathf.Lerp(from.height, to.height, t)
        );
    }
}
