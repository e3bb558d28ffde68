/*
 * Drives the in-game interface: a lazily found single instance turns panel groups on for a
 * GameState and shows the player's distance each frame. It also fades the control button images
 * out after start. Other scripts call Damage to play a two-stage overlay flash, and that flash
 * holds its faint middle stage until playerController reports a LastDamage of 5 or more.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
    static UIController instance;

    public static UIController Instance
    {
        get{
            // The scene is searched only while the cached reference is null, so a destroyed
            // instance is looked up again on the next access.
            if (instance == null)
            {
                instance = FindObjectOfType<UIController>();
            }

            return instance;
        }
    }

    public GamePanel[] gamePanels;
    public GameState currentState;

    [SerializeField]
    private Transform[] challengesPanels;

    [SerializeField]
    private Text timeText;

    [SerializeField]
    private Text distanceText;

    [SerializeField]
    private Color damageColor;

    [SerializeField]
    private Image damageImage;
    
    [SerializeField]
    private Image[] controlButtonsImages;

    [SerializeField]
    private Button replayButton;

    Coroutine damageCoroutine;
    
    void Start()
    {
        StartCoroutine(HideControlButtons());
    }

    void Update()
    {
        distanceText.text = ((int)GameController.Instance.levelStats.distance).ToString() + " m";
    }

    void OnValidate()
    {
        foreach (var panel in gamePanels)
        {
            panel.name = panel.state.ToString();
        }
    }

    #region effects

    public void Damage()
    {
        // Stopping the running flash first makes repeated hits restart the effect at full
        // strength, rather than leaving two coroutines writing the same image colour.
        if (damageCoroutine != null)
        {
            StopCoroutine(damageCoroutine);
        }

        damageCoroutine = StartCoroutine(DamageEffect());
    }
    
    IEnumerator DamageEffect()
    {
        damageImage.color = damageColor;
        Color newColor = damageColor;

        float t = 0.4f;
        while (t >= 0)
        {
            yield return 0;
            t -= Time.deltaTime;
            // Alpha falls from 1.2 times the configured alpha at t = 0.4 to 0.2 times it at t = 0;
            // halfway, at t = 0.2, it is 0.7 times.
            newColor.a = (t / 0.4f + 0.2f) * damageColor.a;
            damageImage.color = newColor;
        }

        // The faint overlay stays until playerController's LastDamage reaches 5.
        while (playerController.Instance.LastDamage < 5)
        {
            yield return 0;
        }

        t = 0.2f;
        while (t >= 0)
        {
            yield return 0;
            t -= Time.deltaTime;
            newColor.a = (t / 0.2f) * 0.2f * damageColor.a;
            damageImage.color = newColor;
        }
    }    

    #endregion
    
    public void ChangeState(string _state)
    {
        // Enum.Parse throws for a string that names no GameState member.
        GameState state = (GameState)System.Enum.Parse(typeof(GameState), _state);
        ChangeState(state);
    }

    public void ChangeState(GameState _state)
    {
        currentState = _state;

        // Every non-matching group is hidden before the match is shown, so an object listed under
        // two states ends up active.
        foreach (var panel in gamePanels)
        {
            if(panel.state != _state)
            {   
                foreach (var item in panel.panels)
                {
                    item.SetActive(false);
                }
            }
        }

        foreach (var panel in gamePanels)
        {
            if(panel.state == _state)
            {   
                foreach (var item in panel.panels)
                {
                    item.SetActive(true);
                }
                // Only the first entry for this state is shown; later duplicates stay hidden.
                break;
            }
        }
    }

    public void Lose()
    {

    }

    IEnumerator HideControlButtons()
    {
        float t = 1;

        Color color = Color.white;

        while (t > 0)
        {
            // Alpha drops by 0.2 per second, so the buttons fade from opaque to invisible in about
            // five seconds.
            t -= Time.deltaTime * 0.2f;
            color.a = t;
            foreach (var img in controlButtonsImages)
            {
                img.color = color;
            }
            yield return 0;
        }
    }
}
