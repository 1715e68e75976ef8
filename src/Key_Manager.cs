/*
 * Controls a collectible key. On its first Update it fades the key's material from transparent to
 * opaque and plays its audio clip once. Every frame it also turns the key to face the object
 * tagged Player. When the player enters its trigger, it spawns a particle effect, sends CollectKey
 * to ActionDetector.instance and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class Key_Manager : MonoBehaviour {

	private string playerTag = "Player";
	public GameObject playerRef;
	public GameObject keyRef;
	private Renderer render;
	private Material keyMaterial;

	private Color colourStart = new Color (1f, 1f, 1f, 1f);
	private Color colourEnd = new Color (1f, 1f, 1f, 0f);
	private bool isFadingUp = true;

	private AudioSource source;
	public AudioClip clip;

	// Use this for initialization
	void Start () 
	{
		playerRef = GameObject.FindWithTag ("Player");
		render = keyRef.GetComponent<Renderer>();
		keyMaterial = render.material;
		keyMaterial.SetColor("_Color", colourEnd);
		source = GetComponent<AudioSource> ();
		clip = source.clip;
	}

	void Update()
	{
		if (playerRef != null) 
		{
			Vector3 relativePos = playerRef.transform.position - transform.position;
			Quaternion rotation = Quaternion.LookRotation(relativePos);
			keyRef.transform.rotation = rotation;
		}


		if (isFadingUp) 
		{
			isFadingUp = false;
			StartCoroutine (FadeUpObject (1.0f));
			source.PlayOneShot (clip);
		}

	}

	void OnTriggerEnter(Collider col)
	{
		// Check if the other is the player
		if (col.CompareTag (playerTag)) 
		{
			// Spell Particles
			GameObject spellEffect = Instantiate(Resources.Load("GreyPoos_Magic_Explosion_With_Sound", typeof(GameObject))) as GameObject;
			spellEffect.transform.position = transform.position;
			ActionDetector.instance.SendMessage ("CollectKey");
			Destroy (gameObject);

		}

	}


	public IEnumerator FadeUpObject(float seconds)
	{
		float i = 0.0f;
		float rate = 1.0f/seconds;
		while (i < 1.0f) 
		{
			// rate is 1/seconds, so with 1.0 seconds i reaches 1 after about one second of frame
			// time. Color.Lerp clamps any overshoot past 1 to fully opaque.
			i += Time.deltaTime*rate;
			keyMaterial.SetColor ("_Color", Color.Lerp (colourEnd, colourStart, i)); 
			yield return null;
		}
	}
}
