/*
 * Keeps one loader object alive across scene changes, starts an async load of scene index idToLoad
 * on Start, and each frame eases an optional slider toward that load's progress.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoaderModule : MonoBehaviour
{
    public static LevelLoaderModule Instance;
    [SerializeField] private UISlider progressload;
    private bool isLoading = false, doneLoading=false, allowLoading = false;
    private AsyncOperation load;
    public int idToLoad = 1;

    public float Progress
    {
        // Before any load has started, this reports 0 so the slider stays at rest.
        get { if (load == null)
                return 0;
            Debug.Log(load.progress);
            return load.progress; }
    }
    
    void Awake()
    {
        if (Instance != null)
        {
            // A later copy destroys itself, so the first instance survives scene loads.
            DestroyImmediate(this.gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }

    private void LateUpdate()
    {
        if (progressload != null)
        {
            // Moves a fraction deltaTime*4 of the gap each frame; at 60 fps that is about 0.067.
            progressload.sliderValue =  Mathf.Lerp(progressload.sliderValue, Progress, Time.deltaTime*4f);
            progressload.ForceUpdate();
        }
    }

    private void Start()
    {
        LoadLevel(idToLoad);

    }

    public void LoadLevel(int id)
    {
        // Replaces any earlier operation, so Progress then follows only the newest load.
        load = SceneManager.LoadSceneAsync(id);
    }
    public void LoadLevel(string lvlName)
    {
        load = SceneManager.LoadSceneAsync(lvlName);
    }

}
