using UnityEngine;

public class MusicManager : MonoBehaviour
{
    private static MusicManager _instance;

    public static MusicManager instance
    { 
        get
        {
            // Lazy lookup for callers running before Awake; it keeps the found object across scene
            // loads, and stays null while no scene holds one.
            if (_instance == null)
            {
                _instance = FindObjectOfType<MusicManager>();
                if (_instance != null) DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            // The first instance persists, so a duplicate from reloading the menu scene removes
            // itself.
            if (this != _instance) Destroy(gameObject);
        }
    }
    public void Play()
    {
        GetComponent<AudioSource>().Play();
    }
}
