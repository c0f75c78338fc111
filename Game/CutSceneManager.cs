/*
 * Runs the launch scene: it tunes quality settings to the device, reports the app launch, then
 * loads the Login scene in the background while spawning the BGM and pool objects. Scene
 * activation is held back until the load is nearly done and LoadResource has set CompleteProgress,
 * which WaitForNextScene checks every 0.1 seconds.
 */
using UnityEngine;
using System.Collections;

public class CutSceneManager : MonoBehaviour
{
    private AsyncOperation async_NextScene;
    private bool CompleteProgress;
    
    [SerializeField]
    private GameObject ResourceBGM;
    [SerializeField]
    private GameObject ResourcePool;

    void Awake()
    {
        // Core count is checked first, so a device with four or more cores gets the top tier
        // whatever its graphics memory. Graphics memory (in MB) decides only for two- or
        // three-core devices, and 179 to 256 falls through to the middle tier.
        if (SystemInfo.processorCount >= 4)
        {
            PluginManager.currentPerformance = ePerformance.Fantastic;
            QualitySettings.IncreaseLevel();
        }
        else if (SystemInfo.processorCount <= 1)
        {
            PluginManager.currentPerformance = ePerformance.Fastest;
            QualitySettings.DecreaseLevel();
            QualitySettings.masterTextureLimit = 2;

        }
        else if (SystemInfo.graphicsMemorySize >= 257)
        {
            PluginManager.currentPerformance = ePerformance.Fantastic;
            QualitySettings.IncreaseLevel();
        }
        else if (SystemInfo.graphicsMemorySize <= 178)
        {
            PluginManager.currentPerformance = ePerformance.Fastest;
            QualitySettings.DecreaseLevel();
            QualitySettings.masterTextureLimit = 2;
        }
        else
        {
            PluginManager.currentPerformance = ePerformance.Fast;
            QualitySettings.masterTextureLimit = 1;
        }
    }

	void Start () 
    {
        AdXTracking.reportAppOpen(PluginManager.Instance.Get_AdxAppID(), PluginManager.Instance.Get_ITunesID());
        PluginManager.SendAdXLaunchEvent();

        async_NextScene = Application.LoadLevelAsync("Login");
        async_NextScene.allowSceneActivation = false;

        StartCoroutine(WaitForNextScene());
        StartCoroutine(LoadResource());
	}

    IEnumerator LoadResource()
    {
        Instantiate(ResourceBGM, Vector3.zero, Quaternion.identity);
        yield return new WaitForSeconds(0.05f);
        
		Instantiate(ResourcePool, Vector3.zero, Quaternion.identity);
        yield return new WaitForSeconds(0.05f);
        
        CompleteProgress = true;
    }

	IEnumerator WaitForNextScene()
    {
        yield return new WaitForSeconds(0.1f);

        // While allowSceneActivation is false, Unity holds progress at 0.9, so passing 0.8 means
        // the load has finished everything but activation.
        if (async_NextScene.progress > 0.8f && CompleteProgress)
        {
            async_NextScene.allowSceneActivation = true;
        }
        else
        {
            StartCoroutine(WaitForNextScene());
        }
    }
}
