/*
 * A pickup that reacts when an object tagged Player enters its trigger: it adds each listed ammo
 * amount to the player's weapon at that index, plays its sound, hides itself and is destroyed two
 * seconds later. Start looks up the player through the object named GameManager.
 */
using UnityEngine;

public class PickUpItem : MonoBehaviour
{
    GameManager GM;
    PlayerScript PS;
    public W_AmmoPickUp[] W_APU;

    private void Start()
    {
        GM = GameObject.Find("GameManager").GetComponent<GameManager>();
        PS = GM.playerObject.GetComponent<PlayerScript>();
    }

    private void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.CompareTag("Player"))
        {
            if(W_APU.Length > 0)
            {
                for(int a = 0; a < W_APU.Length; a++)
                {
                    // WA_ID serves both as the index into PlayerWeapons and as the id passed to
                    // AmmoIncrement.
                    PS.PlayerWeapons[W_APU[a].WA_ID].AmmoIncrement(W_APU[a].WA_ID, W_APU[a].PickUpAmmoQuantity);
                }
            }

            // Play Sound Here
            gameObject.GetComponent<AudioSource>().Play();
            gameObject.GetComponent<Renderer>().enabled = false;
            // Turning off the renderer and collider makes the pickup look gone and stops it
            // triggering again, while the delayed Destroy keeps its AudioSource alive to finish
            // the sound.
            gameObject.GetComponentInParent<Collider>().enabled = false;

            Destroy(gameObject, 2);
        }
    }
}

[System.Serializable]
public class W_AmmoPickUp
{
    public int WA_ID;
    public int PickUpAmmoQuantity;
}
