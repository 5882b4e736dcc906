using UnityEngine;

/// <summary>
/// First-person view model of a ranged weapon. PlayerWeaponObject draws it when the weapon is
/// equipped in FPS view, puts it away on the next switch, and tells it about shots and reloads.
/// It keeps its state in a field instead of an Animator.
/// </summary>
public class FPS_Weapon : MonoBehaviour
{
    public enum State
    {
        PutAway,
        Idle,
        Firing,
        Reloading
    }

    public State state = State.PutAway;

    public void PutAway()
    {
        state = State.PutAway;
    }

    public void draw()
    {
        state = State.Idle;
    }

    // Reload is also called while the model is put away (third-person reloads), so shots and
    // reloads only show on a drawn model.
    public void fire()
    {
        if (state != State.PutAway)
        {
            state = State.Firing;
        }
    }

    public void reload()
    {
        if (state != State.PutAway)
        {
            state = State.Reloading;
        }
    }
}
