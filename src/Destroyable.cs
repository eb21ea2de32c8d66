using Gameplay;

/// <summary>
/// A scene obstacle the player repairs by operating it (SceneNpcOperator, like the other scene
/// NPCs). Once operated it counts as repaired: the repaired callback runs and OnObstacleRepaired
/// is sent.
/// </summary>
public class Destroyable : SceneNpc
{
    private System.Action mRepairedCallback;

    /// <summary>
    /// The callback run when the obstacle is repaired; null clears it.
    /// </summary>
    public void SetRepairedCallback(System.Action callback)
    {
        mRepairedCallback = callback;
    }

    protected override void HandleStateChange(SceneNpcState newState)
    {
        if (newState != SceneNpcState.Operated)
        {
            return;
        }
        if (mRepairedCallback != null)
        {
            mRepairedCallback();
        }
        GameFlow.GetEventCenter().Trigger<LocalGame.Event.OnObstacleRepaired>(this);
    }
}
