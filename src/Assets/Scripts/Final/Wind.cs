using UnityEngine;

public class Wind : MonoBehaviour
{
    float seed;
    AudioSource audioSource;

    public float globalVolume;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        // A random start point keeps separate Wind sources out of step.
        seed = Random.Range(-10000f, 10000f);
    }

    // Update is called once per frame
    void Update()
    {
        seed += 0.01f;
        // The noise is roughly 0 to 1, so globalVolume sets the peak.
        float volume = Mathf.PerlinNoise(seed, 0);
        audioSource.volume = volume * globalVolume;
    }
}
