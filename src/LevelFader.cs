using UnityEngine;

public class LevelFader : MonoBehaviour {

	public Animator animator;
	private bool DoOnce = true;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Fade-in is triggered once, on the first frame.
		if (DoOnce) 
		{
			DoOnce = false;
			animator.SetTrigger("FadeIn");
		}
	}

	public void FadeToLevel()
	{
		animator.SetTrigger("FadeOut");
	}

	public void OnFadeComplete()
	{
	}
}
