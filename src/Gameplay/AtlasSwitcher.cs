/*
 * Loads UI atlases in a chain before a level switch completes, then runs the caller's callback.
 * SwitchAtlasThen makes a fresh AtlasSwitchContext that holds the callback and picks a chain by
 * level type. Each AtlasManager load starts the next one from its completion delegate, so one load
 * per chain is pending at a time. Apart from the login atlas, atlas types are read from
 * ConstantTable and cast to AtlasType. Every chain ends in a step that invokes the callback if it
 * is set.
 */
using GameBase;
using ResManage;
using UISystem;

namespace Gameplay
{
    public sealed class AtlasSwitcher : ObClassBase
    {
        public delegate void OnAtlasSwitchFinish();

        public AtlasSwitcher()
        {
        }

        /// <summary>
        /// Loads the atlases the target level's screens use, then calls back: the login atlas for
        /// the login level, the base chain (with the guide atlas while the tutorial runs) for the
        /// hall, and the secondary chain for a battle map.
        /// </summary>
        public static void SwitchAtlasThen(LevelInfo level, OnAtlasSwitchFinish callback)
        {
            // Each call gets its own context, so separate switches keep separate callbacks, and
            // the delegates that reference the context keep it alive until the chain ends.
            AtlasSwitchContext context = new AtlasSwitchContext();
            context.callback = callback;
            if (level.Type == LevelType.Login)
            {
                ResManage.AtlasManager.Instance.LoadAtlasByType(ResManage.AtlasManager.AtlasType.Login, context.OnMainAtlasLoaded);
            }
            else if (level.Type == LevelType.Hall)
            {
                context.LoadBaseAtlases();
            }
            else
            {
                context.LoadSecondaryAtlases();
            }
        }

        /// <summary>
        /// Holds one switch's callback; its methods are the steps of the chains, bound as
        /// completion delegates.
        /// </summary>
        private sealed class AtlasSwitchContext
        {
            internal AtlasSwitcher.OnAtlasSwitchFinish callback;

            public AtlasSwitchContext()
            {
            }

            internal void LoadMainAtlas()
            {
                ResManage.AtlasManager.Instance.LoadAtlasByType((ResManage.AtlasManager.AtlasType)ConstantTable.GetInt(240095), this.OnMainAtlasLoaded);
                return;
            }

            internal void LoadBaseAtlases()
            {
                // Three loads in a row: the second starts when the first finishes, the third when
                // the second does, and the third's completion goes to CheckNewbieGuideAtlas.
                ResManage.AtlasManager.Instance.LoadAtlasByType((ResManage.AtlasManager.AtlasType)ConstantTable.GetInt(240099), delegate
                    {
                        ResManage.AtlasManager.Instance.LoadAtlasByType((ResManage.AtlasManager.AtlasType)ConstantTable.GetInt(240107), delegate
                            {
                                ResManage.AtlasManager.Instance.LoadAtlasByType((ResManage.AtlasManager.AtlasType)ConstantTable.GetInt(240115), this.CheckNewbieGuideAtlas);
                                return;
                            }
                        );
                        return;
                    }
                );
                return;
            }

            internal void LoadSecondaryAtlases()
            {
                // Two loads in a row, the second started from the first's completion, ending in
                // OnSecondaryAtlasLoaded.
                ResManage.AtlasManager.Instance.LoadAtlasByType((ResManage.AtlasManager.AtlasType)ConstantTable.GetInt(240103), delegate
                    {
                        ResManage.AtlasManager.Instance.LoadAtlasByType((ResManage.AtlasManager.AtlasType)ConstantTable.GetInt(240111), this.OnSecondaryAtlasLoaded);
                        return;
                    }
                );
                return;
            }

            internal void OnMainAtlasLoaded()
            {
                // A null callback is allowed: the atlases still load and the chain simply ends
                // here.
                if (this.callback != null)
                {
                    this.callback();
                }
                return;
            }

            internal void OnSecondaryAtlasLoaded()
            {
                if (this.callback != null)
                {
                    this.callback();
                }
                return;
            }

            internal void CheckNewbieGuideAtlas()
            {
                // Once the newbie guide is finished, the guide atlas is skipped and the callback
                // runs at once. Otherwise the callback runs only after the guide atlas loads,
                // through OnGuideAtlasLoaded.
                if (NewbieGuide.Instance.IsFinish)
                {
                    if (this.callback != null)
                    {
                        this.callback();
                    }
                    return;
                }

                ResManage.AtlasManager.Instance.LoadAtlasByType((ResManage.AtlasManager.AtlasType)ConstantTable.GetInt(240119), this.OnGuideAtlasLoaded);
                return;
            }

            internal void OnGuideAtlasLoaded()
            {
                if (this.callback != null)
                {
                    this.callback();
                }
                return;
            }
        }
    }
}
