using UnityEngine;

/// <summary>
/// A scene animation between startTime and endTime on the shared SolderaAnimationController clock.
/// Every frame it lets the controller advance (once per frame, however many components there are).
/// </summary>
public abstract class SolderaAnimationComponent : MonoBehaviour
{
    public float startTime;
    public float endTime;

    /// <summary>
    /// Builds the animation, sets the pose for the given controller time and registers it.
    /// </summary>
    public abstract void init(float time);

    void Update()
    {
        SolderaAnimationController.update();
    }
}
