/*
 * Shows a note that fades in when it appears and bursts when the player comes close. Awake hides
 * the note material, Start finds the player and plays the clip, and Update starts a one-second
 * fade-in on its first frame, then checks the distance on every frame. Within thresholdDistance it
 * swaps the sparkles for a one-off explosion and replays the sound. It then fades out in 0.1
 * seconds and destroys itself after 1.3 seconds.
 */
using UnityEngine;
using TMPro;
using System.Collections;

public class Greypoos_Note_Manager : MonoBehaviour
{
    public GameObject PlayerRef;
    public GameObject sparkleParticles;
    ParticleSystem sparkleParticles_PS;
    public GameObject ParticleSpawnPosition;
    public float distToPlayer;
    AudioSource source;
    public AudioClip clip;
    Renderer render;
    Material noteMaterial;
    public TextMeshPro textMesh_Ref;
    public float thresholdDistance = 0.8f;
    bool doOnce = true;
    Color colourStart = new Color(1f, 1f, 1f, 1f);
    Color colourEnd = new Color(1f, 1f, 1f, 0f);
    bool isFadingUp = true;

    private void Awake()
    {
        

        render = GetComponent<Renderer>();
        // Reading material gives this renderer its own copy, so the alpha changes below touch only
        // this note.
        noteMaterial = render.material;
        noteMaterial.SetColor("_Color", colourEnd);
    }

    void Start ()
    {

        PlayerRef = StateManager.manager.Player;
        sparkleParticles_PS = sparkleParticles.GetComponent<ParticleSystem>();
        source = GetComponent<AudioSource>();
        source.clip = clip;
        source.Play();
        
    }
	void Update ()
    {
        if (isFadingUp)
        {
            isFadingUp = false;
            StartCoroutine(FadeUpObject(1f));
           
        }

        distToPlayer = Vector3.Distance(PlayerRef.transform.position, transform.position);
        
        // doOnce makes the burst run a single time, even though the player stays in range on later
        // frames.
        if(distToPlayer <= thresholdDistance && doOnce)
        {
            doOnce = false;
            sparkleParticles_PS.Stop();
            ParticleSystem explosion = Instantiate(Resources.Load("GreyPoos_Magic_Explosion", typeof(ParticleSystem))) as ParticleSystem;
            explosion.Play();
            explosion.transform.position = ParticleSpawnPosition.transform.position;
            Destroy(explosion.gameObject, 2);
            source.Play();
            StartCoroutine(FadeDownObject(0.1f));
            Destroy(this.gameObject, 1.3f);
        }

    }
    public IEnumerator FadeUpObject(float seconds)
    {
        float i = 0;
        float rate = 1f / seconds;

        while (i < 1)
        {
            // i rises by deltaTime/seconds per frame. With seconds = 1 at 60 fps it grows by about
            // 0.0167, so the fade takes about 60 frames, and Color.Lerp clamps t, so a step past 1
            // still gives full alpha.
            i += Time.deltaTime * rate;
            noteMaterial.SetColor("_Color", Color.Lerp(colourEnd, colourStart, i));

            textMesh_Ref.GetComponent<TextMeshPro>().color = Color.Lerp(colourEnd, colourStart, i);

            yield return null;
        }
    }
    public IEnumerator FadeDownObject(float seconds)
    {
        float i = 1;
        float rate = 1f / seconds;

        while (i > 0)
        {
            // With 0.1 seconds at 60 fps this ends in about six frames, and a negative i clamps to
            // zero alpha.
            i -= Time.deltaTime * rate;
            noteMaterial.SetColor("_Color", Color.Lerp(colourEnd, colourStart, i));

            textMesh_Ref.GetComponent<TextMeshPro>().color = Color.Lerp(colourEnd, colourStart, i);
            yield return null;
        }

    }

}
