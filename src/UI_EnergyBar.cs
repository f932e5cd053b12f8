/*
 * Draws the energy bar. The fill image is scaled horizontally to the ratio of current to max
 * energy, and the text shows both numbers. It follows PlayerSetEnergyEvent and shows or hides all
 * three elements on MenuToggleInputEvent.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_EnergyBar : MonoBehaviour
{
    public Image energyBarSlider;
    public Image energyBarBackground;
    public Text energyText;
    public GameObject gameEventObject;


    GameEvent_Master gameEventMaster;

    void SetInitialReferences()
    {
        // Reads the inspector-assigned gameEventObject instead of searching the scene, so that
        // field must be set.
        gameEventMaster = gameEventObject.GetComponent<GameEvent_Master>();
    }

    void OnEnable()
    {
        SetInitialReferences();
        gameEventMaster.PlayerSetEnergyEvent += SetEnergyValue;
        gameEventMaster.MenuToggleInputEvent += ToggleGameUI;
    }

    void OnDisable()
    {
        gameEventMaster.PlayerSetEnergyEvent -= SetEnergyValue;
        gameEventMaster.MenuToggleInputEvent -= ToggleGameUI;
    }

    void Start()
    {
        // Shows a full 10 / 10 bar until the first energy event arrives.
        SetEnergyValue(10, 10);
    }

    void SetEnergyValue(int curValue, int maxValue)
    {
        // Example: 7 of 15 gives a scale of about 0.47, so the fill is 47% of full width; the
        // fill's pivot decides which side it shrinks from.
        float pValue = (float)curValue / (float)maxValue;
        energyBarSlider.rectTransform.localScale = new Vector3(pValue, 1f, 1f);
        energyText.text = curValue + "  /  " + maxValue;
    }

    void ToggleGameUI(bool value)
    {
        if (value == true)
        {
            energyBarSlider.enabled = true;
            energyBarBackground.enabled = true;
            energyText.enabled = true;
        }
        else
        {
            energyBarSlider.enabled = false;
            energyBarBackground.enabled = false;
            energyText.enabled = false;
        }
    }
}
