/*
 * Each time the component is enabled, it builds a fresh basic animation over its transform from
 * the inspector start and end positions and rotations, evaluates it at the controller's current
 * timer and registers it with the animation controller. Disabling unregisters that animation.
 */
using UnityEngine;

public class SolderaBasicAnimationComponent : SolderaAnimationComponent
{
    public Vector3 startPosition;
    public Vector3 endPosition;

    public Vector3 startRotation;
    public Vector3 endRotation;

    private SolderaBasicAnimation animator;

    public bool isAdditive;

    void OnEnable()
    {
        init(SolderaAnimationController.timer);
    }

    void OnDisable()
    {
        SolderaAnimationController.unregisterAnimation(this.animator);
    }

    public override void init(float time)
    {
        this.animator = new SolderaBasicAnimation(this.GetInstanceID(), this.transform);
        this.animator.create(this.startTime, this.endTime, this.startPosition, this.endPosition, this.startRotation, this.endRotation);
        this.animator.isAdditive = this.isAdditive;

        this.animator.evaluate(time);
        SolderaAnimationController.registerAnimation(this.animator);
    }
}
