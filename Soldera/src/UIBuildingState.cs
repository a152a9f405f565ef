/*
 * Gives an NGUI building sprite one of three looks, each made of a material loaded from Resources
 * and a tint color, and applies the change later in Update. SetState only records the new state
 * and raises a dirty flag. Update then copies the matching color and material onto every UISprite
 * on the same GameObject. Awake must run first, because it loads the materials and switches those
 * sprites to custom materials.
 */
using UnityEngine;

public class UIBuildingState : MonoBehaviour
{
	public enum State
	{
		Active,
		ActiveWithBorder,
		Deactive,
	}

	private Transform root;

	public State state = State.Active;
	private State lastState = State.Active;

    private Material activeMaterial;
	private Material activeWithBorderMaterial;
    private Material deactiveMaterial;

    /// <summary>
    /// Starts true so that the first Update applies the initial state even though state and
    /// lastState match.
    /// </summary>
    private bool isShouldUpdate = true;
    
	// Use this for initialization
    public void Awake()
	{
		root = gameObject.transform;

		activeMaterial = Resources.Load("Materials/Building/NGUIBuildingActive", typeof(Material)) as Material;
		activeWithBorderMaterial = Resources.Load("Materials/Building/NGUIBuildingActiveWithBorder", typeof(Material)) as Material;
		deactiveMaterial = Resources.Load("Materials/Building/NGUIBuildingDeactive", typeof(Material)) as Material;

		UISprite[] sprites = root.GetComponents<UISprite>();
		foreach (UISprite sprite in sprites)
		{
			sprite.useCustomMaterial = true;
		}
    }

	public void Start()
    {
    }

	public State GetState()
	{
		return state;
	}

	public void SetState(State state)
	{
		lastState = this.state;
		this.state = state;

		isShouldUpdate = true;
	}

	/// <summary>
	/// Active, and any value not matched above, falls back to the active material.
	/// </summary>
	private Material GetMaterial(State state)
	{
		if (state == State.ActiveWithBorder)
		{
			return activeWithBorderMaterial;
		}
		else
		if (state == State.Deactive)
		{
			return deactiveMaterial;
		}
		else
		{
			return activeMaterial;
		}
	}

	/// <summary>
	/// Only ActiveWithBorder is tinted black. Active and Deactive are both white and differ only by
	/// material.
	/// </summary>
	private Color GetColor(State state)
	{
		if (state == State.ActiveWithBorder)
		{
			return Color.black;
		}
		else
		{
			return Color.white;
		}
	}

	private void OnApplyState()
	{
        Color color = GetColor(GetState());
        Material material = GetMaterial (GetState ());

        UISprite[] sprites = root.GetComponents<UISprite>();
        foreach (UISprite sprite in sprites)
        {
            sprite.color = color;
            sprite.customMaterial = material;
        }

		lastState = state;
	}

	// Update is called once per frame
    public void Update()
	{
		if (state != lastState || isShouldUpdate)
		{
			OnApplyState();
            isShouldUpdate = false;
		}
	}

    public void OnDestroy()
    {
    }
}
