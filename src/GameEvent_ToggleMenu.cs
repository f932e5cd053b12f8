/*
 * Turns each menu-toggle input into a MenuToggleInputEvent with an alternating flag, tracked in a
 * local isMenuOn rather than the master's field.
 */
using UnityEngine;

public class GameEvent_ToggleMenu : MonoBehaviour {
    GameEvent_Master gameEventMaster;
    bool isMenuOn;

    void SetInitialReferences() {
        gameEventMaster = GetComponent<GameEvent_Master>();
    }

    void OnEnable() {
        SetInitialReferences();

        gameEventMaster.PlayerInputMenuToggleEvent += ToggleMenu;
    }

    void OnDisable() {
        gameEventMaster.PlayerInputMenuToggleEvent -= ToggleMenu;
    }

    void Start() {

    }

    void Update() {

    }

    void ToggleMenu() {
        if(isMenuOn) {
            // The flag sent is the state before flipping: the first press sends false, because
            // isMenuOn starts false.
            gameEventMaster.CallMenuToggleInputEvent(true);
            isMenuOn = false;
        } else {
            gameEventMaster.CallMenuToggleInputEvent(false);
            isMenuOn = true;
        }
    }
}
