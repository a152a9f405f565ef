/*
 * UI animation kinds, with NoAnimation as the zero default.
 */
namespace SOLDERA.UI
{
    public enum UIAnimationType
    {
        NoAnimation,
        ScaleAnimation,
        RotateAnimation,
        OffsetAnimation
    }
}
