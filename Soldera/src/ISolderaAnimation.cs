/// <summary>
/// Animation with an id and time range, sampled by evaluate, optionally additive.
/// </summary>
public interface ISolderaAnimation
{
	int id { get; }

	float startTime { get; }

	float endTime { get; }

	float duration { get; }

	void evaluate(float time);
	bool isAdditive { get; set;}
}
