/*
 * Drives a raft from a touch stick while the player object is active. The vertical axis pushes the
 * raft forward and feeds the Animator's Speed, and the horizontal axis turns it. A random splash
 * clip plays while the raft moves and no sound is playing. Touching a LevelCompleteTarget
 * completes the level.
 */
using UnityEngine;

public class RaftController : MonoBehaviour
{
    public TouchController leftStick;
    public GameObject player;
    public AudioClip[] splashAudio;
    public int inputMultiplier = 100;

    private Animator playerAnimator;
    private float speed;
    private Rigidbody myRigidbody;
    private AudioSource myAudio;
    private bool onShore;

    void Start()
    {
        myAudio = GetComponent<AudioSource>();
        playerAnimator = player.GetComponent<Animator>();
        myRigidbody = GetComponent<Rigidbody>();
    }

    void Update()
    {
        if (player.activeInHierarchy)
        {
            // request inputs from controllers
            speed = leftStick.GetAxis("Vertical");
            playerAnimator.SetFloat("Speed", speed);

            // Move forward
            myRigidbody.AddRelativeForce(0, 0, (speed * 120) * inputMultiplier * Time.deltaTime);

            // Change direction
            myRigidbody.AddRelativeTorque(0, leftStick.GetAxis("Horizontal") * 25 * inputMultiplier * Time.deltaTime, 0);

            if (!myAudio.isPlaying && speed != 0)
            {
                // Random.Range with int arguments excludes its upper bound, so every clip index
                // can be picked.
                myAudio.PlayOneShot(splashAudio[Random.Range(0, splashAudio.Length)]);
            }
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("LevelCompleteTarget"))
        {
            GameObject.Find("GameManager").GetComponent<GameManager>().LevelComplete_Direct(1);
            // Deactivating the target stops it from firing a second time.
            col.gameObject.SetActive(false);
        }
    }
}
