using UnityEngine;

public class PlayCharacterAnim : MonoBehaviour
{
	public Animator anim;
	public string AnimationName;

	// Start is called before the first frame update
	void Start()
	{
		// The name must match an Animator state. Otherwise nothing plays.
		anim.Play(AnimationName);
	}
}
