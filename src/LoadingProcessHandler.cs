using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadingProcessHandler : MonoBehaviour
{
    public string levelName;
    public float timeLoad;
    [SerializeField]
     UISlider progressLoad;
     [SerializeField]
     UILabel progressLabel;
     [SerializeField]
     float speed;
    AsyncOperation async;
    private float velocity;
    float startTime;

    void Start()
    {
        startTime = 0f;
        // The coroutine is started by name, so renaming the load method breaks this call without a
        // compile error.
        StartCoroutine("load"); // Call in order to start the the Coroutine
    }

    private void Update()
    {
        if(async != null) { 
            if (progressLoad != null)
            {
                // velocity is a field because SmoothDamp carries it between frames.
                progressLoad.sliderValue = Mathf.SmoothDamp(progressLoad.sliderValue, async.progress, ref velocity, Time.deltaTime*4f);
            }
            if (progressLabel != null)
            {
                // Shows the eased bar value rather than raw progress, so the label matches the
                // bar; without a bar, the raw progress.
                progressLabel.text = (progressLoad != null ? progressLoad.sliderValue : async.progress).ToString("0.0%");
            }
            startTime += Time.deltaTime;
            // Once reached, this runs every frame and overrides the percentage text.
            if (async.progress >= .89f)
            {
                if (progressLabel != null)
                    progressLabel.text = "PREPARING WORLD";
                ActivateScene();
            }
            
        }
    }

    // Coroutine that Async Loads Next Scene
    IEnumerator load()
    {
        Debug.LogWarning("ASYNC LOAD STARTED - DO NOT EXIT PLAY MODE UNTIL SCENE LOADS... UNITY WILL CRASH");
        async = SceneManager.LoadSceneAsync(levelName);
        yield return async;
    }

    public void ActivateScene()
    {
        async.allowSceneActivation = true;
    }
}
