using UnityEngine;

/// <summary>
/// Moves a camera from a start position to an end one between two times, looking all along at a
/// point that moves from a start interest to an end one. An additive animation adds the move to
/// the position the camera had when it was created.
/// </summary>
public class SolderaBasicCameraAnimation : ISolderaAnimation
{
    private Transform target;
    private Vector3 startPosition;
    private Vector3 endPosition;
    private Vector3 startInterest;
    private Vector3 endInterest;
    private Vector3 basePosition;

    public SolderaBasicCameraAnimation(int id, Transform target)
    {
        this.id = id;
        this.target = target;
    }

    public int id { get; private set; }

    public float startTime { get; private set; }

    public float endTime { get; private set; }

    public float duration { get { return endTime - startTime; } }

    public bool isAdditive { get; set; }

    public void create(float startTime, float endTime, Vector3 startPosition, Vector3 endPosition, Vector3 startInterest, Vector3 endInterest)
    {
        this.startTime = startTime;
        this.endTime = endTime;
        this.startPosition = startPosition;
        this.endPosition = endPosition;
        this.startInterest = startInterest;
        this.endInterest = endInterest;
        basePosition = target.position;
    }

    public void evaluate(float time)
    {
        float progress = (duration > 0f) ? Mathf.Clamp01((time - startTime) / duration) : 1f;
        Vector3 position = Vector3.Lerp(startPosition, endPosition, progress);
        target.position = isAdditive ? basePosition + position : position;
        target.LookAt(Vector3.Lerp(startInterest, endInterest, progress));
    }
}
