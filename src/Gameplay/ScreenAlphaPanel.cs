namespace Gameplay
{
  using System.Collections;
  using UnityEngine;

  /// <summary>
  /// 低电量
  /// </summary>
  public sealed class ScreenAlphaPanel : BhvrViewBase<ScreenAlphaPanel, UISystem.ScreenAlphaBhvr>
  {
    /// <summary>
    /// 当前的动画类型
    /// </summary>
    private AlphaType alphaType;

    /// <summary>
    /// 完成一半时的回调
    /// </summary>
    private OnHalfCall onHalfCall;

    /// <summary>
    /// 死亡动画
    /// </summary>
    public enum AlphaType
    {
      /// <summary>
      /// 死亡Begin
      /// </summary>
      SceneCameraAnimBegin,

      /// <summary>
      /// 死亡End
      /// </summary>
      SceneCameraAnimEnd,

      /// <summary>
      /// 炮台开始
      /// </summary>
      TurretBegin
    }

    /// <summary>
    /// 当完成一半启动时的回调
    /// </summary>
    public delegate void OnHalfCall();

    /// <summary>
    /// 重置镜头和画面的渐变
    /// </summary>
    public IEnumerator ResetTweensRoutine()
    {
      // Waits until the end of the frame before resetting the tweens.
      yield return new WaitForEndOfFrame();
      // Nothing is reset unless a GamePlay instance exists and isPreCrossed is set, so a repeated
      // call after the flag is cleared does nothing.
      if (GameBase.GamePlay.Instance == null || !GameBase.GamePlay.Instance.isPreCrossed)
      {
        yield break;
      }

      // Every TweenFOV on the main camera is rewound, and whether it stays enabled depends on a
      // configured constant being non-zero.
      foreach (TweenFOV fov in GameBase.Cameras.CachedMainCamera.gameObject.GetComponents<TweenFOV>())
      {
        fov.ResetToBeginning();
        fov.enabled = ConstantTable.GetInt(238835) != 0;
      }

      // Find returns null when the named child is missing, which makes the following GetComponents
      // call throw.
      Transform alphaRoot = this.GetBhvr().transform.Find(StringTable.Get(94358));
      foreach (TweenAlpha alpha in alphaRoot.GetComponents<TweenAlpha>())
      {
        alpha.ResetToBeginning();
        alpha.enabled = ConstantTable.GetInt(238847) != 0;
      }

      // isPreCrossed is set from a configured constant, so whether this routine runs again depends
      // on that value.
      GameBase.GamePlay.Instance.isPreCrossed = ConstantTable.GetInt(238855) != 0;
      var roundTag = GameBase.PlayerController.TheController.MainPawn.GetTag(GameBase.Pawn.PawnTag.EndlessRound);
      // The endless target action runs only when the main pawn's EndlessRound tag matches the
      // current round counter, and the round then matches either of two configured remainders.
      bool sameRound = SecureInt.AreEqual(GameBase.GamePlay.Instance.RoundCounter, SecureInt.FromInt(roundTag));
      if (sameRound)
      {
        int round = SecureInt.ToInt(GameBase.GamePlay.Instance.RoundCounter);
        if (round % ConstantTable.GetInt(238863) == ConstantTable.GetInt(238867)
          || round % ConstantTable.GetInt(238871) == ConstantTable.GetInt(238875))
        {
          GameBase.SetEndlessTargetAction targetAction = GameBase.SetEndlessTargetAction.GenerateAction();
          targetAction.Do();
        }
      }
    }

      /// <summary>
      /// Fades the screen out and in again; onHalfCall runs when it is fully dark, after the fade
      /// tween's duration, and the panel closes after the same time again.
      /// </summary>
      public void StartFade(AlphaType alphaType, OnHalfCall onHalfCall)
      {
        this.alphaType = alphaType;
        this.onHalfCall = onHalfCall;
        OpenWindow();
        CoroutineUtil.StartCoroutine(FadeRoutine());
      }

      /// <summary>Fades the screen as StartFade does, for the scene camera animation.</summary>
      public void StartSceneCameraAnimFade(OnHalfCall onHalfCall)
      {
        StartFade(AlphaType.SceneCameraAnimBegin, onHalfCall);
      }

      private IEnumerator FadeRoutine()
      {
        TweenAlpha tween = this.GetBhvr().GetComponentInChildren<TweenAlpha>();
        float half = tween != null ? tween.duration : 0f;
        if (tween != null)
        {
          tween.ResetToBeginning();
          tween.enabled = true;
        }
        yield return new WaitForSeconds(half);
        OnHalfCall callback = this.onHalfCall;
        this.onHalfCall = null;
        if (callback != null)
        {
          callback();
        }
        yield return new WaitForSeconds(half);
        CloseWindow();
      }
  }
} // namespace Gameplay
