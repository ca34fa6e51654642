/*
 * Builds a level's stages from a MapLevel asset and moves a shadow marker along z at the level's
 * speed, toward which the stage players are pulled. InitMap must run first: it loads the asset,
 * spawns the stages, resets the shadow to zStart and sets _nextStage. Until then Update does
 * nothing and GetCurrentSpeed cannot be called.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class MapController : Singleton<MapController>
{
    
    [Header("Settings")]
    [SerializeField] private float zStart;
    [SerializeField] private int showBonusFxCount;
    [SerializeField] private float scaleSizeFx;
    
    [Header("Dependencies")]
    [SerializeField] private StageScript wallStage;
    [SerializeField] private GameObject objShadow;
    [SerializeField] private PlayerTutorial playerTutorial;

    [SerializeField] private GameObject completeStageFx;
    [SerializeField] private GameObject moneyBonusVfx;
    [SerializeField] private GameObject bonusLapLanhVfx;

    private List<StageScript> _stages;
    private StageScript _nextStage;
    private MapLevel _mapLevel;
    private int _stagesCount;
    private float _zDistanceStage;
    private float _zDistanceWall;
    
    /// <summary>
    /// Both positions trail the shadow by a fixed distance: 6 units here and 10 for the tutorial
    /// check below.
    /// </summary>
    public float CheckBonusPos => objShadow.transform.position.z - 6f;
    public PlayerTutorial PlayerTutorial => playerTutorial;

    public float DistanceForCheckTutorial => objShadow.transform.position.z - 10f;
    

    private void Update()
    {
        if (_nextStage == null) return;
        
        Vector3 shadowPos = objShadow.transform.position;
        // Advances the shadow by speed times frame time each frame, with its x and y pinned at 0
        // and 0.01.
        shadowPos.z += GetCurrentSpeed() * Time.deltaTime;
        objShadow.transform.position = new Vector3(0, 0.01f, shadowPos.z);
    }

    public MapLevel InitMap(int level)
    {
        _mapLevel = LoadMapLevel(level);

        MapReward.Instance.UpdateProgress();
        
        Vector3 initPos = new Vector3(0, 0, zStart);
        
        _stagesCount = _mapLevel.stages.Count;
        _stages = new List<StageScript>();
        _zDistanceStage = _mapLevel.distanceStage;
        _zDistanceWall = _mapLevel.distanceWall;

        objShadow.transform.position = new Vector3(0, 0.01f, initPos.z);

        for (int i = 0; i < _stagesCount; i++)
        {
            StageScript stage = null;
            // Stage i gets zStart plus i times distanceStage for InitStage; with zStart 10 and
            // distance 5, stages 0, 1 and 2 get 10, 15 and 20.
            if (i == 0)
            {
                stage = Instantiate(_mapLevel.stages[i], initPos, Quaternion.identity, transform);
                stage.InitStage(zStart, showBonusFxCount, scaleSizeFx);
            }
            else
            {
                stage = Instantiate(_mapLevel.stages[i], initPos, Quaternion.identity, transform);
                initPos.z += _zDistanceStage;
                stage.InitStage(initPos.z, showBonusFxCount, scaleSizeFx);
            }

            if (_mapLevel.stages[i].IsBonusStage())
            {
                stage.player.gameObject.SetActive(false);
            }

            _stages.Add(stage);
        }

        _nextStage = _stages[0];

        return _mapLevel;
    }

    /// <summary>
    /// Collects resource paths for every file under each subfolder of the Levels folder, meta files
    /// aside, then picks one by level number.
    /// </summary>
    private MapLevel LoadMapLevel(int level)
    {
        var path = GetPathLevel();

        List<string> mapPaths = new List<string>();

        string[] directories = System.IO.Directory.GetDirectories(path);

        foreach (var directory in directories)
        {
            string[] filePaths = System.IO.Directory.GetFiles(directory).Where(f => !f.EndsWith(".meta")).OrderBy(f => f).ToArray();
            foreach (var filePath in filePaths)
            {
                int index = filePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                // Only paths with a separator after the first character are kept, and the name
                // between that separator and the last dot becomes the resource path under Levels.
                if (index > 0)
                {
                    // Cuts the extension off a name like "Map1.json" to give "Map1".
                    int lastIndex = filePath.LastIndexOf('.');
                    mapPaths.Add("Levels/" + filePath.Substring(index + 1, lastIndex-index-1));
                    Debug.LogError(filePath.Substring(index + 1, lastIndex-index-1));
                }
                
            }
        }
        

        // Levels below 1 count as 1, and numbers past the map count wrap around: with 12 maps,
        // level 13 gives index 0, the first map again. At least one map file must be found, or the
        // modulo divides by zero.
        if (level <= 0)
            level = 1;

        int numLevel = (level - 1) % mapPaths.Count;

        return Resources.Load<MapLevel>(mapPaths[numLevel]);
    }

    private string GetPathLevel()
    {
        var mapPaths = Utility.LoadAllPrefabsForLookup("Levels", "Assets");
        return mapPaths[0];
    }

    public MapLevel GetCurrentMapLevel() => _mapLevel;

    public void RemoveStage(StageScript stageScript)
    {
        _stages.Remove(stageScript);
    }

    public void UpdatePlayerShadow()
    {
        if (_stages == null) return;

        foreach (var stage in _stages)
        {
            Vector3 playerPos = stage.player.transform.position;
            Vector3 shadowPos = objShadow.transform.position;
            Vector3 playerOffset = stage.player.transform.localPosition;
            playerOffset.x = 0;
        
            // The division by speed and the multiplication cancel, so the offset is the z gap:
            // player at 20 and shadow at 12 gives 8, and the target z is 20 minus 8, the shadow's
            // 12.
            float timeDeltaMoveForStage = (playerPos.z - shadowPos.z) / GetCurrentSpeed();
            float posOffsetZBetweenShadowAndPlayer = GetCurrentSpeed() * timeDeltaMoveForStage;
            // Only players more than 0.01 ahead of the shadow move; the target keeps the player's
            // y and takes the shadow's x, since the local x was zeroed.
            if (posOffsetZBetweenShadowAndPlayer > 0.01f)
            {
                Vector3 curPos = stage.player.transform.position;
                
                Vector3 endValue = objShadow.transform.position + playerOffset;
                endValue.z = curPos.z - posOffsetZBetweenShadowAndPlayer;
                endValue.y = curPos.y;
                
                stage.player.transform.DOMove(endValue, 0.1f).SetId("Move");
            }
        }
    }
    
    public float GetCurrentSpeed()
    {
        // Reads the speed through the next stage's mapController, so InitMap must have set
        // _nextStage.
        return _nextStage.mapController.GetCurrentMapLevel().speed; 
    }

    public void ContinueMap()
    {
        // Only the first stage still in the list is resumed.
        _stages[0].SetPlayerStopMove(false);
    }

    public int GetIndexCurrentStage()
    {
        for (int i = 0; i < _stages.Count; i++)
        {
            if (_stages[i] == _nextStage)
            {
                return i;
            }
        }
        return -1;
    }

    public float GetScaleSizeForFx(int index)
    {
        // Returns scaleSizeFx raised to index, capped at showBonusFxCount: scale 1.2, cap 3 and
        // index 5 give 1.728; index 0 or below gives 1.
        int count = Mathf.Min(showBonusFxCount, index);
        float originalScale = 1;
        for (int i = 0; i < count; i++)
        {
            originalScale *= scaleSizeFx;
        }
        return originalScale;
    }
}
