using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new install does: nothing saved, no scene, the game's state at its start.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        ConsoliAds.Instance = new ConsoliAds();
        MyGameConstants.currentLevel = 0;
        MyGameConstants.gunNo = 1;
        MyGameConstants.isAssaultMode = true;
        MyGameConstants.isJoystick = false;
        MyGameConstants.sceneToLoad = 1;
        MyGameConstants.Reset();
    }
}
