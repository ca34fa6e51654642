/*
 * Vibrates the device on MediumImpact only while haptics are on. The starting state is read from
 * GameManager's vibration setting at Awake.
 */
using UnityEngine;

public class HapticManager : Singleton<HapticManager>
{
    private bool _isActive;

    protected override void Awake()
    {
        base.Awake();
        _isActive = GameManager.Ins.IsVibrationOn;
    }

    public void MediumImpact()
    {
        if (_isActive) Handheld.Vibrate();
    }

    public void SetActiveHaptic(bool isActive)
    {
        _isActive = isActive;
    }
}
