/*
 * Stage prefab script. InitStage places the stage at depth z, keeps the bonus-effect settings,
 * takes MapController.Ins and starts the player with the current map level's animation id.
 * isBonusStage is fixed per prefab and read through IsBonusStage.
 */
using UnityEngine;

public class StageScript : MonoBehaviour
{
    public PlayerController player;
    public MapController mapController;
    [SerializeField] private bool isBonusStage;

    private int _showBonusFxCount;
    private float _scaleSizeFx;

    public void InitStage(float z, int showBonusFxCount, float scaleSizeFx)
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, z);
        _showBonusFxCount = showBonusFxCount;
        _scaleSizeFx = scaleSizeFx;
        mapController = MapController.Ins;
        player.Init(mapController.GetCurrentMapLevel().animationID);
    }

    public bool IsBonusStage()
    {
        return isBonusStage;
    }

    /// <summary>
    /// A stopped player's animation stands still; a restarted one plays at normal speed.
    /// </summary>
    public void SetPlayerStopMove(bool isStop)
    {
        player.MovePlayer(isStop ? 0 : 1);
    }
}
