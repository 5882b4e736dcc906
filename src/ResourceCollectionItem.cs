/*
 * Lets a harvestable object take repeated hits. Each ApplyHitDamage call subtracts DamageAmount
 * from ResourceHealth and plays the optional hit sound and particle at the weapon's position. At
 * zero or below, the object is untagged, moved to layer 24, given a Rigidbody and pushed away from
 * the player. It then fires OnCompletionEvents and deactivates after ObjectDisableTime seconds. GM
 * and the audio source are filled in Start, so hits must come after Start has run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Script to handle spawned Collection Items, like trees and rocks.
/// </summary>
public class ResourceCollectionItem : MonoBehaviour
{
    [System.Serializable]
    public class TriggerEvents : UnityEvent { }

    public GameManager GM;
    public enum CollectionItemType { Tree, None }
    public CollectionItemType ResourceType;
    [Tooltip("Health needed for CutDown/Disintegrate Items.")]
    public int ResourceHealth;
    [Tooltip("DamageAmount needed for CutDown/Disintegrate Items.")]
    public int DamageAmount;
    public AudioClip HitAudio;
    public AudioClip FinalHitAudio;
    public ParticleSystem HitParticle;
    public ParticleSystem FinalHitParticle;
    private AudioSource ObjectAudioSource;
    [SerializeField]
    public TriggerEvents OnCompletionEvents;
    [Tooltip("The time after which the GameObject will disappear.")]
    public float ObjectDisableTime = 5;
    private void Start()
    {
        GM = GameObject.Find("GameManager").GetComponent<GameManager>();
        ObjectAudioSource = GetComponent<AudioSource>();
    }

    public void ApplyHitDamage(Transform WeaponTransform)
    {
        // Health is not clamped. For example, health 10 with damage 4 goes 6, 2, -2, and the third
        // hit fells the object.
        ResourceHealth -= DamageAmount;
        if (HitAudio)
        {
            ObjectAudioSource.PlayOneShot(HitAudio);
        }
        if (HitParticle)
        {
            Instantiate(HitParticle, WeaponTransform.position, WeaponTransform.rotation);
        }
        if (ResourceHealth <= 0)
        {
            transform.tag = "Untagged";
            gameObject.layer = 24;
            Rigidbody rb = gameObject.AddComponent<Rigidbody>();
            Vector3 playerToThis = transform.position - GM.playerObject.transform.position;
            // Uses the horizontal offset from the player to this object, but takes the y part from
            // this object's forward vector rather than from the height difference.
            Vector3 playerToObject = new Vector3(playerToThis.x, transform.forward.y, playerToThis.z);
            rb.drag = 1.5f;
            rb.angularDrag = 0.1f;
            rb.mass = 100;
            // The velocity change ignores the mass of 100, while the second push is read in local
            // axes and is divided by that mass.
            rb.AddForce(playerToObject * 2, ForceMode.VelocityChange);
            rb.AddRelativeForce( playerToObject * 1, ForceMode.Impulse);
            if (FinalHitAudio)
            {
                ObjectAudioSource.PlayOneShot(FinalHitAudio);
            }
            if (FinalHitParticle)
            {
                Instantiate(FinalHitParticle, WeaponTransform.position, WeaponTransform.rotation);
            }
            StartCoroutine("DisableObject");
        }
    }

    /// <summary>
    /// The completion events fire immediately; only the deactivation waits, and it uses scaled
    /// time.
    /// </summary>
    IEnumerator DisableObject()
    {
        OnObjectCollectedActions();
        yield return new WaitForSeconds(ObjectDisableTime);
        gameObject.SetActive(false);
    }

    private void OnObjectCollectedActions()
    {
        OnCompletionEvents.Invoke();
    }
}
