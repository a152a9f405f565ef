using UnityEngine;

/// <summary>
/// Moves and turns a transform from a start pose to an end pose between two times. An additive
/// animation adds the move and the turn to the pose the transform had when it was created.
/// </summary>
public class SolderaBasicAnimation : ISolderaAnimation
{
    private Transform target;
    private Vector3 startPosition;
    private Vector3 endPosition;
    private Vector3 startRotation;
    private Vector3 endRotation;
    private Vector3 basePosition;
    private Vector3 baseRotation;

    public SolderaBasicAnimation(int id, Transform target)
    {
        this.id = id;
        this.target = target;
    }

    public int id { get; private set; }

    public float startTime { get; private set; }

    public float endTime { get; private set; }

    public float duration { get { return endTime - startTime; } }

    public bool isAdditive { get; set; }

    public void create(float startTime, float endTime, Vector3 startPosition, Vector3 endPosition, Vector3 startRotation, Vector3 endRotation)
    {
        this.startTime = startTime;
        this.endTime = endTime;
        this.startPosition = startPosition;
        this.endPosition = endPosition;
        this.startRotation = startRotation;
        this.endRotation = endRotation;
        basePosition = target.localPosition;
        baseRotation = target.localRotation.eulerAngles;
    }

    /// <summary>
    /// Example: from 0 to 2 s, evaluating at 0.5 s puts the transform a quarter of the way.
    /// </summary>
    public void evaluate(float time)
    {
        float progress = (duration > 0f) ? Mathf.Clamp01((time - startTime) / duration) : 1f;
        Vector3 position = Vector3.Lerp(startPosition, endPosition, progress);
        Vector3 rotation = Vector3.Lerp(startRotation, endRotation, progress);
        target.localPosition = isAdditive ? basePosition + position : position;
        target.localEulerAngles = isAdditive ? baseRotation + rotation : rotation;
    }
}
