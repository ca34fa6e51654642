/*
 * Drives the startup loading screen: half a second after Start it asks GameManager to load the
 * lobby, cycles "Loading" dots, and fills a progress bar over loadingTime seconds. When that timer
 * runs out it requests one deferred lobby load, follows its progress on the bar, and hides the
 * loading view once it completes. Remote config decides whether an app-open ad shows first. While
 * the ad is up, the bar and text are hidden and Update pauses; closing the ad shows them again.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour {
    [SerializeField] Image progressIm;
    [SerializeField] TextMeshProUGUI loadingTxt;
    [SerializeField] float timeToChangeTxt;
    [SerializeField] float loadingTime;
    [SerializeField] float loadingMaxTime;
    float _waitTime;
    float _startWaitTime;
    bool _isFirstOpenGame;

    int _count;
    float _timeChangeTxt;

    bool _isShowAOA;
    bool _isLoadRequested;

    void Awake() {
      Screen.orientation = ScreenOrientation.Portrait;
  }

    public void Start()
    {
        _waitTime = loadingTime;
        _startWaitTime = loadingTime;
        // This lobby load request is separate from the deferred load that Update starts later.
        DOTween.Sequence().AppendInterval(0.5f).OnComplete(() => {
          GameManager.instance.LoadScene(GameScense.LOBBY);
        });
        progressIm.gameObject.SetActive(false);
        
        loadingTxt.gameObject.SetActive(false);
        GameConfig.OnDoneAdLoadAOA += OnLoadAdAOADone;
        GameConfig.OnClosedAOA += OnClosedAOA;
        FirebaseRemoteConfig.Ins.OnLoaded += OnLoadedRemoteConfig;
    }

    void Update() {
        // While the app-open ad shows, text and bar updates stop.
        if (_isShowAOA)
        {
            return;
        }
        _timeChangeTxt += Time.deltaTime;
        if (_timeChangeTxt > timeToChangeTxt)
        {
            _timeChangeTxt = 0;
            _count++;
            ChangeText(_count);
        }

        {
            _waitTime -= Time.deltaTime;
            // From here on this branch runs every frame; DeferredLoad is requested on the first.
            if (_waitTime <= 0)
            {
                _waitTime = 0;
                UpdateProgressBar(1);
                if (_isLoadRequested) return;
                _isLoadRequested = true;
                // The progress callback feeds the bar, and completion hides the loading view at
                // once.
                GameScense.LOBBY.DeferredLoad(delayTime: 1f, showLoading: false, progressCb: (value, isComplete) =>
                {
                    UpdateProgressBar(value);
                    if (isComplete)
                    {
                        GameManager.instance.HideLoading(0);
                    }
                });
                
            }
            else
            {
                // Gives the fraction of the wait that has elapsed: with loadingTime 3 and 1.5 s
                // left, the bar targets 0.5.
                UpdateProgressBar(1 - _waitTime / _startWaitTime);
            }
        }
    }

    void OnDestroy()
    {
        GameConfig.OnDoneAdLoadAOA -= OnLoadAdAOADone;
        GameConfig.OnClosedAOA -= OnClosedAOA;
    }

    void UpdateProgressBar(float percentTimeWait)
    {
        // MoveTowards caps each step at 0.5 fill, so going from 0 to 1 takes two calls.
        progressIm.fillAmount = Mathf.MoveTowards(progressIm.fillAmount, percentTimeWait, 0.5f);
        if (progressIm.fillAmount >= 1)
        {
            progressIm.DOKill();
            DOTween.Sequence().AppendInterval(0.5f).OnComplete(() =>
            {
                progressIm.DOKill();
            });
        }
    }

    void ChangeText(int count)
    {
        // Cycles 0 to 3, e.g. count 5 yields one dot.
        count = count % 4;
        string payload = "";
        for (int i = 0; i < count; i++)
        {
            payload += ".";
        }
        loadingTxt.text = "Loading" + payload;
    }

    void OnLoadAdAOADone()
    {
        // Set once the ad has loaded, which pauses Update until OnClosedAOA clears the flag.
        _isShowAOA = true;
        progressIm.gameObject.SetActive(false);

        loadingTxt.gameObject.SetActive(false);

  }

    void OnClosedAOA()
    {
        _isShowAOA = false;
        ShowProgress();
    }
    void OnLoadedRemoteConfig()
    {
        // When the ad is enabled, the bar and text stay hidden until OnClosedAOA shows them.
        if (FirebaseRemoteConfig.Ins.isShowAOA)
        {
            AdsManager.Ins.ShowAppOpenAd();
            return;
        }
        ShowProgress();
    }

    void ShowProgress()
    {
        progressIm.gameObject.SetActive(true);
        loadingTxt.gameObject.SetActive(true);
    }
}
