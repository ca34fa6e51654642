/*
 * Runs the settings popup with sound, music and vibration toggles. Each toggle flips its
 * GameManager flag, applies it to the sound or haptic manager, saves PlayerPrefs and redraws the
 * icons. SetDefaults redraws the icons from the stored flags each time the popup is shown. Index 0
 * of each sprite array means on, and index 1 means off.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UISetting : MonoBehaviour
{
    public Button soundBtn;
    public Button musicBtn;
    public Button vibrationBtn;
    public Button closeBtn;
    public Sprite[] soundSprites;
    public Sprite[] musicSprites;
    public Sprite[] vibrationSprites;

    [SerializeField] private Button btnVersion;
    [SerializeField] private Text txtVersion;

    private int _countClickVersion;

    private void OnEnable()
    {
        SetDefaults();
    }

    private void Start()
    {
        // This is wrapped in a lambda because Close has an optional parameter, and AddListener
        // needs a method that takes none.
        closeBtn.onClick.AddListener(() => Close());
        soundBtn.onClick.AddListener(ChangeSound);
        musicBtn.onClick.AddListener(ChangeMusic);
        vibrationBtn.onClick.AddListener(ChangeVibration);
    }

    private void Close(bool isShowAd = true)
    {
        SoundManager.Ins.PlayEffectSound(SoundManager.Ins.clickSound);
        gameObject.SetActive(false);
    }

    private void ChangeVibration()
    {
        SoundManager.Ins.PlayEffectSound(SoundManager.Ins.clickSound);
        bool isOn = GameManager.Ins.IsVibrationOn;
        isOn = !isOn;

        GameManager.Ins.IsVibrationOn = isOn;

        HapticManager.Ins.SetActiveHaptic(isOn);

        PlayerPrefs.Save();

        // Redraws from GameManager rather than from isOn, so the icons show the stored flags.
        SetDefaults();
    }

    private void ChangeMusic()
    {
        SoundManager.Ins.PlayEffectSound(SoundManager.Ins.clickSound);
        bool isOn = GameManager.Ins.IsMusicOn;
        isOn = !isOn;

        GameManager.Ins.IsMusicOn = isOn;

        SoundManager.Ins.SetActiveMusic(isOn);

        PlayerPrefs.Save();

        SetDefaults();
    }

    private void ChangeSound()
    {
        SoundManager.Ins.PlayEffectSound(SoundManager.Ins.clickSound);
        bool isOn = GameManager.Ins.IsSoundOn;
        isOn = !isOn;

        GameManager.Ins.IsSoundOn = isOn;

        SoundManager.Ins.SetActiveSfx(isOn);

        PlayerPrefs.Save();


        SetDefaults();
    }

    /// <summary>
    /// Reads all three flags on each call, so one refresh covers any toggle.
    /// </summary>
    private void SetDefaults()
    {
        bool isSoundOn = GameManager.Ins.IsSoundOn;

        Debug.Log(isSoundOn);

        soundBtn.GetComponent<Image>().sprite = soundSprites[isSoundOn ? 0 : 1];

        bool isMusicOn = GameManager.Ins.IsMusicOn;

        musicBtn.GetComponent<Image>().sprite = musicSprites[isMusicOn ? 0 : 1];

        bool isVibrationOn = GameManager.Ins.IsVibrationOn;

        vibrationBtn.GetComponent<Image>().sprite = vibrationSprites[isVibrationOn ? 0 : 1];
    }

    private void CountClickVersion()
    {
        _countClickVersion++;
    }

    private void btnVersionOnClick()
    {
        CountClickVersion();
    }
}
