/*
 * Draws a stamina bar by scaling the fill image horizontally to the current-over-maximum ratio,
 * and writes both numbers as text. It subscribes to the master's stamina and menu-toggle events in
 * OnEnable, before Start forces a full 5 of 5 reading.
 */
using UnityEngine;
using  UnityEngine.UI;

public class UI_StaminaBar : MonoBehaviour
{
    //Reference to the two image objects for the stamina bar
    public Image staminaBarSlider;
    public Image staminaBarBackground;
    public Text staminaText;

    //Reference to the Game Event Master Object
    public GameObject gameEventObject;
    private GameEvent_Master gameEventMaster;

    private void SetInitialReferences()
    {
        gameEventMaster = gameEventObject.GetComponent<GameEvent_Master>();
    }

    private void OnEnable()
    {
        SetInitialReferences();
        gameEventMaster.PlayerSetStaminaEvent += SetStaminaValue;
        gameEventMaster.MenuToggleInputEvent += ToggleGameUI;
    }

    private void OnDisable()
    {
        gameEventMaster.PlayerSetStaminaEvent -= SetStaminaValue;
        gameEventMaster.MenuToggleInputEvent -= ToggleGameUI;
    }

    private void Start()
    {
        //Set the stamina to full when the game starts
        SetStaminaValue(5, 5);
    }

    //Sets the UI stamina bar based on the current stamina and maximum stamina
    private void SetStaminaValue(int curValue, int maxValue)
    {
        // Both operands are cast to float, so 3 of 5 gives 0.6 rather than the 0 of integer
        // division; the x scale then shrinks the fill to 60% of its width about its pivot.
        float calcStamina = (float)curValue / (float)maxValue;
        staminaBarSlider.rectTransform.localScale = new Vector3(calcStamina, 1f, 1f);
        // Produces text such as "3  /  5", with two spaces on each side of the slash.
        staminaText.text = string.Format("{0}  /  {1}", curValue.ToString(), maxValue.ToString());
    }

    //Toggles the visibility to all the child ui components
    private void ToggleGameUI(bool value)
    {
        if (value)
        {
            staminaBarSlider.enabled = true;
            staminaBarBackground.enabled = true;
            staminaText.enabled = true;
        }
        else
        { 
            staminaBarSlider.enabled = false;
            staminaBarBackground.enabled = false;
            staminaText.enabled = false;
        }
    }

}
