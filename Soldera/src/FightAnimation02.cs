/*
 * Plays a timed versus-screen intro: two bars slide together and tilt, the vsQuad shrinks and
 * fades in, the fog quad fades, and one sprite quad per ally and enemy texture slides into place
 * and then bounces repeatedly. Awake builds every interpolator and character at its resting value.
 * Each Update advances the shared interpolator manager and copies the current values onto
 * transforms and materials. Pressing Space calls startAnimation, which first resets everything and
 * then sets delayed targets. When the bar rotation, the second bar's slide or the vs scale
 * finishes, cameraShake runs.
 */
using UnityEngine;
using System.Collections.Generic;
using SOLDERA.Map.Sprite;


public class FightAnimation02 : MonoBehaviour
{
    public Transform bars;
    public Transform bar01;
    public Transform bar02;
    public Transform animationCamera;
    public Transform vsQuad;
    public Transform fogQuad;

    Vector3_Interpolator barsRotation;
    Vector3_Interpolator bar01Position;
    Vector3_Interpolator bar02Position;
    FloatInterpolator cameraShakeValue;
    FloatInterpolator barTransition;
    Vector3_Interpolator vsScale;
    ColorInterpolator vsColor;
    ColorInterpolator fogColor;

    public AnimationCurve bounce;

    public Texture2D[] allies;
    public Texture2D[] enemies;
    public Material characterMaterial;
    /// <summary>
    /// Character's constructor copies this static material, so it must be assigned in Awake before
    /// any Character is built.
    /// </summary>
    public static Material charMat;

    List<Character> alliesCharacters = new List<Character>();
    List<Character> enemiesCharacters = new List<Character>();

    public AnimationCurve characterMotion;


    void Awake()
    {
        barsRotation = new Vector3_Interpolator(Vector3.zero);
        barsRotation.interpolationEndedCallback = cameraShake;
        bar01Position = new Vector3_Interpolator(Vector3.up * 3.0f);
        bar02Position = new Vector3_Interpolator(Vector3.up * -3.0f);
        bar02Position.interpolationEndedCallback = cameraShake;
        barTransition = new FloatInterpolator(0.0f);
        // The two bar shaders get opposite signs for the same property, so one shared
        // `_Transition` value can drive both bars.
        bar01.GetChild(0).GetComponent<Renderer>().material.SetFloat("_Direction", -1.0f);
        bar02.GetChild(0).GetComponent<Renderer>().material.SetFloat("_Direction", 1.0f);

        cameraShakeValue = new FloatInterpolator(0.0f);

        charMat = characterMaterial;

        // Both rows are centred using the ally count. With 3 allies, len is 2 and ally x positions
        // are -3.25, -2 and -0.75: a 1.25 spacing around -2.
        float len = allies.Length - 1;

        vsScale = new Vector3_Interpolator(Vector3.one * 10.0f);
        vsScale.interpolationEndedCallback = cameraShake;
        vsColor = new ColorInterpolator(new Color(1.0f, 1.0f, 1.0f, 0.0f));
        fogColor = new ColorInterpolator(Color.black);

        for (int i = 0; i < allies.Length; i++)
        {
            float xPos = (-len * 0.5f + i) * 1.25f - 2.0f;

            Vector3 startPos = new Vector3(xPos, 3.5f, -2.0f);
            Vector3 endPos = new Vector3(xPos, 1.5f, -2.0f);

            // The slide-in delays are staggered. Allies get 1.35, 1.45 and so on; enemies get 1.6,
            // 1.7 and so on.
            float factor = 0.1f + 0.1f * i;

            alliesCharacters.Add(new Character(allies[i], startPos, endPos, 1.25f + factor, characterMotion));
        }

        for (int i = 0; i < enemies.Length; i++)
        {
            float xPos = (-len * 0.5f + i) * 1.25f + 2.0f;

            Vector3 startPos = new Vector3(xPos, -3.5f, -2.0f);
            Vector3 endPos = new Vector3(xPos, -1.5f, -2.0f);

            float factor = 0.1f + 0.1f * i;

            enemiesCharacters.Add(new Character(enemies[i], startPos, endPos, 1.5f + factor, characterMotion));
        }
    }


    void Update()
    {
        // The manager is advanced before any `.value` is read, so every copy below reflects this
        // frame's time.
        AnimatedInterpolatorManager.update(Time.time);

        if (Input.GetKeyUp(KeyCode.Space))
        {
            startAnimation();
        }

        bars.rotation = Quaternion.Euler(barsRotation.value);
        bar01.localPosition = bar01Position.value;
        bar02.localPosition = bar02Position.value;
        bar01.GetChild(0).GetComponent<Renderer>().material.SetFloat("_Transition", barTransition.value);
        bar02.GetChild(0).GetComponent<Renderer>().material.SetFloat("_Transition", barTransition.value);

        // The camera stays at z = -10 and jitters vertically at a high frequency, scaled by the
        // current shake amplitude.
        animationCamera.position = Vector3.up * Mathf.Sin(Time.time * 100.0f) * cameraShakeValue.value + Vector3.forward * -10.0f;

        vsQuad.localScale = vsScale.value;
        vsQuad.GetComponent<Renderer>().material.SetColor("_Color", vsColor.value);

        fogQuad.GetComponent<Renderer>().material.SetColor("_Color", fogColor.value);

        for (int i = 0; i < allies.Length; i++)
        {
            alliesCharacters[i].update();
        }
        for (int i = 0; i < enemies.Length; i++)
        {
            enemiesCharacters[i].update();
        }
    }


    /// <summary>
    /// Each value is given its one-argument target, which is its Awake starting value, before
    /// startAnimation sets the timed targets.
    /// </summary>
    void reset()
    {
        barsRotation.setTarget(Vector3.zero);
        bar01Position.setTarget(Vector3.up * 3.0f);
        bar02Position.setTarget(Vector3.up * -3.0f);
        barTransition.setTarget(0.0f);

        vsScale.setTarget(Vector3.one * 10.0f);
        vsColor.setTarget(new Color(1.0f, 1.0f, 1.0f, 0.0f));

        fogColor.setTarget(Color.black);

        for (int i = 0; i < allies.Length; i++)
        {
            alliesCharacters[i].reset();
        }
        for (int i = 0; i < enemies.Length; i++)
        {
            enemiesCharacters[i].reset();
        }

        // This stops the repeating bounceCharacters from an earlier run, so repeated Space presses
        // do not stack bounce loops.
        CancelInvoke();
    }


    void startAnimation()
    {
        reset();

        // The third argument is a delay, as Character.reset's use shows. The timeline is: bars
        // slide at 0 s, tilt at 1 s, shader transition at 1.5 s, vs and fog at 2 s.
        barsRotation.setTarget(Vector3.forward * 75.0f, 0.25f, 1.0f, bounce);
        bar01Position.setTarget(Vector3.zero, 0.25f, 0.0f, bounce);
        bar02Position.setTarget(Vector3.zero, 0.25f, 0.0f, bounce);
        barTransition.setTarget(1.0f, 0.5f, 1.5f, AnimatedInterpolationMode.Linear);

        vsScale.setTarget(Vector3.one * 1.5f, 0.5f, 2.0f, bounce);
        vsColor.setTarget(Color.white, 0.5f, 2.0f, AnimatedInterpolationMode.Linear);

        fogColor.setTarget(new Color(0.25f, 0.3f, 0.3f, 1.0f), 0.5f, 2.0f, AnimatedInterpolationMode.Linear);

        // This is invoked by string name, so renaming bounceCharacters silently breaks it. The
        // first bounce comes at 2 s, then one every 3 s.
        InvokeRepeating("bounceCharacters", 2.0f, 3.0f);
    }


    /// <summary>
    /// The amplitude is restarted from 0 toward 0.1 so every triggering interpolator gives a fresh
    /// shake. bar01Position has no callback because it finishes together with bar02Position.
    /// </summary>
    void cameraShake()
    {
        cameraShakeValue.setTarget(0.0f);
        cameraShakeValue.setTarget(0.1f, 0.25f, AnimatedInterpolationMode.Bounce);
    }


    /// <summary>
    /// Allies bounce with offsets 0, 0.1, 0.2 and so on. Enemies follow 0.5 s later with the same
    /// stagger.
    /// </summary>
    void bounceCharacters()
    {
        for (int i = 0; i < allies.Length; i++)
        {
            alliesCharacters[i].bounce(0.1f * i);
        }
        for (int i = 0; i < enemies.Length; i++)
        {
            enemiesCharacters[i].bounce(0.5f + 0.1f * i);
        }
    }


    /// <summary>
    /// Each instance creates and owns its own quad GameObject, and is driven by the outer class's
    /// reset, update and bounce calls.
    /// </summary>
    class Character
    {
        Texture2D texture;
        Vector3 startPosition;
        Vector3 endPosition;
        float delay;

        Vector3_Interpolator interpolator;
        Vector3_Interpolator scaleInterpolator;
        Transform transform;

        AnimationCurve characterMotion;

        public Character(Texture2D texture, Vector3 startPosition, Vector3 endPosition, float delay, AnimationCurve characterMotion)
        {
            this.texture = texture;
            this.startPosition = startPosition;
            this.endPosition = endPosition;
            this.delay = delay;
            this.characterMotion = characterMotion;

            interpolator = new Vector3_Interpolator(startPosition);
            // Only the position output is left unclamped; the scale interpolator keeps its
            // default.
            interpolator.clampOutput = false;
            scaleInterpolator = new Vector3_Interpolator(Vector3.one * 1.0f);

            GameObject obj = GameObject.CreatePrimitive(PrimitiveType.Quad);
            obj.name = this.texture.name;
            transform = obj.transform;
            transform.position = startPosition;
            transform.localScale = scaleInterpolator.value;
            // A new material per quad lets each one show its own texture without changing the
            // shared charMat.
            transform.GetComponent<Renderer>().material = new Material(FightAnimation02.charMat);
            transform.GetComponent<Renderer>().material.mainTexture = texture;
        }


        public void reset()
        {
            interpolator.setTarget(startPosition);
            interpolator.setTarget(endPosition, 0.25f, delay, characterMotion);
        }


        public void update()
        {
            transform.position = interpolator.value;
            transform.localScale = scaleInterpolator.value;
        }


        public void bounce(float delayOffset)
        {
            // This scales toward 1.2 in Bounce mode; delayOffset staggers the start.
            scaleInterpolator.setTarget(Vector3.one * 1.2f, 0.25f, delayOffset, AnimatedInterpolationMode.Bounce);
        }
    }
}
