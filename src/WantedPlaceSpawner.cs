/*
 * Moves the player between an outside door and an interior spot behind a screen fade when a tagged
 * collider enters this trigger. OnTriggerEnter checks the tag, turns off the player's sprint flags
 * and calls GetIntoTheShop, which starts the Gettinginhshop coroutine. That coroutine plays the
 * fade, fires the In events, waits a second, then teleports by door type and shop type. It also
 * switches the pedestrian and traffic roots and plays the fade animation again.
 * MovePlayerTowardsShop is a separate string-keyed teleport to fixed coordinates.
 */
using Invector.CharacterController;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;


public class WantedPlaceSpawner : MonoBehaviour
{

    [Header("===== THIS TRIGGER SETTING =====")]
    public GameManager _gm;
    public DoorType _doorType;
    public ShopType _shopType;

    [Header("Out's Exit position")]
    public Transform _go_exitposForThisDoor;

    [Header("Shops Positions")]
    public Transform _tr_GunShop;
    public Transform _tr_CarShowroom;
    public Transform _tr_ClothShop;
    /// <summary>
    /// ManualPlaces reads only the first entry, so the array needs at least one transform.
    /// </summary>
    public Transform[] _tr_Manualplaces;

    [Header("Activator Tags")]
    public List<string> activatorTags;

    [Header("-------Env. Settings-------")]
    public GameObject _go_ShopIsClosedUI;
    public GameObject _go_Pedestrain;
    public GameObject _go_Traffic;

    [Space(20)]

    [Header("On Shop Enter")]
    public bool _b_StoptPeds;
    public bool _b_StopTrafic;

    [Header("On Shop Exit")]
    public bool _b_OnPedsOnExit;
    public bool _b_OnTraficOnExit;

    [Header("Events")]
    [SerializeField]
    public wpss _InEvents;
    [SerializeField]
    public wpss _outEvents;

    [System.Serializable]
    public class wpss : UnityEvent { }

    public enum DoorType
    {
        In,
        Out
    }

    public enum ShopType
    {
        GunShop = 0,
        CarShowroom = 1,
        ClothShop = 2,
        ManualPlaces = 3
    }
    public void GetIntoTheShop()
    {
        StartCoroutine("Gettinginhshop");
    }

    private void Start()
    {
        // The collider is enabled here only for a cloth shop once the purchase flag is 1; in every
        // other case its state is left as set on the object.
        if (_shopType == ShopType.ClothShop && PlayerPrefs.GetInt("isPurchasedAnyThingYet", 0) == 1)
            GetComponent<Collider>().enabled = true;
    }

    IEnumerator Gettinginhshop()
    {
        // The fade starts before the move, and the second call at the end plays it again after the
        // move, so the teleport happens between the two animations.
        _gm.uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        // In events fire for Out doors as well, before any move; Out events fire only after an Out
        // door's teleport.
        _InEvents.Invoke();

        // Scaled time, so the move waits for one game second and does not happen while timeScale
        // is 0.
        yield return new WaitForSeconds(1);
        if (_doorType == DoorType.In)
        {
            if (_shopType == ShopType.GunShop)
            {
                _gm.player.transform.position = _tr_GunShop.position;

            }
            else if (_shopType == ShopType.CarShowroom)
            {
                _gm.player.transform.position = _tr_CarShowroom.position;
            }
            else if (_shopType == ShopType.ClothShop)
            {
                _gm.player.transform.position = _tr_ClothShop.position;
            }
            else if (_shopType == ShopType.ManualPlaces)
            {
                _gm.player.transform.position = _tr_Manualplaces[0].position;
            }

            if (_b_StoptPeds)
                _go_Pedestrain.SetActive(false);

            if (_b_StopTrafic)
                _go_Traffic.SetActive(false);

        }
        else if (_doorType == DoorType.Out)
        {
            _gm.player.transform.position = _go_exitposForThisDoor.position;

            if (_b_OnPedsOnExit)
            {
                _go_Pedestrain.SetActive(true);
            }
            if (_b_OnTraficOnExit)
            {
                _go_Traffic.SetActive(true);
            }

            _outEvents.Invoke();

        }
        // The stop flags are for entering; an exit door keeps what its on-exit flags turned on.
        if (_b_StoptPeds && _doorType != DoorType.Out)
            _go_Pedestrain.SetActive(false);

        if (_b_StopTrafic && _doorType != DoorType.Out)
            _go_Traffic.SetActive(false);

        _gm.uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();

    }

    public void OnTriggerEnter(Collider col)
    {
        if (activatorTags.Contains(col.gameObject.tag))
        {
            // Both sprint-related flags are cleared on every activating entry, In or Out, and
            // nothing in this class sets them back.
            _gm.player.GetComponent<vTopDownController>()._boooTaiz = false;
            _gm.player.GetComponent<vTopDownController>().canSprint = false;
            if (_doorType == DoorType.Out)
            {
                GetIntoTheShop();
            }
            else if (_doorType == DoorType.In)
            {
                GetIntoTheShop();
            }

        }

    }

    /// <summary>
    /// Only the exact lowercase strings clothshop and gunshop move the player, to fixed world
    /// coordinates; any other string leaves the player where it is, with no fade and no events.
    /// </summary>
    public void MovePlayerTowardsShop(string Takemeto_)
    {
        if (Takemeto_ == "clothshop")
        {
            _gm.player.transform.position = new Vector3(39.11f, 0, -47.94f);
        }
        else if (Takemeto_ == "gunshop")
        {
            _gm.player.transform.position = new Vector3(-138.64f, 0.03f, -14.26f);
        }
    }
}
