/*
 * Holds default vectors for scale, rotation and offset effects, with a duration for each of 0.2
 * seconds.
 */
using UnityEngine;

public static class UIConstants
{
    #region Scale definition.

    public static readonly Vector3 UI_DEFAULT_SCALE = new Vector3(1.1f, 1.1f, 1.1f);
    public static readonly Vector3 UI_DEFAULT_ROTATION = new Vector3(0f, 0f, 3f);
    public static readonly Vector3 UI_DEFAULT_OFFSET = new Vector3(2f, 0f, 2f);
    public static readonly float UI_DEFAULT_SCALE_DURATION = 0.2f;
    public static readonly float UI_DEFAULT_ROTATION_DURATION = 0.2f;
    public static readonly float UI_DEFAULT_OFFSET_DURATION = 0.2f;

    #endregion
}
