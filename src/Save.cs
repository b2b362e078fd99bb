/*
 * Plain data class that SaveManager serializes to XML. Its field initializers are the defaults of
 * a fresh save.
 */
using UnityEngine;

public class Save {
    
    public int energyPoints;
    /// <summary>
    /// Ownership bit masks, with bit n for item n; 1 means item 0 is owned from the start.
    /// </summary>
    public int skinBought=1;
    public int backgroundBought=1;
    public int currentSkin;
    public int currentBackground;
    public float soundsVolume=1f;
    public float musicVolume=0.8f;
    public string energyPointsAddedFor = "";
    public bool bonusSkinUnlocked;
    public bool secondBonusSkinUnlocked;
    public bool isRaining;

    public string[] idArray = new string[25];
    public string[] currentStepsArray = new string[25];

    public int i;

    
}
