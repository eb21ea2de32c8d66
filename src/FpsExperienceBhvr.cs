/*
 * Declares only a level-click action key and adds no widget references.
 */
using UISystem;
using UnityEngine;

public class FpsExperienceBhvr : UIBehavior
{
    public enum GroupKey
    {
        EOnLevelClicked
    }
}
