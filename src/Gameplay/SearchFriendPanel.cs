namespace Gameplay
{
  using System.Diagnostics.CodeAnalysis;
  using UnityEngine;

  /// <summary>
  /// 搜索好友面板
  /// </summary>
  public sealed class SearchFriendPanel : BhvrViewBase<SearchFriendPanel, UISystem.SearchFriendBhvr>
  {
    /// <summary>
    /// 搜索的字符串
    /// </summary>
    private string searchString = "";

    /// <summary>
    /// 是否正在搜索
    /// </summary>
    public bool isSearching = false;

    /// <summary>
    /// 搜索的用户的Uid
    /// </summary>
    public uint searchedPlayerId;

    public override void AddBehaviour(UISystem.UIBehavior bhvr)
    {
      base.AddBehaviour(bhvr);
      GetBhvr().RegisterMessage(UISystem.SearchFriendBhvr.GroupKey.OnHide, CloseWindow);
      GetBhvr().RegisterMessage(UISystem.SearchFriendBhvr.GroupKey.OnSearch, OnSearch);
      GetBhvr().RegisterMessage(UISystem.SearchFriendBhvr.GroupKey.OnAddFriend, OnAddFriend);
    }

    /// <summary>
    /// Opens empty: no name written, nobody found.
    /// </summary>
    public override void OpenWindow()
    {
      base.OpenWindow();
      searchString = "";
      isSearching = false;
      searchedPlayerId = 0;
      if (GetBhvr() != null)
      {
        GetBhvr().SearchInput.value = string.Empty;
        UISystem.UITools.SetActive(GetBhvr().ResultObj, false);
      }
    }

    /// <summary>
    /// Looks up the name written, unless it is empty, the player's own, or a search is running.
    /// </summary>
    private void OnSearch()
    {
      NotifyMessageBox notify = BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance();
      string name = GetBhvr().SearchInput.value.Trim();
      if (name.Length == 0)
      {
        notify.AddMessageBox(StaticText.LoadString(StaticText.TextType.ST_MsgCantBeNull));
        return;
      }
      if (name == GameContext.GetInstance().CharName)
      {
        notify.AddMessageBox(StaticText.LoadString(StaticText.TextType.ST_SelfSearch));
        return;
      }
      if (isSearching)
      {
        return;
      }
      searchString = name;
      isSearching = true;
      searchedPlayerId = 0;
      UISystem.UITools.SetActive(GetBhvr().ResultObj, false);
      ChatRequester.SearchFriend(searchString);
    }

    /// <summary>
    /// The answer to the search (SenderId the player found, 0 for nobody; Content the name): shows
    /// the player, with its level once its info has come, or says nobody has the name.
    /// </summary>
    public void OnSearched(PlayerMessagePacket packet)
    {
      isSearching = false;
      searchedPlayerId = packet.SenderId;
      if (searchedPlayerId == 0)
      {
        BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.ST_PlayerNameNoExist));
        return;
      }
      UISystem.UITools.SetActive(GetBhvr().ResultObj, true);
      UISystem.UITools.FillLabel(GetBhvr().ResultName, packet.Content);
      ShowLevel(searchedPlayerId);
    }

    private void ShowLevel(uint cid)
    {
      BaseData.PlayerFullInfo info = GameContext.GetInstance().GetFriendProperty(cid, ShowLevel);
      if (info != null && cid == searchedPlayerId)
      {
        UISystem.UITools.FillLabel(GetBhvr().ResultLevel, info.mLevel);
      }
    }

    /// <summary>Asks the player found to be friends, unless it already is one.</summary>
    private void OnAddFriend()
    {
      if (searchedPlayerId == 0)
      {
        return;
      }
      if (GameContext.GetInstance().IsFriend(searchedPlayerId))
      {
        BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.ALREADYFRIEND));
        return;
      }
      ChatRequester.RequestRequestFriend(string.Empty, searchedPlayerId);
      CloseWindow();
    }
  }
} // namespace Gameplay
