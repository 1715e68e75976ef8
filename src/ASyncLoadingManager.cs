/*
 * Loads a level behind a loading screen. LoadScene first switches to the scene named
 * Loading_Scene, then loads levelNameString in the background while publishing percent progress.
 * Once that level is active, it tells StateManager to switch to positionSwitchNumber, clears
 * StateManager's loading flag and fades the HUD in from black. Callers set levelNameString and
 * positionSwitchNumber before calling LoadScene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ASyncLoadingManager : MonoBehaviour

{
    public static ASyncLoadingManager instance;
    public float _loadingProgress;
    public string levelNameString;

    Assets.Code.Interfaces.IStateBase activeState;
    public int positionSwitchNumber;
    public bool sceneReady = false;

    public float LoadingProgress
    {
        get
        {
            return _loadingProgress;
        }
    }

    bool DoOnce = true;

    void Awake()
    {
        // Only the first instance registers; later copies leave instance pointing at it.
        if (instance == null)
        {
            instance = this;
        }
    }

    public void LoadScene()
    {
        // Re-arms the one-time finish block so that each LoadScene call can reach it.
        DoOnce = true;
        StartCoroutine(LoadScenesInOrder());
    }

    private IEnumerator LoadScenesInOrder()
    {
        yield return SceneManager.LoadSceneAsync("Loading_Scene");
        yield return StartCoroutine(LoadScene(levelNameString));
    }

    private IEnumerator LoadScene(string sceneName)
    {
        AsyncOperation asyncScene = SceneManager.LoadSceneAsync(sceneName);
        asyncScene.allowSceneActivation = false;
        while (!asyncScene.isDone)
        {
            // Activation is held back, so Unity's progress stops at 0.9. Dividing by 0.9 maps that
            // to 0–100; for example, 0.45 gives 50.
            _loadingProgress = Mathf.Clamp01(asyncScene.progress / 0.9f) * 100;

            if (asyncScene.progress >= 0.9f)
            {
                asyncScene.allowSceneActivation = true;
                sceneReady = true;
            }
            yield return null;
        }

        // After the loop isDone is always true, so only DoOnce decides.
        if (asyncScene.isDone == true && DoOnce == true)
        {
            DoOnce = false;
            StateManager.manager.SwitchLevel(positionSwitchNumber);
            StateManager.manager.isLoading = false;
            UIButtonListeners.instance.SendMessage("FadeFromBlack");
            yield return null;
        }
    }
}
