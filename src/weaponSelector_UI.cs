/*
 * Drives an on-screen weapon wheel. Each step turns the wheel image 60° with a temporary
 * TweenRotation, moves currentWeapon, and equips that weapon through PlayerWeaponButtonManager.
 * CheckMaxWeapons counts the available weapons into maxWeaponNo, which bounds the index; it runs
 * in Start and can be called again when availability changes.
 */
using UnityEngine;
using UnityEngine.UI;
using HedgehogTeam.EasyTouch;

public class weaponSelector_UI : MonoBehaviour
{
    public Image weaponwheel;
    public QuickSwipe swipeArea;

    public int currentWeapon;
    public int maxWeaponNo;

    public PlayerScript player;

    void Start()
    {
        CheckMaxWeapons();
    }

    public void CheckMaxWeapons()
    {
        maxWeaponNo = 0;

        // Only available weapons are counted: with five weapons of which three are available,
        // maxWeaponNo is 3 and indexes 0 to 2 can be reached.
        for (int i = 0; i < player.PlayerWeapons.Count; i++)
        {
            if (player.PlayerWeapons[i].GetComponent<PlayerWeaponObject>().W_IsAvailable == true)
            {
                maxWeaponNo++;
            }
        }
    }

    public void RotateClockWise()
    {
        // A TweenRotation still on the wheel blocks input, so a new turn starts only after
        // RemoveTween deletes it. Clockwise stops at the last counted slot; with maxWeaponNo 4,
        // index 3 cannot advance.
        if (!weaponwheel.GetComponent<TweenRotation>() && currentWeapon < maxWeaponNo - 1)
        {
            weaponwheel.gameObject.AddComponent<TweenRotation>();
            weaponwheel.GetComponent<TweenRotation>().duration = 0.3f;
            weaponwheel.GetComponent<TweenRotation>().ignoreTimeScale = false;
            weaponwheel.GetComponent<TweenRotation>().from = new Vector3(0, 0, weaponwheel.rectTransform.localEulerAngles.z);
            // Subtracting 60 turns the wheel clockwise, while the anticlockwise turn adds 60.
            weaponwheel.GetComponent<TweenRotation>().to = new Vector3(0, 0, weaponwheel.rectTransform.localEulerAngles.z - 60);
            weaponwheel.GetComponent<TweenRotation>().Play();

            currentWeapon++;
            if (currentWeapon > maxWeaponNo - 1)
            {
                currentWeapon = 0;
            }

            GetComponent<AudioSource>().Play();
            Equip();
            // The tween lasts 0.3 s but is removed after 1 s, so the wheel ignores further turns
            // for a second.
            Invoke("RemoveTween", 1);
        }
    }

    public void RemoveTween()
    {
        if (weaponwheel.GetComponent<TweenRotation>())
        {
            Destroy(weaponwheel.GetComponent<TweenRotation>());
        }
    }

    public void Equip()
    {
        player.CancelIdle();

        // Index 3 presses WS_T_IC button 1 and does nothing if that weapon is unavailable. Index 4
        // uses WS_T_IC button 0 with WS_MR_IC button 3, and every other index uses WS_T_IC button
        // 0 with WS_MR_IC.ItemButtons[currentWeapon].
        if (currentWeapon == 3 && PlayerWeaponButtonManager.PWBM_Instance.WS_T_IC.ItemButtons[1].PWO.W_IsAvailable)
        {
            PlayerWeaponButtonManager.PWBM_Instance.WS_T_IC.ItemButtons[1].OnItemButtonPressed();
            PlayerWeaponButtonManager.PWBM_Instance.WS_MR_IC.ItemButtons[0].OnItemButtonPressedButNotPressed();
        }
        else if (currentWeapon != 3)
        {
            if (currentWeapon == 4 && PlayerWeaponButtonManager.PWBM_Instance.WS_MR_IC.ItemButtons[3].PWO.W_IsAvailable)
            {
                PlayerWeaponButtonManager.PWBM_Instance.WS_T_IC.ItemButtons[0].OnItemButtonPressed();
                PlayerWeaponButtonManager.PWBM_Instance.WS_MR_IC.ItemButtons[3].OnItemButtonPressedButNotPressed();
            }
            else if (PlayerWeaponButtonManager.PWBM_Instance.WS_MR_IC.ItemButtons[currentWeapon].PWO.W_IsAvailable)
            {
                PlayerWeaponButtonManager.PWBM_Instance.WS_T_IC.ItemButtons[0].OnItemButtonPressed();
                PlayerWeaponButtonManager.PWBM_Instance.WS_MR_IC.ItemButtons[currentWeapon].OnItemButtonPressedButNotPressed();
            }
        }
    }

    public void RotateAntiClockWise()
    {
        // Turning back stops at index 0 and is blocked while a tween is still attached.
        if (!weaponwheel.GetComponent<TweenRotation>() && currentWeapon != 0)
        {
            weaponwheel.gameObject.AddComponent<TweenRotation>();
            weaponwheel.GetComponent<TweenRotation>().duration = 0.3f;
            weaponwheel.GetComponent<TweenRotation>().ignoreTimeScale = false;
            weaponwheel.GetComponent<TweenRotation>().from = new Vector3(0, 0, weaponwheel.rectTransform.localEulerAngles.z);
            weaponwheel.GetComponent<TweenRotation>().to = new Vector3(0, 0, weaponwheel.rectTransform.localEulerAngles.z + 60);
            weaponwheel.GetComponent<TweenRotation>().Play();

            currentWeapon--;
            if (currentWeapon < 0)
            {
                currentWeapon = maxWeaponNo - 1;
            }

            GetComponent<AudioSource>().Play();
            Equip();
            Invoke("RemoveTween", 1);
        }
    }
}
