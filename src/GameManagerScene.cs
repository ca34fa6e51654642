/*
 * Manages scene loading and two saved values for a partial GameManager. LoadScene starts an async
 * load held back from activation, and IDeferredLoad later activates it, reporting progress each
 * frame, so a scene can be preloaded and entered afterwards. The remove-ads flag and the unlocked
 * skin list are kept in PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class GameManager
{
    private const string REMOVE_ADS = "rmads";

    /// <summary>
    /// The loading screen, kept across scene changes.
    /// </summary>
    [SerializeField] private GameObject loadingScreen;

    private AsyncOperation _loadOperation;
    private GameScense _loadingScene;
    private bool _isDeferredLoading;

    public Camera cam => Camera.main;

    public bool IsRemoveAds
    {
        // A missing key reads as 0, so this is false on a first run.
        get => PlayerPrefs.GetInt(REMOVE_ADS) == 1;
        set
        {
            PlayerPrefs.SetInt(REMOVE_ADS, value ? 1 : 0);
        }
    }

    /// <summary>
    /// Player data is loaded in Awake; the event waits one frame so every Start has run.
    /// </summary>
    private IEnumerator Start()
    {
        yield return null;
        IdleEventManager.Ins.state.Invoke(IdleEventManager.State.AfterLoadPlayerData);
    }

    /// <summary>
    /// Starts loading the scene, held back from activation until DeferredLoad lets it in.
    /// </summary>
    public void LoadScene(GameScense scene)
    {
        _loadingScene = scene;
        _loadOperation = SceneManager.LoadSceneAsync(scene.ToSceneName());
        _loadOperation.allowSceneActivation = false;
    }

    public void DeferredLoad(GameScense scene, float delayTime, bool showLoading, Action<float, bool> progressCb)
    {
        // The flag is cleared only when IDeferredLoad finishes.
        if (_isDeferredLoading) return;
        _isDeferredLoading = true;
        StartCoroutine(IDeferredLoad(scene, delayTime, showLoading, progressCb));
    }

    private IEnumerator IDeferredLoad(GameScense scene, float delayTime, bool showLoading, Action<float, bool> progressCb)
    {
        if (showLoading) loadingScreen.SetActive(true);
        yield return new WaitForSeconds(delayTime);
        // A preloaded operation is reused only when it is for the same scene. For example, a
        // preloaded main scene followed by a request for the loading scene starts a new load.
        if (_loadOperation == null || _loadingScene != scene) LoadScene(scene);
        var operation = _loadOperation;
        operation.allowSceneActivation = true;
        while (!operation.isDone)
        {
            progressCb?.Invoke(operation.progress, false);
            yield return null;
        }
        // Cleared so that the next request starts a new load instead of reusing a finished one.
        _loadOperation = null;
        _isDeferredLoading = false;
        // The loop stops as soon as isDone is true, so the end is reported here.
        progressCb?.Invoke(1, true);
    }

    public void HideLoading(float delay)
    {
        DOVirtual.DelayedCall(delay, () => loadingScreen.SetActive(false));
    }

    private void SaveUnlocks()
    {
        PlayerPrefs.SetString(PLAYER_UNLOCKS_SKIN, JsonHelper.ToJson(playerUnlockSkins));
    }

    /// <summary>
    /// Skin 0 is unlocked on a first run.
    /// </summary>
    private List<int> GetPlayerUnlocks()
    {
        if (!PlayerPrefs.HasKey(PLAYER_UNLOCKS_SKIN)) return new List<int> { 0 };
        return JsonHelper.FromJson<int>(PlayerPrefs.GetString(PLAYER_UNLOCKS_SKIN));
    }
}
